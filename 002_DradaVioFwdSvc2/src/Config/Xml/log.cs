namespace DradaVio.FwdSvc2.Config.Xml {
    using System.Xml.Serialization;

    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://config.example/fwdsvc2/NotificationConfigLog.xsd", IsNullable=false)]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://config.example/fwdsvc2/NotificationConfigLog.xsd")]
    public class log {
        
        /// <remarks/>
        public string created;
        
        /// <remarks/>
        public string changed;
        
        /// <remarks/>
        public string deleted;
        
        /// <remarks/>
        public string renamed;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool enabled;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string logFolder;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(0)]
        public int keepDays;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("fwdsvc")]
        public string logPrefix;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(".log")]
        public string logSuffix;
        
        /// <remarks/>
        public log() {
            this.enabled = false;
            this.keepDays = 0;
            this.logPrefix = "fwdsvc";
            this.logSuffix = ".log";
        }
    }

}
