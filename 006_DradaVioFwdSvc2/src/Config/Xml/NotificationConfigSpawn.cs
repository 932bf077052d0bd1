namespace DradaVio.FwdSvc2.Config.Xml {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://mirazo.com/fwdsvc2/NotificationConfigSpawn.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://mirazo.com/fwdsvc2/NotificationConfigSpawn.xsd", IsNullable=false)]
    public class spawn {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool enabled;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string module;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("%TEMP%")]
        public string traceFolder;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("00:01:00")]
        public string spawnInterval;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool allowManyInstances;
        
        public spawn() {
            this.enabled = false;
            this.traceFolder = "%TEMP%";
            this.spawnInterval = "00:01:00";
            this.allowManyInstances = true;
        }
    }
}
