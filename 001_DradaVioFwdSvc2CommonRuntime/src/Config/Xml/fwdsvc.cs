namespace DradaVio.FwdSvc2.Config.Xml {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://mirazo.com/fwdsvc2/ServiceConfig.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://mirazo.com/fwdsvc2/ServiceConfig.xsd", IsNullable=false)]
    public partial class fwdsvc {
        
        [System.Xml.Serialization.XmlArrayItemAttribute("watchedItem", IsNullable=false)]
        public watchedItem[] watchedItems;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://mirazo.com/fwdsvc2/ServiceConfig.xsd")]
    public partial class watchedItem {
        
        [System.Xml.Serialization.XmlElementAttribute("notifyFilter")]
        public notifyFilter[] notifyFilter;
        
        public masks masks;
        
        public filters filters;
        
        public notifications notifications;
        
        public schedule schedule;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string label;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string path;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool recursive;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(watchMode.Event)]
        public watchMode mode;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool lockMonitor;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(100)]
        public int recoveryInterval;
        
        public watchedItem() {
            this.recursive = false;
            this.mode = watchMode.Event;
            this.lockMonitor = false;
            this.recoveryInterval = 100;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://mirazo.com/fwdsvc2/ServiceConfig.xsd")]
    public enum notifyFilter {
        fileName,
        directoryName,
        size,
        attributes,
        creationTime,
        lastAccess,
        lastWrite,
        security,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://mirazo.com/fwdsvc2/ServiceConfig.xsd")]
    public enum watchMode {
        Event,
        NoEvent,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://mirazo.com/fwdsvc2/ServiceConfig.xsd")]
    public partial class masks {
        
        [System.Xml.Serialization.XmlElementAttribute("mask")]
        public mask[] mask;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://mirazo.com/fwdsvc2/ServiceConfig.xsd")]
    public partial class mask {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(action.include)]
        public action action;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(actionType.Wildcard)]
        public actionType mode;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string value;
        
        public mask() {
            this.action = action.include;
            this.mode = actionType.Wildcard;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://mirazo.com/fwdsvc2/ServiceConfig.xsd")]
    public enum action {
        include,
        exclude,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://mirazo.com/fwdsvc2/ServiceConfig.xsd")]
    public enum actionType {
        Wildcard,
        Regex,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://mirazo.com/fwdsvc2/ServiceConfig.xsd")]
    public partial class filters {
        
        [System.Xml.Serialization.XmlElementAttribute("filter")]
        public filter[] filter;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://mirazo.com/fwdsvc2/ServiceConfig.xsd")]
    public partial class filter {
        
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Xml.XmlElement Any;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string type;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://mirazo.com/fwdsvc2/ServiceConfig.xsd")]
    public partial class notifications {
        
        [System.Xml.Serialization.XmlElementAttribute("notification")]
        public notification[] notification;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://mirazo.com/fwdsvc2/ServiceConfig.xsd")]
    public partial class notification {
        
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Xml.XmlElement Any;
        
        public filters filters;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string type;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://mirazo.com/fwdsvc2/ServiceConfig.xsd")]
    public partial class schedule {
        
        [System.Xml.Serialization.XmlElementAttribute("interval")]
        public interval[] interval;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool enabled;
        
        public schedule() {
            this.enabled = false;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://mirazo.com/fwdsvc2/ServiceConfig.xsd")]
    public partial class interval {
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="time")]
        public System.DateTime begin;
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="time")]
        public System.DateTime end;
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="time")]
        public System.DateTime period;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool periodSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public dayOfWeek[] daysOfWeek;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string[] daysOfMonth;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://mirazo.com/fwdsvc2/ServiceConfig.xsd")]
    public enum dayOfWeek {
        Sunday,
        Monday,
        Tuesday,
        Wednesday,
        Thursday,
        Friday,
        Saturday,
    }
}
