/*
 * Collects notification entries and mails them in batches, with settings read from a <mail>
 * configuration element. The constructor checks and stores the sender, the recipients, the
 * credentials, the SMTP host and port, SSL, two compiled XSLT stylesheets and the send interval.
 * Process appends incoming entries to a pending list, and a one-shot timer started by
 * StartNotifying periodically takes that list. It serializes the list to XML, runs the subject and
 * body stylesheets over it and sends one HTML message. The pending list and the timer are shared
 * across threads under _entriesLock, and the nested converter turns an instance back into its
 * configuration form.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Mail;
using System.Reflection;
using System.Xml;
using System.Xml.Xsl;
using System.ComponentModel;
using DradaVio.FwdSvc2.CommonRuntime.Util;
using DradaVio.FwdSvc2.CommonRuntime.Log;
using System.Net;
using System.Threading;
using DradaVio.FwdSvc2.CommonRuntime.Notification;
using DradaVio.FwdSvc2.CommonRuntime.Filter;
using System.Security.Principal;

namespace DradaVio.FwdSvc2.Notification
{
    // This class cannot be inheritable
    [TypeConverter(typeof(MailNotificationTypeConverter))]
    sealed class MailNotification : NotificationBase
    {
        /// <summary>
        /// Takes one of three forms: CredentialCache.DefaultNetworkCredentials when sspi is set, a
        /// NetworkCredential built from user and password, or null when both are empty; the
        /// converter maps these same three forms back to configuration.
        /// </summary>
        public readonly ICredentialsByHost Credentials;

        public readonly MailAddress From;

        /// <summary>
        /// Delay between batch sends; StartTimer raises anything below one second to 1000 ms.
        /// </summary>
        public readonly TimeSpan SendInterval;

        public readonly string SmtpHost;

        /// <summary>
        /// After construction this holds either a port from 1 to 65535 given after a colon in
        /// smtpHost, or DefaultPort.
        /// </summary>
        public readonly int SmtpPort;

        public readonly bool EnableSsl;

        /// <summary>
        /// Never empty for a configured instance, because the constructor throws when no &lt;to&gt;
        /// element is present.
        /// </summary>
        public readonly MailAddress[] To;

        /// <summary>
        /// Compiled from a file directly under XsltRoot; OnTimerElapsed applies it to produce the
        /// message body.
        /// </summary>
        public readonly XslCompiledTransform XslBody;

        public readonly XslCompiledTransform XslSubject;

        /// <summary>
        /// Kept with the subject file name only so the converter can write the original names back
        /// to configuration.
        /// </summary>
        private readonly String _xslBodyFileName;
        
        private readonly String _xslSubjectFileName;

        #region Private Fields
        /// <summary>
        /// Entries received since the last send, or null when none are waiting; Process creates it
        /// on first use and OnTimerElapsed swaps it for null, both under _entriesLock.
        /// </summary>
        private NotificationEntryList _entries;
        /// <summary>
        /// Also guards _timer, so arming the timer and disposing it cannot interleave.
        /// </summary>
        private readonly object _entriesLock = new object();
        /// <summary>
        /// Static, so every instance shares the folder that XsltRoot resolves on its first read.
        /// </summary>
        private static string _xsltRoot = null;
        
        private System.Threading.Timer _timer;

        // this one is used in mail client with default port
        private static int s_port = -1;
        
        #endregion

        #region Constructors
        /// <summary>
        /// Leaves every readonly setting at its default (null, zero or false);
        /// NotificationFactory.CreateNotification(string) calls Activator.CreateInstance with no
        /// arguments and so needs this constructor.
        /// </summary>
        public MailNotification() { }
        // This constructor will be called via reflection
        public MailNotification(XmlElement configElement, IFilter[] filters)
            : base(filters)
        {
            if (configElement == null)
            {
                throw new ArgumentException("<mail> element is invalid");
            }
            // The element is read through an XmlNodeReader, so the XmlSerializer can map it onto
            // the Config.Xml.mail class.
            XmlNodeReader reader = new XmlNodeReader(configElement);
            XmlSerializer serializer = new XmlSerializer(typeof(Config.Xml.mail));
            Config.Xml.mail mail = (Config.Xml.mail)serializer.Deserialize(reader);
            if (mail == null)
            {
                throw new ArgumentException("<mail> element is invalid");
            }

            // => From
            if (mail.from == null || mail.from.address == null)
            {
                throw new ArgumentException("<mail\\from> element must have 'address' attribute.");
            }
            From = new MailAddress(mail.from);

            // => To[]
            if (mail.to == null || mail.to.Length == 0)
            {
                throw new ArgumentException("At least one <mail/to> element must be present.");
            }
            List<MailAddress> lstTo = new List<MailAddress>();
            foreach (Config.Xml.email email in mail.to)
            {
                lstTo.Add(new MailAddress(email));
            }
            To = lstTo.ToArray();

            // => Credentials
            if (mail.sspi)
            {
                Credentials = CredentialCache.DefaultNetworkCredentials;
            }
            else if (string.IsNullOrEmpty(mail.user) && string.IsNullOrEmpty(mail.password))
            {
                Credentials = null;
            }
            else
            {
                Credentials = new NetworkCredential(mail.user, PasswordProtection.Unprotect(mail.password));
            }

            // => SmtpHost
            // => SmtpPort
            if (mail.smtpHost.Contains(":"))
            {
                string[] s = mail.smtpHost.Split(':');
                SmtpHost = s[0];
                int port = int.Parse(s[1]);
                if (port >0 && port <= 65535) SmtpPort = port;
            }
            else
            {
                SmtpHost = mail.smtpHost;
            }
            // Zero here means no usable port was given, so the port probed by DefaultPort is used.
            if (SmtpPort == 0) SmtpPort = DefaultPort;

            // => EnableSsl
            EnableSsl = mail.enableSsl;

            // => SubjectXslFileName
            if (!string.IsNullOrEmpty(mail.subjectXslFileName))
            {
                _xslSubjectFileName = mail.subjectXslFileName;
                XslSubject = LoadXsl(mail.subjectXslFileName);
            }
            else
            {
                throw new ArgumentException("'subjectXslFileName' must be present.");
            }

            // => BodyXslFileName
            if (!string.IsNullOrEmpty(mail.bodyXslFileName))
            {
                _xslBodyFileName = mail.bodyXslFileName;
                XslBody = LoadXsl(mail.bodyXslFileName);
            }
            else
            {
                throw new ArgumentException("'bodyXslFileName' must be present.");
            }

            // => SendInterval
            try
            {
                // TimeSpan.Parse accepts "00:05:00" as five minutes; if it fails, the value is
                // read as a DateTime and only its time of day is kept, so "1:30 PM" becomes
                // 13:30:00, and if that parse also fails its exception leaves the constructor.
                SendInterval = TimeSpan.Parse(mail.sendInterval);
            }
            catch
            {
                DateTime secondDateTime = DateTime.Parse(mail.sendInterval);
                SendInterval = secondDateTime.TimeOfDay;
            }

            Logger.Info("Mail notification configured. Host={0}:{1}, Send Interval={2}", 
                SmtpHost, SmtpPort, SendInterval);
        }

        #endregion //Constructors

        #region NotificationBase Methods

        protected override void StartNotifying()
        {
            // This Timer constructor creates the timer without a due time, so nothing fires until
            // StartTimer arms it.
            _timer = new Timer(OnTimerElapsed);
            StartTimer();
        }
        /// <summary>
        /// One-shot timer (period Infinite), re-armed at the end of OnTimerElapsed, so sends never
        /// overlap. Intervals under 1 s are raised to 1000 ms; for example, "00:00:00.2" waits 1000
        /// ms. After Stop the timer is null: a send still running then does not re-arm it.
        /// </summary>
        private void StartTimer()
        {
            long ms = (long)SendInterval.TotalMilliseconds;
            if (ms < 1000) ms = 1000;
            lock (_entriesLock)
            {
                if (_timer != null) _timer.Change(ms, Timeout.Infinite);
            }
        }

        /// <summary>
        /// Disposing and nulling the timer under the lock means a concurrent StartTimer either arms
        /// it before disposal or finds null; entries still pending are left unsent.
        /// </summary>
        protected override void StopNotifying()
        {
            lock (_entriesLock)
            {
                if (_timer != null)
                {
                    _timer.Dispose();
                    _timer = null;
                }
            }
        }

        public override void Process(NotificationEntryList entries)
        {
            // The base implementation runs first, before anything is queued.
            base.Process(entries);
            Logger.Info("Entries count={0}", entries.Count);
            // An empty batch is logged but not queued, so it cannot lead to an empty mail.
            if (entries.Count > 0)
            {

                lock (_entriesLock)
                {
                    if (_entries == null) _entries = new NotificationEntryList();
                    _entries.AddRange(entries);
                }
            }
        }

        private static XslCompiledTransform LoadXsl(string fileName)
        {
            // Names containing characters invalid in a file name, such as '/', are refused, so
            // only a file directly inside XsltRoot can be loaded.
            if (fileName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                throw new ArgumentException(
                    string.Format("{0} is unacceptable XSLT file name", fileName));
            }
            string fullName = Path.Combine(XsltRoot, fileName);
            // FileShare.None opens the file exclusively, so this throws while another process
            // holds it open.
            using (FileStream fsXslt = new FileStream(
                fullName, FileMode.Open, FileAccess.Read, FileShare.None))
            {
                XslCompiledTransform compiledTransform 
                    = new XslCompiledTransform();
                using (XmlTextReader reader = new XmlTextReader(fsXslt))
                {
                    // With no resolver, the reader does not fetch external resources that the
                    // stylesheet refers to.
                    reader.XmlResolver = null;
                    compiledTransform.Load(reader);
                }
                return compiledTransform;
            }
        }

        /// <summary>
        /// Reads the notificationXsltRoot app setting, resolving a relative value against the
        /// folder of Program.AppConfigPath.
        /// </summary>
        private static string XsltRoot
        {
            get
            {
                if (_xsltRoot == null)
                {
                    string xsltFolder;
                    try
                    {
                        xsltFolder = System.Configuration.ConfigurationManager.AppSettings[
                        "notificationXsltRoot"];
                        if (!Path.IsPathRooted(xsltFolder))
                        {
                            xsltFolder = Path.Combine(
                                Path.GetDirectoryName(Program.AppConfigPath), xsltFolder);
                        }
                    }
                    catch
                    {
                        // A missing key makes Path.Combine receive null and throw, which lands
                        // here and falls through to the default folder.
                        xsltFolder = null;
                    }
                    if (string.IsNullOrEmpty(xsltFolder))
                    {
                        // The default is a "Notification" subfolder next to the application
                        // configuration file.
                        xsltFolder = Path.Combine(
                            Path.GetDirectoryName(Program.AppConfigPath), "Notification");
                    }
                    _xsltRoot = xsltFolder;
                }
                return _xsltRoot;
            }
        }


        /// <summary>
        /// Timer callback: the pending list is swapped out under the lock, so Process can keep
        /// adding while this send runs and new entries wait for the next tick.
        /// </summary>
        private void OnTimerElapsed(object state)
        {
            NotificationEntryList entries;
            lock (_entriesLock)
            {
                entries = _entries;
                _entries = null;
            }
            if (entries != null && entries.Count > 0)
            {
                Logger.Info("Ready to send: Count={0}", entries.Count);
                try
                {
                    // Root and Label for the whole batch are taken from its first entry only.
                    entries.Root = entries[0].Path;
                    entries.Label = entries[0].Label;
                    // Element 0 holds the subject and element 1 holds the body.
                    string[] text = ApplyXsltToEntries(entries, 
                        XslSubject, XslBody);
                    Send(text[0], text[1]);
                    Logger.Info("Notification is sent: Count={0}", entries.Count);
                }
                catch (Exception ex)
                {
                    // A failed batch is logged and dropped, not put back into the pending list.
                    Logger.Error(ex,
                        "Error either applying XSLT transformation or sending email!");
                }
            }
            // The timer is re-armed whether the send succeeded, failed or had nothing to send.
            StartTimer();
        }

        /// <summary>
        /// The list is serialized once; Position is reset to 0 before each transform because
        /// serialization and the first transform leave the stream at its end.
        /// </summary>
        private static string[] ApplyXsltToEntries(NotificationEntryList list, 
            XslCompiledTransform xslSubject, XslCompiledTransform xslBody)
        {
            string[] result = new string[2];
            XmlSerializer serializer = NotificationEntryList.Serializer;

            using (MemoryStream mem = new MemoryStream())
            {
                serializer.Serialize(mem, list);
                mem.Position = 0;

                result[0] = ApplyXslt(mem, xslSubject);
                mem.Position = 0;
                result[1] = ApplyXslt(mem, xslBody);
            }

            return result;
        }

        private static string ApplyXslt(Stream inputStream, XslCompiledTransform xsl)
        {
            string text;
            using (MemoryStream memResult = new MemoryStream())
            {
                XmlReaderSettings rs = new XmlReaderSettings();
                // Auto conformance on the reader and the writer lets the stylesheet output be a
                // fragment or plain text instead of one well-formed document.
                rs.ConformanceLevel = ConformanceLevel.Auto;
                using (XmlReader reader = XmlReader.Create(inputStream, rs))
                {
                    XmlWriterSettings ws = new XmlWriterSettings();
                    ws.ConformanceLevel = ConformanceLevel.Auto;
                    // The text is read from the buffer while the writer is still open, so the
                    // writer and its StreamWriter are flushed first. The StreamWriter writes UTF-8.
                    // Length, not the buffer size, bounds the read because GetBuffer returns unused
                    // capacity too.
                    using (XmlWriter writer = XmlWriter.Create(
                        new StreamWriter(memResult), ws))
                    {
                        xsl.Transform(reader, writer);
                        writer.Flush();

                        text = System.Text.Encoding.UTF8.GetString(
                            memResult.GetBuffer(), 0, (int)memResult.Length);

                    }
                }
            }
            return text;
        }

        /// <summary>
        /// Used to describe the installation: the metadata array is built fresh on each call and
        /// lists names only, not paths.
        /// </summary>
        public override object GetMetadata()
        {
            // return string[] structured as follows:
            // 0 - absolute full path to XSLT folder
            // 1 - machine name
            // 2 - (remaining array) - file names in XSLT folder
            List<string> metadata = new List<string>();
            metadata.Add(XsltRoot);
            metadata.Add(Environment.MachineName);
            DirectoryInfo di = new DirectoryInfo(XsltRoot);
            // Throws if the XSLT folder does not exist; files are matched with the platform's
            // wildcard rules for "*.xsl?".
            FileInfo[] files = di.GetFiles("*.xsl?");
            foreach (FileInfo fi in files)
            {
                metadata.Add(fi.Name);
            }
            return metadata.ToArray();
        }

        #endregion //NotificationBase Methods


        #region INotification Members

        /// <summary>
        /// Validation is performed in structured exception handling statement
        /// </summary>
        public override void Validate()
        {
            try
            {
                // Sends a real test message, so a working configuration delivers mail to every
                // recipient.
                PerformValidation();
            }
            catch (SmtpException ex)
            {
                // An SmtpException with a cause is replaced by that cause and is not logged here;
                // one without a cause is rethrown as is.
                if (ex.InnerException != null) throw ex.InnerException;
                throw;
            }
            catch(Exception ex)
            {
                // Every other failure is logged and then rethrown unchanged.
                Logger.Error(ex, "Error validating MailNotification config.");
                throw;
            }
        }

        #region HelperMethods

        /// <summary>
        /// Single point (beside log) where the exception (if any) thrown
        /// </summary>
        private void PerformValidation()
        {
            Logger.Info("Validating started.");
            Send("Test message from Folder Watchdog Service 2.",
                "Test message from Folder Watchdog Service 2.");
            Logger.Info("Validation succeeded.");
        }

        private void Send(string subject, string body)
        {
            // The calling thread's principal is saved so the finally block can restore it even
            // when sending fails.
            IPrincipal restorePrincipal = Thread.CurrentPrincipal;
            SmtpClient client = null;
            MailMessage message = null;
            try
            {
                // For the duration of the send, the thread principal becomes the Windows identity
                // the process runs under.
                Thread.CurrentPrincipal = new WindowsPrincipal(
                        System.Security.Principal.WindowsIdentity.GetCurrent());
                Logger.Info("Creating smtp client to {0}:{1}", SmtpHost, SmtpPort);
                client = new SmtpClient(SmtpHost, SmtpPort);
                // This sets the client to the process's default credentials, and the next line
                // overrides them when Credentials is not null, so null Credentials means the
                // default ones are used.
                client.UseDefaultCredentials = true;
                if (Credentials != null) client.Credentials = Credentials;
                client.EnableSsl = EnableSsl;
                Logger.Info("Credentials are set to {0}", Credentials ?? (object)"(null)");
                client.DeliveryMethod = SmtpDeliveryMethod.Network;
                message = new MailMessage();
                message.From = From;
                Logger.Info("From: {0}", From);
                foreach (MailAddress to in To)
                {
                    Logger.Info("To: {0}", to);
                    message.To.Add(to);
                }
                // The subject is encoded as ASCII.
                message.SubjectEncoding = System.Text.Encoding.ASCII;
                message.Subject = subject;
                message.Body = body;
                // The body stylesheet output is sent as HTML.
                message.IsBodyHtml = true;

                // The header value comes from AssemblyProduct and is an empty string when the
                // assembly has no product attribute.
                message.Headers.Add("X-Sender", AssemblyProduct);
                Logger.Info("Message is being sent.");
                client.Send(message);
                Logger.Info("Message has bben sent successfully.");
            }
            finally
            {
                // The message and the client are released after every send, failed or not.
                if (message != null) message.Dispose();
                if (client != null) client.Dispose();
                // Restoring the principal is the last step of the finally block, so it also runs
                // after a failed send or dispose.
                Thread.CurrentPrincipal = restorePrincipal;
            }
        }
        public static string AssemblyProduct
        {
            get
            {
                // Reads the attribute from the assembly holding this class, without inherited
                // attributes.
                object[] attrs = Assembly.GetExecutingAssembly().GetCustomAttributes(
                    typeof(AssemblyProductAttribute), false);
                if (attrs.Length == 0)
                {
                    return String.Empty;
                }
                return ((AssemblyProductAttribute)attrs[0]).Product;
            }
        }

        /// <summary>
        /// The first call to this property probes 
        /// internal member System.Net.SmtpTransport.DefaultPort
        /// </summary>
        /// <value>System.Net.SmtpTransport.DefaultPort</value>
        internal static int DefaultPort
        {
            get
            {
                // -1 marks that the port has not been probed yet; after the first read the value
                // is kept for the process.
                if (s_port == -1)
                {
                    // Depends on the runtime's internal System.Net.Mail.SmtpTransport type having
                    // a static non-public int field named DefaultPort.
                    System.Reflection.FieldInfo fi = typeof(SmtpClient).Assembly.GetType("System.Net.Mail.SmtpTransport").GetField(
                         "DefaultPort", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);
                    s_port = (int)fi.GetValue(null); // static field!
                }
                return s_port;
            }
        }
        #endregion // HelperMethods
        #endregion

        #region Converter
        /// <summary>
        /// Both directions do the same work: each takes a MailNotification and returns a
        /// Config.Xml.notification; the culture and the destination type are not used.
        /// </summary>
        internal sealed class MailNotificationTypeConverter : TypeConverter
        {
            public override bool  CanConvertFrom(ITypeDescriptorContext context,
             Type sourceType)
            {
                return sourceType == typeof(MailNotification);
            }

            public override bool  CanConvertTo(ITypeDescriptorContext context,
             Type destinationType)
            {
                return destinationType == typeof(Config.Xml.notification);
            }

            public override object  ConvertFrom(ITypeDescriptorContext context,
             System.Globalization.CultureInfo culture, object value)
            {
                return ConvertToConfig((MailNotification)value);
            }

            public override object  ConvertTo(ITypeDescriptorContext context
               , System.Globalization.CultureInfo culture, object value,
             Type destinationType)
            {
                return ConvertToConfig((MailNotification)value);
            }

            public override bool IsValid(ITypeDescriptorContext context,
             object value)
            {
                return value is MailNotification;
            }
            /// <summary>
            /// Builds the configuration form from the instance, so the element produced can feed
            /// the constructor again.
            /// </summary>
            private static Config.Xml.notification ConvertToConfig(
                MailNotification mailNotification)
            {
                Config.Xml.notification config = new Config.Xml.notification();
                // Writes "FullName, AssemblyName", the form NotificationFactory resolves back to a
                // type.
                config.type = string.Format("{0}, {1}", 
                    mailNotification.GetType().FullName,
                    mailNotification.GetType().Assembly.GetName().Name);

                Config.Xml.mail mail = new Config.Xml.mail();
                // TimeSpan.ToString writes five minutes as "00:05:00", which TimeSpan.Parse reads
                // back; an interval first given as "1:30 PM" is written as "13:30:00".
                mail.sendInterval = mailNotification.SendInterval.ToString();
                
                mail.from = new Config.Xml.email();
                mail.from.address = mailNotification.From.Address;
                if (!string.IsNullOrEmpty(mailNotification.From.DisplayName))
                {
                    mail.from.name = mailNotification.From.DisplayName;
                }


                mail.to = new Config.Xml.email[mailNotification.To.Length];
                for (int i = 0; i < mail.to.Length; i++)
                {
                    mail.to[i] = new Config.Xml.email();
                    mail.to[i].address = mailNotification.To[i].Address;
                    if (!string.IsNullOrEmpty(mailNotification.To[i].DisplayName))
                    {
                        mail.to[i].name = mailNotification.To[i].DisplayName;
                    }
                }

                // This is reference equality, so sspi is written back only when the stored object
                // is the one this property returns now.
                if (mailNotification.Credentials == CredentialCache.DefaultNetworkCredentials)
                {
                    mail.sspi = true;
                }
                else if (mailNotification.Credentials != null)
                {
                    // In this branch the constructor only ever stores a NetworkCredential, so the
                    // cast holds for instances it built.
                    NetworkCredential nc =
                        (NetworkCredential)mailNotification.Credentials;
                    mail.user = nc.UserName;
                    // The password is protected again, so configuration keeps the protected form
                    // the constructor expects to unprotect.
                    mail.password = PasswordProtection.Protect(nc.Password);
                }
                else
                {
                    // Empty user and password reproduce the no-credentials case when the
                    // configuration is read back.
                    mail.user = string.Empty;
                    mail.password = string.Empty;
                }
                
                // We don't want to include default port value in configuration file.
                // This code relies on non-documented BCL member:
                // System.Net.Mail.SmtpTransport.DefaultPort
                if (mailNotification.SmtpPort != MailNotification.DefaultPort)
                    mail.smtpHost = string.Format("{0}:{1}", 
                        mailNotification.SmtpHost, mailNotification.SmtpPort);
                else
                    mail.smtpHost = mailNotification.SmtpHost;
                
                mail.enableSsl = mailNotification.EnableSsl;

                mail.subjectXslFileName = mailNotification._xslSubjectFileName;

                mail.bodyXslFileName = mailNotification._xslBodyFileName;

                // The serialized mail settings are loaded into an XmlDocument, and its root
                // element becomes config.Any, the element NotificationFactory later passes back to
                // the constructor.
                using (MemoryStream msSerialized = new MemoryStream())
                {
                    XmlSerializer ser = new XmlSerializer(typeof(
                        Config.Xml.mail));
                    ser.Serialize(msSerialized, mail);
                    msSerialized.Position = 0;
                    XmlDocument xd = new XmlDocument();
                    xd.Load(msSerialized);
                    config.Any = xd.DocumentElement;
                }

                if (mailNotification.Filters != null)
                {
                    // Filters are converted by the TypeConverter that TypeDescriptor finds for the
                    // filter array; with no filters, an empty filters element is written instead.
                    TypeConverter converter = TypeDescriptor.GetConverter(
                        mailNotification.Filters);
                    config.filters = (Config.Xml.filters)converter.ConvertFrom(
                        mailNotification.Filters);
                }
                else
                {
                    config.filters = new Config.Xml.filters();
                }

                return config;
            }

        }
        #endregion //Converter
    }
}
