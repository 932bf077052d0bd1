/*
 * Holds the mail notification settings and maps them to and from XML. XmlIgnore properties give
 * typed access, while paired attribute and element properties convert the same private fields into
 * serializable strings and name/address pairs. The constructor fills in defaults: it derives the
 * sender from the current Windows account through CreateMailAddress and points the SMTP host at
 * the service machine on DefaultPort. The host is kept as a net.tcp Uri so its host and port can
 * be read and replaced separately. The user and password properties all read and write one shared
 * NetworkCredential in place.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using System.Net.Mail;
using System.Net;
using System.Text;
using DradaVio.FwdSvc2.CommonRuntime;
using System.ComponentModel;
using DradaVio.FwdSvc2.CommonRuntime.Gui;
using DradaVio.FwdSvc2.CommonRuntime.Util;
using System.DirectoryServices;
using System.Security.Principal;
using System.Reflection;
using System.Windows.Forms;
using System.Globalization;


namespace DradaVio.FwdSvc2.StandardEditors.Notifications
{
	[DataObject]
	[XmlRoot("mail", Namespace = "http://mirazo.com/fwdsvc2/NotificationConfigMail.xsd")]
	public sealed class MailConfig
	{
		private MailAddress _from;
		private MailAddressCollection _to;
		private Uri _smtpHost;
		private	bool _enableSsl;
		private bool _sspi = false;
		private NetworkCredential _credentials;
		private TimeSpan _sendInterval = new TimeSpan(0, 0, 1, 0);
		private string _subjectXslFileName;
		private string _bodyXslFileName;
		/// <summary>
		/// Cached SMTP default port; -1 means DefaultPort has not read it yet.
		/// </summary>
		private static int s_port = -1;
		[XmlIgnore]
		public string From
		{
			get { return (_from ?? new MailAddress("")).ToString(); }
			set { _from = new MailAddress(value); }
		}
		[XmlIgnore]
		public MailAddress FromMailAddress
		{
			get { return (_from); }
			set { _from = value; }
		}
		[XmlElement("from", Namespace = "")]
		public EMailNameAddress FromAddress
		{
			get
			{
				return new EMailNameAddress(_from.Address, _from.DisplayName);
			}
			set
			{
				// An empty name uses the address-only constructor, so no display name is set.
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
			// Created on first read, so callers can add recipients without assigning a collection.
			get { if (_to == null) _to = new MailAddressCollection(); return _to; }
			set { _to = value; }
		}
		[XmlElement("to", Namespace = "")]
		public EMailNameAddress[] ToAddress
		{
			get
			{
				EMailNameAddress[] result = new EMailNameAddress[_to.Count];
				for (int i = 0; i < result.Length; i++)
				{
					result[i] = new EMailNameAddress(_to[i].Address, _to[i].DisplayName);
				}
				return result;
			}
			set
			{
				_to = new MailAddressCollection();
				foreach (EMailNameAddress emna in value)
				{
					// An empty name becomes null, so the address gets no display name.
					MailAddress adr = new MailAddress(emna.Address, string.IsNullOrEmpty(emna.Name) ? null : emna.Name);
					_to.Add(adr);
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
                // The port is left out when it equals DefaultPort. For example, with DefaultPort
                // 25, host smtp.local on port 587 reads back as smtp.local:587, and on port 25 as
                // smtp.local.
                if (DefaultPort != _smtpHost.Port)
				{
					return string.Format("{0}:{1}", _smtpHost.Host, _smtpHost.Port);
				}
				else
				{
					return _smtpHost.Host;
				}
			}
			set
			{
				if (value != null)
				{
					string format;
					if (value.IndexOf(':') == -1)
					{ // no port defined
						format = "{0}{1}{2}:25";
					}
					else
					{
						format = "{0}{1}{2}";
					}
					_smtpHost = new Uri(string.Format(format, Uri.UriSchemeNetTcp, Uri.SchemeDelimiter, value));
				}
				else
				{
                    _smtpHost = new Uri(string.Format("{0}{1}{2}:{3}", Uri.UriSchemeNetTcp, Uri.SchemeDelimiter, Environment.MachineName, DefaultPort));
				}
			}
		}

		[XmlIgnore]
		public string SmtpHostName
		{
			get { return _smtpHost.Host; }
			set
			{
				// Host and port setters each rebuild the whole Uri from the new part and the
				// current other part, so _smtpHost must already be set.
				_smtpHost = new Uri(string.Format("{0}{1}{2}:{3}", Uri.UriSchemeNetTcp, Uri.SchemeDelimiter, value, SmtpHostPort));
			}
		}
		[XmlIgnore]
		public decimal SmtpHostPort
		{
			get { return System.Convert.ToDecimal(_smtpHost.Port); }
			set
			{
				_smtpHost = new Uri(string.Format("{0}{1}{2}:{3}", Uri.UriSchemeNetTcp, Uri.SchemeDelimiter, SmtpHostName, value));
			}
		}

		[XmlAttribute("sspi")]
		[DefaultValue(false)]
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
			// The XML attribute holds the password after PasswordProtection.Protect; reading it
			// back runs Unprotect before storing it in the credential.
			get { return PasswordProtection.Protect(_credentials.Password); }
			set { _credentials.Password = PasswordProtection.Unprotect(value); }
		}
		[XmlIgnore]
		public NetworkCredential Credentials
		{
			get { return _credentials; }
			set { _credentials = value; }
		}

		[XmlAttribute("sendInterval")]
		public string SendIntervalValue
		{
			get 
			{ 
				// The interval is written as a time of day, so the default of one minute becomes
				// 00:01:00, and only intervals below 24 hours round-trip. The setter parses the
				// text and keeps its TimeOfDay.
				DateTime dt = new DateTime(_sendInterval.Ticks);
				return dt.ToString("HH:mm:ss", CultureInfo.InvariantCulture);
			}
			set 
			{
				TimeSpan ts = DateTime.Parse(value, CultureInfo.InvariantCulture).TimeOfDay;
				_sendInterval = new TimeSpan(ts.Ticks);
			 }
		}

		[XmlIgnore]
		public TimeSpan SendInterval
		{
			get { return _sendInterval; }
			set { _sendInterval = value; }
		}

		[XmlAttribute("subjectXslFileName")]
		[InitValue("SampleMailSubject.xslt")]
		public string SubjectXslFileName
		{
			get { return _subjectXslFileName ?? string.Empty; }
			set { _subjectXslFileName = value; }
		}
		[XmlAttribute("bodyXslFileName")]
		[InitValue("SampleMailBody.xslt")]
		public string BodyXslFileName
		{
			get { return _bodyXslFileName ?? string.Empty; }
			set { _bodyXslFileName = value; }
		}

		public MailConfig()
		{
			try
			{
				// Defaults are populated first; the sender, recipients, host and credentials are
				// then set explicitly.
				EditableBase.PopulateDefaults(this);
				try
				{
					_from = CreateMailAddress(null);
				}
				catch (Exception)
				{
					// no directory to ask (Mono has no WinNT/LDAP provider): the account at its domain
					_from = new MailAddress(string.Format("{0}@{1}", Environment.UserName, Environment.UserDomainName), Environment.UserName);
				}
				_to = new MailAddressCollection();
				// The host defaults to the machine named in the service metadata, on DefaultPort.
				_smtpHost = new Uri(string.Format("{0}{1}{2}:{3}", Uri.UriSchemeNetTcp, Uri.SchemeDelimiter, ((IServiceMetadataProvider)ServiceController.Instance).GetServiceMetadata().ServiceMachineName, DefaultPort));
				// An empty credential object gives UserName and Password something to read and
				// write.
				_credentials = new NetworkCredential(null, (string)null);
			}
			catch (Exception ex)
			{
				// Any failure is shown to the user and then rethrown, so no half-built instance is
				// returned.
				MessageBox.Show(ex.Message + Environment.NewLine + ex.StackTrace, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				throw;
			}
		}

		public static MailAddress CreateMailAddress(DirectoryEntry entry)
		{
			string sDisplayName;
			// With no entry, first bind through LDAP by the current user's SID. Reading Name
			// forces the bind, so a failure lands in the catch, which falls back to the WinNT
			// entry for the domain and user name.
			if (entry == null)
			{
				try
				{
					entry = new DirectoryEntry(string.Format("LDAP://<SID={0}>", SidToHex(WindowsIdentity.GetCurrent().User)));
					sDisplayName = entry.Name;
				}
				catch
				{
					sDisplayName = null;
					if (entry != null) entry.Dispose();
					entry = new DirectoryEntry(string.Format("WinNT://{0}/{1}", Environment.UserDomainName, Environment.UserName));
				}
			}
			else
			{
				// A given entry is copied by path, so the using block below disposes only this
				// copy and not the caller's object.
				entry = new DirectoryEntry(entry.Path);
			}
			sDisplayName = null;
			using (entry)
			{
				// The display name is displayName first, else FullName, which is replaced by
				// Description when FullName is empty or just repeats the entry name. The user name
				// is the last fallback.
				if (entry.Properties.Contains("displayName"))
				{
					sDisplayName = (string)entry.Properties["displayName"][0];
				}
				else
					if (entry.Properties.Contains("FullName"))
					{
						sDisplayName = (string)entry.Properties["FullName"][0];
						if (string.IsNullOrEmpty(sDisplayName) || entry.Name == sDisplayName)
						{
							if (entry.Properties.Contains("Description"))
							{
								sDisplayName = (string)entry.Properties["Description"][0];
							}
						}
					}

				if (string.IsNullOrEmpty(sDisplayName))
				{
					sDisplayName = Environment.UserName;
				}
				string sAddress;
				// The account is sAMAccountName when present, else the entry name. It forms the
				// fallback address account@domain when neither mail nor EmailAddress exists.
				string account = entry.Properties.Contains("sAMAccountName") ? (string)entry.Properties["sAMAccountName"][0] : entry.Name;
				if (entry.Properties.Contains("mail"))
				{
					sAddress = (string)entry.Properties["mail"][0];
				}
				else
					if (entry.Properties.Contains("EmailAddress"))
					{
						sAddress = (string)entry.Properties["EmailAddress"][0];
					}
					else
					{
						string domain = Environment.UserDomainName;
						sAddress = string.Format("{0}@{1}", account, domain);
					}
				try
				{
					return new MailAddress(sAddress, sDisplayName);
				}
				catch (Exception ex)
				{
					MessageBox.Show(string.Format("mail:{0}{1}name:{2}{3}{4}{5}{6}", sAddress, Environment.NewLine, sDisplayName, Environment.NewLine, ex.Message, Environment.NewLine, ex.StackTrace),
						"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return new MailAddress(string.Format("{0}@host.local", account), sDisplayName);
				}
			}
		}

		private static string SidToHex(SecurityIdentifier sid)
		{
			// Writes each byte of the binary SID as two uppercase hex digits with no separators,
			// so bytes 01 05 give 0105, the form the LDAP SID path above takes. The builder's
			// capacity is fixed at exactly that length.
			int len = sid.BinaryLength;
			byte[] bytes = new byte[len];
			sid.GetBinaryForm(bytes, 0);
			StringBuilder sb = new StringBuilder(len * 2, len * 2);
			for (int i = 0; i < len; i++)
			{
				sb.Append(bytes[i].ToString("X2"));
			}
			return sb.ToString();
		}
        internal static int DefaultPort
        {
            get
            {
                // Reads the SMTP client's own default port by reflection once and caches it in
                // s_port. It falls back to 25 when the type or field is absent.
                if ( s_port == -1 )
                {
                    Assembly a = typeof(SmtpClient).Assembly;

                    Type tp = a.GetType("System.Net.Mail.SmtpTransport");
                    FieldInfo fi = tp == null ? null : tp.GetField("DefaultPort", BindingFlags.Static | BindingFlags.NonPublic);
                    object obj = fi == null ? 25 : fi.GetValue(null); // Mono has no SmtpTransport
                    s_port = (int)obj;
                }
                return s_port;
            }
        }

		/// <summary>
		/// Serializable name/address pair used for the from and to elements.
		/// </summary>
		public sealed class EMailNameAddress
		{
			[XmlAttribute("address")]
			public string Address;

			[DefaultValue("")]
			[XmlAttribute("name")]
			public string Name;
			
			public EMailNameAddress()
			{
				// Starting Name as empty matches its DefaultValue, so the serializer omits an
				// empty name attribute.
				Name = string.Empty;
			}
			public EMailNameAddress(string address, string name)
			{
				Name = name;
				Address = address;
			}
		}
	}
}
