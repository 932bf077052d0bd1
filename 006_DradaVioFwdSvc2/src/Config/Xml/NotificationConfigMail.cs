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
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://mirazo.com/fwdsvc2/NotificationConfigMail.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://mirazo.com/fwdsvc2/NotificationConfigMail.xsd", IsNullable=false)]
    public partial class mail {
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public email from;
        
        [System.Xml.Serialization.XmlElementAttribute("to", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public email[] to;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string smtpHost;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool enableSsl;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool sspi;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string user;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string password;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("00:01:00")]
        public string sendInterval;
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="anyURI")]
        public string subjectXslFileName;
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="anyURI")]
        public string bodyXslFileName;
        
        public mail() {
            this.enableSsl = false;
            this.sspi = false;
            this.sendInterval = "00:01:00";
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://mirazo.com/fwdsvc2/NotificationConfigMail.xsd")]
    public partial class email {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string address;
    }
}
