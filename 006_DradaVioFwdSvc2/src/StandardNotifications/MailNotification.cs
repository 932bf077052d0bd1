/*
 * Sends buffered change notifications by e-mail at a fixed interval. The constructor reads a
 * <mail> configuration element, works out the sender, recipients, credentials, host and port, and
 * compiles the subject and body XSLT files up front. Process only appends incoming entries to a
 * locked buffer. A one-shot timer, armed by StartNotifying and re-armed at the end of a run, swaps
 * the buffer out, runs the base filters, turns the serialized entries into a subject and body, and
 * sends one HTML message. The nested type converter rebuilds a notification config element from a
 * live instance, mirroring the constructor's parsing so the settings round-trip.
 */
namespace DradaVio.FwdSvc2.StandardNotifications {
    using System;
    using System.Net;
    using System.Net.Mail;
    using System.Threading;
    using System.IO;
    using System.Xml;
    using System.Xml.Xsl;
    using System.Text;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Security.Principal;
    using System.Configuration;
    using System.Reflection;
    using System.Collections.Generic;
    using DradaVio.FwdSvc2.CommonRuntime;
    using DradaVio.FwdSvc2.CommonRuntime.Filter;
    using DradaVio.FwdSvc2.CommonRuntime.Log;
    using DradaVio.FwdSvc2.CommonRuntime.Notification;
    using DradaVio.FwdSvc2.Config.Xml;
    using DradaVio.FwdSvc2.CommonRuntime.Util;


    [Editor("DradaVio.FwdSvc2.StandardEditors.Notifications.MailConfigEditor, StandardEditors", "System.Drawing.Design.UITypeEditor")]
    [Notification("MailNotification_DisplayName", "MailNotification_Description", NotificationMode.BigNotification,
        BaseName = "DradaVio.FwdSvc2.StandardNotifications.Properties.Resources")]
    [TypeConverter(typeof(MailNotificationTypeConverter))]
    internal sealed class MailNotification : NotificationBase {

        /// <summary>
        /// Guards both the entry buffer and the timer reference, so Process, the timer callback and
        /// StopNotifying never see either one half-changed.
        /// </summary>
        private readonly object _entriesLock = new object();

        /// <summary>
        /// Kept only so the type converter can write the configured file names back; the transforms
        /// themselves are compiled once in the constructor.
        /// </summary>
        private readonly string _xslBodyFileName;
        private readonly string _xslSubjectFileName;
        /// <summary>
        /// Null means no explicit logon; Send then asks the SMTP client to use default credentials.
        /// </summary>
        private readonly ICredentialsByHost Credentials;

        private readonly MailAddress From;
        private readonly TimeSpan SendInterval;
        private readonly string SmtpHost;
        private readonly int SmtpPort;
        private readonly bool EnableSsl;
        private readonly MailAddress[] To;
        private readonly XslCompiledTransform XslBody;
        private readonly XslCompiledTransform XslSubject;
        /// <summary>
        /// Entries waiting for the next send; null when nothing has been buffered since the last
        /// swap.
        /// </summary>
        private NotificationEntryList _entries;
        private Timer _timer;
        /// <summary>
        /// Cached XSLT folder shared by all instances, filled lazily by XsltRoot.
        /// </summary>
        private static String _xsltRoot;

        public MailNotification() {
        }

        public MailNotification(XmlElement configElement, IFilter[] filters)
            : base(filters) {
            if (configElement == null)
                throw new ArgumentException("<mail> element is invalid");

            XmlNodeReader reader = new XmlNodeReader(configElement);
            XmlSerializer<mail> xmlSerializer = new XmlSerializer<mail>();
            mail mail = xmlSerializer.Deserialize(reader);
            if (mail == null)
                throw new ArgumentException("<mail> element is invalid");

            // A missing <from>, or one without an address, stops construction, as do an empty
            // recipient list and missing XSLT names below.
            if (mail.from != null && mail.from.address != null)
                From = new MailAddress(mail.from);
            else
                throw new ArgumentException("<mail\\from> element must have 'address' attribute.");

            if (mail.to != null && mail.to.Length > 0) {
                List<MailAddress> listTo = new List<MailAddress>();
                foreach (email dest in mail.to)
                    listTo.Add(new MailAddress(dest));
                To = listTo.ToArray();
            }
            else
                throw new ArgumentException("At least one <mail/to> element must be present.");

            // sspi takes precedence: when it is set, user and password are ignored and the
            // process's own network credentials are used. No credential object is made only when
            // both user and password are empty; otherwise the stored password is unprotected
            // first.
            if (mail.sspi)
                Credentials = CredentialCache.DefaultNetworkCredentials;
            else if (String.IsNullOrEmpty(mail.user) && String.IsNullOrEmpty(mail.password))
                Credentials = null;
            else
                Credentials = new NetworkCredential(mail.user, PasswordProtection.Unprotect(mail.password));

            // Example: "smtp.local:587" splits into host "smtp.local" and port 587. A port outside
            // 1..65535, such as 0 or 70000, leaves SmtpPort at 0, so the default port is used
            // below; a non-numeric port makes int.Parse throw.
            if (mail.smtpHost.Contains(":")) {
                string[] hostPortSplit = mail.smtpHost.Split(':');
                SmtpHost = hostPortSplit[0];
                int port = int.Parse(hostPortSplit[1]);
                if (port > 0 && port <= 65535)
                    SmtpPort = port;
            }
            else
                SmtpHost = mail.smtpHost;

            // Zero here means that smtpHost gave no port in range.
            if (SmtpPort == 0)
                SmtpPort = DefaultPort;

            EnableSsl = mail.enableSsl;

            // Loading in the constructor makes a missing or malformed style sheet fail at
            // configuration time rather than at the first send.
            if (!String.IsNullOrEmpty(mail.subjectXslFileName)) {
                _xslSubjectFileName = mail.subjectXslFileName;
                XslSubject = LoadXsl(mail.subjectXslFileName);
            }
            else
                throw new ArgumentException("'subjectXslFileName' must be present.");

            if (!String.IsNullOrEmpty(mail.bodyXslFileName)) {
                _xslBodyFileName = mail.bodyXslFileName;
                XslBody = LoadXsl(mail.bodyXslFileName);
            }
            else
                throw new ArgumentException("'bodyXslFileName' must be present.");

            // The interval is first read as a TimeSpan, e.g. "00:01:00" gives one minute. If that
            // fails, it is read as a date-time and only its time of day is kept, e.g. "1:30 PM"
            // gives 13:30. A value that neither parser accepts throws from the fallback.
            try {
                SendInterval = TimeSpan.Parse(mail.sendInterval);
            }
            catch {
                DateTime sendIntervalDateTime = DateTime.Parse(mail.sendInterval);
                SendInterval = sendIntervalDateTime.TimeOfDay;
            }

            const string LOGMSG = "Mail notification configured. Host={0}:{1}, Send Interval={2}";
            Logger.Info(LOGMSG, SmtpHost, SmtpPort, SendInterval);
        }

        protected override void StartNotifying() {
            // The timer is created unarmed; StartTimer gives it its first due time.
            _timer = new Timer(OnTimerElapsed);
            StartTimer();
        }

        private void StartTimer() {
            // Example: an interval of 0.5 s gives 500 ms, which is raised to 1000 ms. The period
            // is infinite, so the timer fires once and the next run is scheduled only after the
            // previous one finishes, and runs never overlap.
            long msSendInterval = (long)SendInterval.TotalMilliseconds;
            if (msSendInterval < 1000)
                msSendInterval = 1000;
            // After Stop the timer is null: a send still running then does not re-arm it.
            lock (_entriesLock) {
                if (_timer != null)
                    _timer.Change(msSendInterval, Timeout.Infinite);
            }
        }

        /// <summary>
        /// Disposing the timer and nulling the field under the lock lets StartTimer, called at the
        /// end of a run already in flight, see the stop.
        /// </summary>
        protected override void StopNotifying() {
            lock (_entriesLock) {
                if (_timer != null) {
                    _timer.Dispose();
                    _timer = null;
                }
            }
        }

        /// <summary>
        /// Does not send anything. It only appends the batch to the buffer under the lock, creating
        /// the buffer on first use, so delivery waits for the timer. An empty batch leaves the
        /// buffer untouched.
        /// </summary>
        public override void Process(NotificationEntryList entries) {
            const string LOGMSG = "Entries count={0}";
            Logger.Info(LOGMSG, entries.Count);

            if (entries.Count > 0) {
                lock (_entriesLock) {
                    if (_entries == null)
                        _entries = new NotificationEntryList();
                    _entries.AddRange(entries);
                }
            }
        }


        /// <summary>
        /// Any character from Path.GetInvalidFileNameChars, which include the directory separator,
        /// makes the name fail. A name that reaches into another folder by separators is therefore
        /// refused before XsltRoot is prefixed.
        /// </summary>
        private static XslCompiledTransform LoadXsl(string fileName) {
            String xslFileName;
            if (fileName.IndexOfAny(Path.GetInvalidFileNameChars()) < 0)
                xslFileName = Path.Combine(XsltRoot, fileName);
            else
                throw new ArgumentException(String.Format("{0} is unacceptable XSLT file name", fileName));

            // The file is opened read-only and shared with no other opener while it is compiled.
            FileStream fs = new FileStream(xslFileName, FileMode.Open, FileAccess.Read, FileShare.None);
            using (fs) {
                var xsl = new XslCompiledTransform();
                XmlTextReader textReader = new XmlTextReader(fs);
                // With no resolver, the reader does not fetch external DTDs or entities named in
                // the style sheet.
                textReader.XmlResolver = null;
                using (XmlReader rdr = textReader) {
                    xsl.Load(rdr);
                }
                return xsl;
            }
        }

        private static String XsltRoot {
            get {
                // The notificationXsltRoot app setting comes first; a relative value is made
                // absolute against the folder of the exe's config file. When the setting is
                // absent, Path.Combine gets null and throws, and the catch falls back to a
                // "Notification" subfolder there. An empty setting yields that folder itself.
                if (_xsltRoot == null) {
                    String exePath = Path.GetDirectoryName(ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).FilePath);
                    String root;
                    try {
                        root = ConfigurationManager.AppSettings["notificationXsltRoot"];
                        if (!Path.IsPathRooted(root))
                            root = Path.Combine(exePath, root);
                    }
                    catch {
                        root = null;
                    }
                    if (String.IsNullOrEmpty(root))
                        root = Path.Combine(exePath, "Notification");
                    _xsltRoot = root;
                }
                return _xsltRoot;
            }
        }

        private void OnTimerElapsed(Object state) {
            NotificationEntryList entries;

            // Swapping the buffer out under the lock lets Process keep filling a new list while
            // this batch is filtered and sent.
            lock (_entriesLock) {
                entries = _entries;
                _entries = null;
            }

            // The filters run here, once per send, also with nothing buffered, so entries they
            // hold back are released on time.
            if (entries == null)
                entries = new NotificationEntryList();
            base.Process(entries);
            if (entries.Count > 0) {
                const string LOGMSG = "Ready to send: Count={0}";
                Logger.Info(LOGMSG, entries.Count);
                try {
                    // The root and label for the whole message are taken from the first entry left
                    // after filtering.
                    entries.Root = entries[0].Path;
                    entries.Label = entries[0].Label;
                    // result[0] is the subject and result[1] the body.
                    string[] result = ApplyXsltToEntries(entries, XslSubject, XslBody);
                    Send(result[0], result[1]);
                    const string LOGMSG1 = "Notification is sent: Count={0}";
                    Logger.Info(LOGMSG1, entries.Count);
                }
                catch (Exception ex) {
                    // A failed transform or send is logged and the batch is not put back into the
                    // buffer.
                    Logger.Error(ex, "Error either applying XSLT transformation or sending email!");
                }
            }
            // Re-arming here, after the send, keeps the one-shot timer firing once per interval.
            StartTimer();
        }

        /// <summary>
        /// The list is serialized once to memory. The stream is rewound before each transform so
        /// both style sheets read the whole document from its start.
        /// </summary>
        private static String[] ApplyXsltToEntries(NotificationEntryList list, XslCompiledTransform xslSubject, XslCompiledTransform xslBody) {
            String[] result = new String[2];
            using (MemoryStream ms = new MemoryStream()) {
                NotificationEntryList.Serializer.Serialize(ms, list);
                ms.Position = 0;
                result[0] = ApplyXslt(ms, xslSubject);
                ms.Position = 0;
                result[1] = ApplyXslt(ms, xslBody);
            }
            return result;
        }

        private static string ApplyXslt(System.IO.Stream inputStream, XslCompiledTransform xsl) {

            using (MemoryStream ms = new MemoryStream()) {
                XmlReaderSettings rs = new XmlReaderSettings();
                // Auto conformance lets the writer accept output that is not a single-rooted
                // document, such as a one-line subject.
                rs.ConformanceLevel = ConformanceLevel.Auto;

                using (XmlReader reader = XmlReader.Create(inputStream, rs)) {
                    XmlWriterSettings ws = new XmlWriterSettings();
                    ws.ConformanceLevel = ConformanceLevel.Auto;

                    using (XmlWriter writer = XmlWriter.Create(new StreamWriter(ms), ws)) {
                        xsl.Transform(reader, writer);
                        // GetBuffer returns the stream's whole internal array, which can be longer
                        // than the data, so only ms.Length bytes are decoded as UTF-8.
                        return Encoding.UTF8.GetString(ms.GetBuffer(), 0, (int)ms.Length);
                    }
                }

            }
        }

        /// <summary>
        /// Returns the XSLT folder, then the machine name, then the names of the files in that
        /// folder that match "*.xsl?". A folder that cannot be reached throws instead of returning
        /// a partial list.
        /// </summary>
        public override object GetMetadata() {
            List<String> result = new List<String>();
            result.Add(XsltRoot);
            result.Add(Environment.MachineName);
            if (ServiceController.Instance.IsPathAccessable(XsltRoot)) {
                DirectoryInfo di = new DirectoryInfo(XsltRoot);
                FileInfo[] files = di.GetFiles("*.xsl?");
                foreach (FileInfo fi in files)
                    result.Add(fi.Name);
            }
            else
                throw new DirectoryNotFoundException(String.Format("Notification root folder {0} is not accessible.\nPlease update fwdsvc2.exe.config's \"notificationXsltRoot\" value.", XsltRoot));
            return result.ToArray();
        }

        /// <summary>
        /// Validation is a real send of a test message using the configured host, port and
        /// credentials. An SmtpException that wraps another exception is replaced by that inner
        /// exception, so the caller sees the underlying cause; anything else is logged and rethrown
        /// as it is.
        /// </summary>
        public override void Validate() {
            const string LOGMSG = "Error validating MailNotification config.";
            try {
                PerformValidation();
            }
            catch (SmtpException smtpEx) {
                if (smtpEx.InnerException != null) {
                    Logger.Error(smtpEx.InnerException, LOGMSG);
                    throw smtpEx.InnerException;
                }
                else {
                    Logger.Error(smtpEx, LOGMSG);
                    throw;
                }
            }
            catch (Exception ex) {
                Logger.Error(ex, LOGMSG);
                throw;
            }
        }

        private void PerformValidation() {
            Logger.Info("Validating started.");
            Send("Test message from Folder Watchdog Service 2.", "Test message from Folder Watchdog Service 2.");
            Logger.Info("Validation succeeded.");
        }

        private void Send(string subject, string body) {
            // For the length of the send, the thread's principal is replaced by one built from the
            // process's Windows identity. The finally block restores it even when the send throws.
            IPrincipal savedPrincipal = Thread.CurrentPrincipal;
            try {
                Thread.CurrentPrincipal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
                const string LOGMSG = "Creating smtp client to {0}:{1}";
                Logger.Info(LOGMSG, SmtpHost, SmtpPort);
                using SmtpClient client = new SmtpClient(SmtpHost, SmtpPort);
                client.EnableSsl = EnableSsl;
                // 180000 ms is a three-minute limit on the synchronous send.
                client.Timeout = 180000;
                if (Credentials == null) {
                    // Mono has no default credentials; there the mail goes without logon.
                    try {
                        client.UseDefaultCredentials = true;
                    }
                    catch (NotImplementedException) {
                    }
                }
                else
                    client.Credentials = Credentials;
                const string LOGMSG1 = "Credentials are set to {0}";
                // Logs the credential object itself, or "(null)" when none is set.
                Logger.Info(LOGMSG1, Credentials ?? (object)"(null)");
                client.DeliveryMethod = SmtpDeliveryMethod.Network;
                using MailMessage message = new MailMessage();
                message.From = From;
                const string LOGMSG2 = "From: {0}";
                Logger.Info(LOGMSG2, From);

                foreach (MailAddress addr in To) {
                    const string LOGMSG3 = "To: {0}";
                    Logger.Info(LOGMSG3, addr);
                    message.To.Add(addr);
                }

                message.SubjectEncoding = Encoding.UTF8;
                message.Subject = subject;
                message.Body = body;
                // The body is sent encoded, in lines that keep to the SMTP limit of 1000 characters.
                message.BodyEncoding = Encoding.UTF8;
                // The body, as produced by the body style sheet, is sent as HTML.
                message.IsBodyHtml = true;
                // The header value is this assembly's product name, or an empty string if it has
                // none.
                message.Headers.Add("X-Sender", AssemblyProduct);
                Logger.Info("Message is being sent.");
                client.Send(message);
                Logger.Info("Message has bben sent successfully.");
            }
            finally {
                Thread.CurrentPrincipal = savedPrincipal;
            }
        }

        /// <summary>
        /// -1 marks that the default port has not been read yet; DefaultPort fills it once.
        /// </summary>
        private static int s_port = -1;

        /// <summary>
        /// Converts a live MailNotification into a notification config element; ConvertFrom and
        /// ConvertTo both produce that same result.
        /// </summary>
        internal sealed class MailNotificationTypeConverter : TypeConverter {

            public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
                return sourceType == typeof(MailNotification);
            }

            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
                return destinationType == typeof(notification);
            }

            public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value) {
                return ConvertToConfig((MailNotification)value);
            }

            public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) {
                return ConvertToConfig((MailNotification)value);
            }

            public override bool IsValid(ITypeDescriptorContext context, object value) {
                return (value as MailNotification) != null;
            }

            private static notification ConvertToConfig(MailNotification mailNotification) {
                notification notificationConfig = new notification();
                // The type string has the form "full type name, assembly name", which Type.GetType
                // accepts.
                notificationConfig.type = String.Format("{0}, {1}", mailNotification.GetType().FullName, mailNotification.GetType().Assembly.GetName().Name);

                mail mailConfig = new mail();
                // TimeSpan.ToString of one minute gives "00:01:00", which TimeSpan.Parse in the
                // constructor reads back.
                mailConfig.sendInterval = mailNotification.SendInterval.ToString();
                mailConfig.from = new email();
                mailConfig.from.address = mailNotification.From.Address;
                if (!String.IsNullOrEmpty(mailNotification.From.DisplayName))
                    mailConfig.from.name = mailNotification.From.DisplayName;

                mailConfig.to = new email[mailNotification.To.Length];
                for (int i = 0; i < mailConfig.to.Length; i++) {
                    mailConfig.to[i] = new email();
                    mailConfig.to[i].address = mailNotification.To[i].Address;
                    if (!String.IsNullOrEmpty(mailNotification.To[i].DisplayName))
                        mailConfig.to[i].name = mailNotification.To[i].DisplayName;
                }

                // Follows the constructor's order. Default network credentials become sspi, and an
                // explicit credential is written with its password protected again. No credential
                // is written as an empty user and password, which the constructor maps back to
                // null.
                if (mailNotification.Credentials == CredentialCache.DefaultNetworkCredentials)
                    mailConfig.sspi = true;
                else if (mailNotification.Credentials != null) {
                    NetworkCredential networkCredentials = (NetworkCredential)mailNotification.Credentials;
                    mailConfig.user = networkCredentials.UserName;
                    mailConfig.password = PasswordProtection.Protect(networkCredentials.Password);
                }
                else {
                    mailConfig.user = string.Empty;
                    mailConfig.password = string.Empty;
                }

                // The port is appended only when it differs from the default, matching the split
                // in the constructor. For example, 587 gives "smtp.local:587", while the default
                // port gives the bare host.
                if (mailNotification.SmtpPort != DefaultPort)
                    mailConfig.smtpHost = String.Format("{0}:{1}", mailNotification.SmtpHost, mailNotification.SmtpPort);
                else
                    mailConfig.smtpHost = mailNotification.SmtpHost;
                mailConfig.enableSsl = mailNotification.EnableSsl;
                mailConfig.subjectXslFileName = mailNotification._xslSubjectFileName;
                mailConfig.bodyXslFileName = mailNotification._xslBodyFileName;

                // The mail object is serialized to memory and reloaded as an XmlDocument so that
                // its root element can be stored in the notification's Any slot.
                using (MemoryStream ms = new MemoryStream()) {
                    XmlSerializer<mail> mailSerializer = new XmlSerializer<mail>();
                    mailSerializer.Serialize(ms, mailConfig);
                    ms.Position = 0;
                    XmlDocument mailDocument = new XmlDocument();
                    mailDocument.Load(ms);
                    notificationConfig.Any = mailDocument.DocumentElement;
                }

                // Filters are converted by their own registered converter; having none gives an
                // empty filters element.
                if (mailNotification.Filters != null) {
                    TypeConverter filtersConverter = TypeDescriptor.GetConverter(mailNotification.Filters);
                    notificationConfig.filters = (filters)filtersConverter.ConvertFrom(mailNotification.Filters);
                }
                else
                    notificationConfig.filters = new filters();

                return notificationConfig;
            }

        }

        public static string AssemblyProduct {
            get { 
                // Reads the product attribute of the assembly that holds this code.
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);
                if (attributes.Length == 0) {
                    return String.Empty;
                }
                return ((AssemblyProductAttribute)attributes[0]).Product;
            }
        }

        internal static int DefaultPort {
            get {
                // Read once and cached. Both the constructor and the converter compare against
                // this value, so a port equal to it is treated as the default both when parsing
                // and when writing config.
                if (s_port == -1) {
                    //Get private System.Net.Mail.SmtpTransport.DefaultPort; Mono has no such type, so 25
                    Type smtpTransport = typeof(SmtpClient).Assembly.GetType("System.Net.Mail.SmtpTransport");
                    s_port = smtpTransport == null ? 25 : (int)smtpTransport.GetField("DefaultPort", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                }
                return s_port;
            }
        }
    }

}
