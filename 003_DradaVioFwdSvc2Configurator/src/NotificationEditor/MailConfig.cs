/*
 * Holds the mail notification settings that are edited in the UI and serialized to and from XML,
 * converting between runtime types and XML-friendly forms. Each XML-facing property is a second
 * view over a backing field shared with a UI-facing property: addresses go through
 * EMailNameAddress, the SMTP host and port through a single Uri, the password through
 * PasswordProtection, and the send interval through a DateTime. The constructor fills defaults
 * from the current Windows account's directory entry and from the service machine name.
 * CreateMailAddress and SidToHex build the default sender, and DefaultPort caches the SMTP port
 * taken from the framework.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Net.Mail;
using System.Xml.Serialization;
using System.Net;
using System;
using System.IO;
using System.Security.Policy;
using System.Security;
using System.Security.Principal;
using System.Text;
using DradaVio.FwdSvc2.CommonRuntime.Util;

namespace DradaVio.FwdSvc2.Configurator.NotificationEditor
{
    [XmlRoot("mail", Namespace = "http://vendor.example/fwdsvc2/NotificationConfigMail.xsd")]
    [DataObject]
    public sealed class MailConfig
    {
        /// <summary>
        /// Defaults: the sender is the current user as resolved by CreateMailAddress, the recipient
        /// list is empty, and the SMTP host is the machine that Manager.Instance reports for the
        /// service, at DefaultPort.
        /// </summary>
        public MailConfig()
        {
            _from = CreateMailAddress(null);
            _to = new MailAddressCollection();

            string serviceMachineName = Manager.Instance.GetServiceMetadata().ServiceMachineName;
            _smtpHost = new Uri(string.Format("{0}{1}{2}:{3}", Uri.UriSchemeNetTcp, Uri.SchemeDelimiter, serviceMachineName, DefaultPort));
            // The credential starts with a null user name and password, so UserName and Password
            // can write into it without a null check.
            _credentials = new NetworkCredential(null, (string)null);
        }

        MailAddress _from;
        MailAddressCollection _to;
        /// <summary>
        /// Only the Host and Port of this Uri are used; the net.tcp scheme just lets the Uri class
        /// parse and hold a host and port.
        /// </summary>
        Uri _smtpHost;
        bool _enableSsl;
        bool _sspi;
        NetworkCredential _credentials;
        TimeSpan _sendInterval;
        string _subjectXslFileName;
        string _bodyXslFileName;

        [XmlIgnore]
        public string From
        {
            get { return (_from ?? new MailAddress(string.Empty)).ToString(); }
            set { _from = new MailAddress(value); }
        }

        [XmlIgnore]
        public MailAddress FromMailAddress
        {
            get { return _from; }
            set { _from = value; }
        }

        [XmlElement("from", Namespace = "")]
        public EMailNameAddress FromAddress
        {
            get
            {
                // Reads _from directly, so it relies on _from having been set, which the
                // constructor does.
                return new EMailNameAddress(_from.Address, _from.DisplayName);
            }
            set
            {
                // When the name is null or empty, the address is built without a display name.
                if (string.IsNullOrEmpty(value.Name))
                {
                    _from = new MailAddress(value.Address);
                }
                else
                {
                    _from = new MailAddress(value.Address, value.Name);
                }
            }
        }

        [XmlIgnore]
        public MailAddressCollection To
        {
            get
            {
                // Created on first read so callers can add recipients even after the setter was
                // given null.
                if (_to == null)
                {
                    _to = new MailAddressCollection();
                }
                return _to;
            }
            set { _to = value; }
        }

        [XmlElement("to", Namespace = "")]
        public EMailNameAddress[] ToAddress
        {
            get
            {
                // Projects each recipient into an address and name pair for XML, keeping the
                // collection's order.
                EMailNameAddress[] result = new EMailNameAddress[_to.Count];
                for (int i = 0; i < result.Length; i++)
                {
                    result[i] = new EMailNameAddress(_to[i].Address, _to[i].DisplayName);
                }
                return result;
            }
            set
            {
                // Replaces the whole collection rather than merging, so deserialization yields
                // exactly the listed recipients; an empty name becomes a null display name.
                _to = new MailAddressCollection();
                foreach (EMailNameAddress item in value)
                {
                    MailAddress m = new MailAddress(item.Address, string.IsNullOrEmpty(item.Name) ? null : item.Name);
                    _to.Add(m);
                }
            }
        }

        [XmlAttribute("enableSsl")]
        public bool EnableSsl
        {
            get { return _enableSsl; }
            set { _enableSsl = value; }
        }

        [XmlAttribute("smtpHost")]
        public string SmtpHost
        {
            get
            {
                // The port is written only when it differs from DefaultPort: a host "mail" on port
                // 587 serializes as "mail:587", while the same host on the default port serializes
                // as "mail".
                return DefaultPort != _smtpHost.Port
                    ? string.Format("{0}:{1}", _smtpHost.Host, _smtpHost.Port)
                    : _smtpHost.Host;
            }
            set
            {
                if (value == null)
                {
                    // A null value falls back to the local machine name at DefaultPort.
                    _smtpHost = new Uri(string.Format("{0}{1}{2}:{3}", Uri.UriSchemeNetTcp, Uri.SchemeDelimiter, Environment.MachineName, DefaultPort));
                }
                else
                {
                    // Input without a colon gets the literal port 25 appended, so "mail" parses as
                    // mail:25; input such as "mail:587" is used as it stands.
                    string f = value.IndexOf(':') == -1 ? "{0}{1}{2}:25" : "{0}{1}{2}";
                    _smtpHost = new Uri(string.Format(f, Uri.UriSchemeNetTcp, Uri.SchemeDelimiter, value));
                }

            }
        }

        [XmlIgnore]
        public string SmtpHostName
        {
            get { return _smtpHost.Host; }
            // Rebuilds the Uri with the new host and the current port; SmtpHostPort does the
            // reverse, so each keeps the other part.
            set { _smtpHost = new Uri(string.Format("{0}{1}{2}:{3}", Uri.UriSchemeNetTcp, Uri.SchemeDelimiter, value, this.SmtpHostPort)); }
        }

        [XmlIgnore]
        public decimal SmtpHostPort
        {
            // The port is exposed as a decimal and formatted back into the Uri string when set.
            get { return Convert.ToDecimal(_smtpHost.Port); }
            set { _smtpHost = new Uri(string.Format("{0}{1}{2}:{3}", Uri.UriSchemeNetTcp, Uri.SchemeDelimiter, this.SmtpHostName, value)); }
        }

        [DefaultValue(false)]
        [XmlAttribute("sspi")]
        public bool SSPI
        {
            get { return _sspi; }
            set { _sspi = value; }
        }

        [XmlAttribute("user")]
        public string UserName
        {
            get { return _credentials.UserName; }
            set { _credentials.UserName = value; }
        }

        [XmlIgnore]
        public string Password
        {
            get { return _credentials.Password; }
            set { _credentials.Password = value; }
        }

        [XmlAttribute("password")]
        public string PasswordValue
        {
            // The XML attribute holds the value returned by PasswordProtection.Protect, and
            // reading it back goes through Unprotect; Password gives the plain value.
            get { return PasswordProtection.Protect(_credentials.Password); }
            set { _credentials.Password = PasswordProtection.Unprotect(value); }
        }

        [XmlIgnore]
        public NetworkCredential Credentials
        {
            get { return _credentials; }
            set { _credentials = value; }
        }

        [XmlAttribute("sendInterval", DataType = "time")]
        public DateTime SendIntervalValue
        {
            // The interval is stored as an XML time by copying its ticks into a UTC DateTime, so 1
            // hour 30 minutes is written as time 01:30:00 and read back to the same ticks.
            get { return new DateTime(_sendInterval.Ticks, DateTimeKind.Utc); }
            set { _sendInterval = new TimeSpan(value.Ticks); }
        }

        [XmlIgnore]
        public TimeSpan SendInterval
        {
            get { return _sendInterval; }
            set { _sendInterval = value; }
        }

        [XmlAttribute("subjectXslFileName")]
        public string SubjectXslFileName
        {
            // Null reads as an empty string so callers never see null.
            get { return _subjectXslFileName ?? string.Empty; }
            set { _subjectXslFileName = value; }
        }

        [XmlAttribute("bodyXslFileName")]
        public string BodyXslFileName
        {
            get { return _bodyXslFileName ?? string.Empty; }
            set { _bodyXslFileName = value; }
        }

        public sealed class EMailNameAddress
        {
            [XmlAttribute("address")]
            public string Address;
            [XmlAttribute("name")]
            [DefaultValue("")]
            public string Name;

            public EMailNameAddress()
            {
                // Starting with an empty name matches DefaultValue(""), so an omitted name
                // attribute reads the same as an empty one.
                Name = string.Empty;
            }

            public EMailNameAddress(string address, string name)
            {
                Name = name;
                Address = address;
            }
        }

        public static MailAddress CreateMailAddress(System.DirectoryServices.DirectoryEntry entry)
        {
            string name = null;
            string address = null;

            // With no entry given, binds to the current Windows user through LDAP by SID; if that
            // throws, any partly created entry is disposed and the local WinNT provider path of
            // domain and user name is used.
            if (entry == null)
            {
                try
                {
                    entry = new System.DirectoryServices.DirectoryEntry(string.Format("LDAP://<SID={0}>", SidToHex(WindowsIdentity.GetCurrent().User)));
                    name = entry.Name;
                }
                catch
                {
                    if (entry != null)
                    {
                        entry.Dispose();
                    }
                    entry = new System.DirectoryServices.DirectoryEntry(string.Format("WinNT://{0}/{1}", Environment.UserDomainName, Environment.UserName));
                }
            }
            else
            {
                // A given entry is reopened on its path, so the using block disposes this new
                // object and not the caller's entry.
                entry = new System.DirectoryServices.DirectoryEntry(entry.Path);
            }
            using (entry)
            {
                // Name lookup order is displayName, then FullName; when FullName is empty or
                // equals the account name, Description is used if present; if the result is still
                // empty, the current user name is used.
                if (entry.Properties.Contains("displayName"))
                {
                    name = (string)entry.Properties["displayName"][0];
                }
                else if (entry.Properties.Contains("FullName"))
                {
                    name = (string)entry.Properties["FullName"][0];
                    if (string.IsNullOrEmpty(name) || entry.Name == name)
                    {
                        if (entry.Properties.Contains("Description"))
                        {
                            name = (string)entry.Properties["Description"][0];
                        }
                    }
                }
                if (string.IsNullOrEmpty(name))
                {
                    name = Environment.UserName;
                }

                // Address lookup order is mail, then EmailAddress, otherwise the account name and
                // domain are joined, for example account "user1" under parent "DOMAIN1" gives
                // "user1@DOMAIN1".
                if (entry.Properties.Contains("mail"))
                {
                    address = (string)entry.Properties["mail"][0];
                }
                else if (entry.Properties.Contains("EmailAddress"))
                {
                    address = (string)entry.Properties["EmailAddress"][0];
                }
                else
                {
                    string userDomainName;
                    // The parent entry's name serves as the domain when there is one; otherwise
                    // the process's user domain name is used.
                    var parentEntry = entry.Parent;
                    if (parentEntry != null)
                    {
                        userDomainName = parentEntry.Name;
                        parentEntry.Dispose();
                    }
                    else
                    {
                        userDomainName = Environment.UserDomainName;
                    }
                    address = string.Format("{0}@{1}", entry.Properties.Contains("sAMAccountName") ? (string)entry.Properties["sAMAccountName"][0] : entry.Name, userDomainName);
                }
                
                return new MailAddress(address, name);
            }
        }

        private static string SidToHex(System.Security.Principal.SecurityIdentifier sid)
        {
            // Writes the SID's binary form as two uppercase hex digits per byte, so a 28-byte SID
            // gives 56 characters; the builder's capacity and maximum are both set to exactly that
            // length.
            int l = sid.BinaryLength;
            byte[] b = new byte[l];
            sid.GetBinaryForm(b, 0);
            StringBuilder sb = new StringBuilder(l * 2, l * 2);
            for (int i = 0; i < l; i++) sb.Append(b[i].ToString("X2"));
            return sb.ToString();
        }

        /// <summary>
        /// Negative one marks the port as not yet read.
        /// </summary>
        static int s_port = -1;
        internal static int DefaultPort
        {
            get
            {
                // On first use, reads the non-public static DefaultPort field of the SmtpTransport
                // type in the SmtpClient assembly through reflection and caches it for later
                // calls.
                if (s_port == -1)
                {
                    var t = typeof(System.Net.Mail.SmtpClient);
                    var f = t.Assembly.GetType("System.Net.Mail.SmtpTransport").GetField("DefaultPort", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);
                    s_port = (int)f.GetValue(null);
                }
                return s_port;
            }
        }
    }
}
