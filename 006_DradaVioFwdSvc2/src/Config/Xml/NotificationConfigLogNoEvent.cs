namespace DradaVio.FwdSvc2.Config.Xml {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://mirazo.com/fwdsvc2/NotificationConfigLogNoEvent.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://mirazo.com/fwdsvc2/NotificationConfigLogNoEvent.xsd", IsNullable=false)]
    public class logNoEvent {
        
        public string message;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool enabled;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string logFolder;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(0)]
        public int keepDays;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("fwdsvc")]
        public string logPrefix;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(".log")]
        public string logSuffix;
        
        public logNoEvent() {
            this.enabled = false;
            this.keepDays = 0;
            this.logPrefix = "fwdsvc";
            this.logSuffix = ".log";
        }
    }
}
