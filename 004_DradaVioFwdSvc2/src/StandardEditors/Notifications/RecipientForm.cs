using System;
using System.ComponentModel;
using System.Net.Mail;
using System.Windows.Forms;

namespace DradaVio.FwdSvc2.StandardEditors.Notifications
{
    /// <summary>
    /// Asks for one mail recipient (display name and address) for MailForm's recipient list; OK
    /// keeps the dialog open until the address parses.
    /// </summary>
    public partial class RecipientForm : Form
    {
        private MailAddress _mailAddress;

        public RecipientForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The recipient entered, set when the dialog closes with OK.
        /// </summary>
        public MailAddress MailAddress
        {
            get { return _mailAddress; }
        }

        private void OnAddressValidating(object sender, CancelEventArgs e)
        {
            try
            {
                _mailAddress = new MailAddress(tbAddress.Text, string.IsNullOrEmpty(tbName.Text) ? null : tbName.Text);
                errorProvider.SetError(tbAddress, string.Empty);
            }
            catch(Exception x)
            {
                _mailAddress = null;
                errorProvider.SetError(tbAddress, x.Message);
                e.Cancel = true;
            }
        }

        private void OnOKClick(object sender, EventArgs e)
        {
            // btnOK carries no DialogResult: Mono closes a dialog as soon as a button sets one.
            DialogResult = ValidateChildren() ? DialogResult.OK : DialogResult.None;
        }

        private void OnCancelClick(object sender, EventArgs e)
        {
            AutoValidate = AutoValidate.Disable;
        }
    }
}
