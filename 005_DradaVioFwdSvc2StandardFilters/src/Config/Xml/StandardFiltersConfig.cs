namespace DradaVio.FwdSvc2.StandardFilters {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://mirazo.com/fwdsvc2/StandardFiltersConfig.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://mirazo.com/fwdsvc2/StandardFiltersConfig.xsd", IsNullable=false)]
    public partial class changeCount {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public long count;
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="time")]
        public System.DateTime timeFrame;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://mirazo.com/fwdsvc2/StandardFiltersConfig.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://mirazo.com/fwdsvc2/StandardFiltersConfig.xsd", IsNullable=false)]
    public partial class itemCount {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public long count;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool includeFiles;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool includeFolder;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool recursive;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool fromRoot;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://mirazo.com/fwdsvc2/StandardFiltersConfig.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://mirazo.com/fwdsvc2/StandardFiltersConfig.xsd", IsNullable=false)]
    public partial class reName {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string match;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string replace;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://mirazo.com/fwdsvc2/StandardFiltersConfig.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://mirazo.com/fwdsvc2/StandardFiltersConfig.xsd", IsNullable=false)]
    public partial class stillExists {
        
        public interval ttl;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://mirazo.com/fwdsvc2/StandardFiltersConfig.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://mirazo.com/fwdsvc2/StandardFiltersConfig.xsd", IsNullable=false)]
    public partial class modifiedOnly {
        
        public modifiedOnlyParams timeStamp;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://mirazo.com/fwdsvc2/StandardFiltersConfig.xsd")]
    public partial class modifiedOnlyParams {
        
        public interval from;
        
        public interval to;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://mirazo.com/fwdsvc2/StandardFiltersConfig.xsd")]
    public partial class interval {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int value;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(unit.minute)]
        public unit unit;
        
        public interval() {
            this.unit = unit.minute;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://mirazo.com/fwdsvc2/StandardFiltersConfig.xsd")]
    public enum unit {
        minute,
        hour,
        day,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://mirazo.com/fwdsvc2/StandardFiltersConfig.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://mirazo.com/fwdsvc2/StandardFiltersConfig.xsd", IsNullable=false)]
    public partial class downloadCompleted {
        
        [System.Xml.Serialization.XmlElementAttribute("mask")]
        public mask[] mask;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://mirazo.com/fwdsvc2/StandardFiltersConfig.xsd")]
    public partial class mask {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(actionType.wildcard)]
        public actionType mode;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string value;
        
        public mask() {
            this.mode = actionType.wildcard;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://mirazo.com/fwdsvc2/StandardFiltersConfig.xsd")]
    public enum actionType {
        wildcard,
        regex,
    }
}
