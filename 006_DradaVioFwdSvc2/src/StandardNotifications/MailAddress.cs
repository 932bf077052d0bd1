/*
 * Builds a System.Net.Mail address from a config email entry, passing a null display name when the
 * name is empty.
 */
using System.Net.Mail;
using DradaVio.FwdSvc2.Config.Xml;

namespace DradaVio.FwdSvc2.StandardNotifications
{
	internal sealed class MailAddress : System.Net.Mail.MailAddress
	{
		public MailAddress(email email) : base(email.address, string.IsNullOrEmpty(email.name) ? null : email.name)
		{
		}
	}
}
