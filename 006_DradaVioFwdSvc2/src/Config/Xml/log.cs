namespace DradaVio.FwdSvc2.Config.Xml {
    using System;
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System.ComponentModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://mirazo.com/fwdsvc2/NotificationConfigLog.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://mirazo.com/fwdsvc2/NotificationConfigLog.xsd", IsNullable=false)]
    public partial class log {
        
        public string created;
        
        public string changed;
        
        public string deleted;
        
        public string renamed;
        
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
        
        public log() {
            this.enabled = false;
            this.keepDays = 0;
            this.logPrefix = "fwdsvc";
            this.logSuffix = ".log";
            this.created = "{date}\t{time}\tcreated\t{x-label}\t{x-path}\t{c-uri-stem}";
            this.changed = "{date}\t{time}\tchanged\t{x-label}\t{x-path}\t{c-uri-stem}";
            this.deleted = "{date}\t{time}\tdeleted\t{x-label}\t{x-path}\t{c-uri-stem}";
            this.renamed = "{date}\t{time}\trenamed\t{x-label}\t{x-path}\t{c-uri-stem}\t{s-uri-stem}";
        }
    }
}
