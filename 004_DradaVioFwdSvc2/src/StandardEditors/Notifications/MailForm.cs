/*
 * Edits a MailConfig for mail notifications, loaded into the controls through bindingSource and
 * recipientBindingSource when the form loads. Each control checks itself in its Validating handler
 * and reports problems through errorProvider. The SMTP host name is resolved by a DNS lookup on a
 * worker thread; tbHost.Modified stays true until that lookup finishes. IsEverythingValid waits
 * for any pending lookup, validates all enabled controls, then resolves the host again before OK
 * or the test message may go ahead. The test message itself is left to whoever handles
 * ValidatingConfig.
 */
using System;
using System.Windows.Forms;
using DradaVio.FwdSvc2.CommonRuntime;
using DradaVio.FwdSvc2.Configurator.Picker;
using System.Net;
using System.ComponentModel;
using System.Net.Mail;
using System.DirectoryServices;

namespace DradaVio.FwdSvc2.StandardEditors.Notifications
{
    public partial class MailForm : Form, INotificationConfigEditorForm<MailConfig>
    {
        /// <summary>
        /// Shared by the Config property and the handlers; it must be set before Load, because
        /// OnLoad reads it without a null check.
        /// </summary>
        private MailConfig _config;
        public MailConfig Config
        {
            get { return _config; }
            set { _config = value; }
        }
        /// <summary>
        /// Raised only by the Send Test button, once all inputs pass; an exception from a handler
        /// is reported as a failed send.
        /// </summary>
        public event CancelEventHandler ValidatingConfig;

        public MailForm()
        {
            InitializeComponent();
        }
    
        private void OnLoad(object sender, EventArgs e)
        {
            // Fills the {0} placeholder in the designer text with the service account name.
            rbIntegrated.Text = string.Format(rbIntegrated.Text, ((IServiceMetadataProvider)ServiceController.Instance).GetServiceMetadata().ServiceAccount);

            bindingSource.DataSource = Config;

            recipientBindingSource.DataSource = Config.To;
            // Mono maps the grid's columns to the item properties only when the grid's own data
            // source is set, so it is set again for the recipients' list.
            dg.DataSource = null;
            dg.DataSource = recipientBindingSource;

            // Empty template names fall back to the value in the InitValueAttribute on the
            // matching MailConfig property.
            if(string.IsNullOrEmpty(Config.SubjectXslFileName))
            {
                string defaultSubjectXsl = ((InitValueAttribute)System.Attribute.GetCustomAttribute(Config.GetType().GetProperty("SubjectXslFileName"), typeof(InitValueAttribute))).Value;
                Config.SubjectXslFileName = defaultSubjectXsl;
            }

            if(string.IsNullOrEmpty(Config.BodyXslFileName))
            {
                string defaultBodyXsl = ((InitValueAttribute)System.Attribute.GetCustomAttribute(Config.GetType().GetProperty("BodyXslFileName"), typeof(InitValueAttribute))).Value;
                Config.BodyXslFileName = defaultBodyXsl;
            }

            // rbIntegrated is bound to SSPI, so it is already checked when SSPI is set. Otherwise
            // any stored user name or password selects explicit credentials; for example, UserName
            // "x" with a null Password picks rbCredentials, and both empty picks rbAnonymous.
            if(!rbIntegrated.Checked)
            {
                if(!string.IsNullOrEmpty(_config.UserName) || !string.IsNullOrEmpty(_config.Password))
                {
                    rbCredentials.Checked = true;
                }
                else
                {
                    rbAnonymous.Checked = true;
                }
            }

            // A null sender makes the handler set the Remove button for the initial recipient
            // count.
            OnRecipientBindingSourceListChanged(null, new ListChangedEventArgs(ListChangedType.Reset, -1));

            GetMetadata();
        }

        private void GetMetadata()
        {
            // The array's first two entries fill the placeholders in lTemplateInfo, and every
            // later entry becomes a template choice in both combo boxes. A length of 4 gives two
            // choices; fewer than 2 entries leaves the label and lists untouched.
            string[] metadata = ServiceController.Instance.GetNotificationMetadata("DradaVio.FwdSvc2.StandardNotifications.MailNotification, StandardNotifications") as string[];
            if(metadata != null && metadata.Length >= 2)
            {
                lTemplateInfo.Text = string.Format(lTemplateInfo.Text, metadata[0], metadata[1]);
                for(int i = 2; i < metadata.Length; i++)
                {
                    cbSubject.Items.Add(metadata[i]);
                    cbBody.Items.Add(metadata[i]);
                }
            }
        }

        /// <summary>
        /// Wired to all three radio buttons; only the credentials choice enables the user name and
        /// password controls, and the check skips work when the state has not changed.
        /// </summary>
        private void OnAuthenticationChanged(object sender, EventArgs e)
        {
            bool enableCredentials = rbCredentials.Checked;
            if(lUsername.Enabled != enableCredentials)
            {
                lUsername.Enabled = enableCredentials;
                tbUsername.Enabled = enableCredentials;
                btnUsername.Enabled = enableCredentials;
                lPassword.Enabled = enableCredentials;
                tbPassword.Enabled = enableCredentials;
            }
        }

        private void OnHostClick(object sender, EventArgs e)
        {
            string oldHost = tbHost.Text;
            ObjectInfo info = DSObjectPicker.SelectComputer(this);
            // The box is only rewritten when the picker returns a different name.
            if(info != null && info.Name != oldHost)
            {
                tbHost.Text = info.Name;
            }
        }

        private void OnUsernameClick(object sender, EventArgs e)
        {
            ObjectInfo info = DSObjectPicker.SelectUser(this);
            if(info != null && !string.IsNullOrEmpty(info.Name))
            {
                tbUsername.Text = info.Name;
            }
        }

        private void OnFromClick(object sender, EventArgs e)
        {
            ObjectInfo info = DSObjectPicker.SelectUser(this);
            // Only directory objects of class User are taken, and the address is built from their
            // directory entry, which is disposed after use.
            if(info != null && !string.IsNullOrEmpty(info.Name) && info.Class == "User")
            {
                try
                {
                    using(DirectoryEntry ent = new DirectoryEntry(info.ADsPath))
                    {
                        tbFrom.Text = MailConfig.CreateMailAddress(ent).ToString();
                    }
                }
                catch(Exception x)
                {
                    MessageBox.Show(this, x.Message, "Active Directory", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private bool IsEverythingValid()
        {
            bool valid = false;
            if(tbHost.Modified)
            {
                // tbHost.Modified is cleared only by ValidateHostAsyncCompleted. The modal message
                // box keeps processing messages, so the worker's Invoke back onto this thread can
                // complete while the user waits.
                while(tbHost.Modified)
                {
                    if(DialogResult.Cancel == MessageBox.Show(this, "Host name validation is still in progress. Please wait for a while and click 'OK' to proceed or 'Cancel'.", "Validation in progress", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning))
                    {
                        break;
                    }
                }
            }
            // If the user cancelled while the lookup was still running, the method returns false.
            if(!tbHost.Modified) // if modification of host name still in progress then return false
            {
                try
                {
                    Cursor = Cursors.WaitCursor;

                    // Only enabled controls are checked, so the credential fields count only when
                    // rbCredentials is chosen.
                    if(ValidateChildren(ValidationConstraints.Enabled))
                    {
                        ValidateHostAsyncDelegate validateHost = ValidateHostAsync;
                        // The host is resolved again and this thread blocks until the lookup ends.
                        // The completion routine then runs here directly, because no Invoke is
                        // needed on the UI thread.
                        IAsyncResult ar = validateHost.BeginInvoke(tbHost.Text, null, validateHost);
                        ar.AsyncWaitHandle.WaitOne();

                        ValidateHostAsyncCompleted(ar);

                        // The outcome is read back from the error text that
                        // ValidateHostAsyncCompleted left on tbHost.
                        if(string.IsNullOrEmpty(errorProvider.GetError(tbHost)))
                        {
                            valid = true;
                        }
                    }
                }
                finally
                {
                    Cursor = Cursors.Default;
                }
            }
            return valid;
        }

        private void OnOKClick(object sender, EventArgs e)
        {
            if(IsEverythingValid())
            {
                // Anonymous and integrated sign-in keep no credentials in the saved config.
                if(rbAnonymous.Checked || rbIntegrated.Checked)
                {
                    _config.UserName = null;
                    _config.Password = null;
                }
                // btnOK carries no DialogResult (Mono closes a dialog as soon as a button sets
                // one), so the dialog closes only here.
                DialogResult = System.Windows.Forms.DialogResult.OK;
            }
            else
            {
                DialogResult = System.Windows.Forms.DialogResult.None;
            }
        }

        private void OnUsernameValidating(object sender, CancelEventArgs e)
        {
            Control ctrl = (Control)sender;
            if(ctrl.Enabled)
            {
                // Validation applies only while the box is enabled, that is, in credentials mode.
                e.Cancel = !ValidateNonEmpty(tbUsername, tbUsername.Text);
            }
        }

        private bool ValidateNonEmpty(Control control, string text)
        {
            // An empty error text clears the icon, so each call either sets or clears the error
            // for that control.
            if(string.IsNullOrEmpty(text))
            {
                errorProvider.SetError(control, "Can not be empty");
                return false;
            }
            errorProvider.SetError(control, string.Empty);
            return true;
        }

        private static void CheckNotEmpty(string value)
        {
            if(string.IsNullOrEmpty(value))
            {
                // Thrown so that callers' catch blocks report emptiness the same way as other
                // errors: as error text in OnFromValidating, and through EndInvoke on the host
                // lookup path.
                throw new ArgumentNullException();
            }
        }

        private void OnFromValidating(object sender, CancelEventArgs e)
        {
            TextBox tb = (TextBox)sender;
            try
            {
                CheckNotEmpty(tb.Text);
                MailAddress ma = new MailAddress(new MailAddress(tb.Text).ToString()); //strange trick to make string format valid
                errorProvider.SetError(tb, string.Empty);
                e.Cancel = false;
            }
            catch(Exception x)
            {
                errorProvider.SetError(tb, x.Message);
                e.Cancel = true;
            }
        }

        private void OnHostValidating(object sender, CancelEventArgs e)
        {
            TextBox tb = (TextBox)sender;
            if(tb.Modified)
            {
                // The box stays disabled and shows a pending message until the worker's completion
                // callback re-enables it.
                tb.Enabled = false;
                errorProvider.SetError(tb, "Validating host name...");
                ValidateHostAsyncDelegate validateHost = ValidateHostAsync;
                validateHost.BeginInvoke(tb.Text, new AsyncCallback(ValidateHostAsyncCompleted), validateHost);
            }
        }

        private void OnCancelClick(object sender, EventArgs e)
        {
            // Stops Validating handlers from blocking the form from closing when fields hold
            // invalid values.
            AutoValidate = AutoValidate.Disable;
        }

        private void OnPortValidating(object sender, CancelEventArgs e)
        {
            // The range matches the NumericUpDown limits of 1 to 65535.
            if(udPort.Value < 1 || udPort.Value > 65535)
            {
                errorProvider.SetError(udPort, "Port must be in range 1-65535. Recommended value is 25");
                e.Cancel = true;
            }
            else
            {
                errorProvider.SetError(udPort, string.Empty);
            }
        }

        private void OnRecipientAddClick(object sender, EventArgs e)
        {
            using (RecipientForm f = new RecipientForm())
            {
                if(f.ShowDialog(this) == DialogResult.OK)
                {
                    // Adding through the binding source writes the new address into Config.To.
                    recipientBindingSource.Add(f.MailAddress);
                }
            }
        }

        private void OnRecipientRemoveClick(object sender, EventArgs e)
        {
            // Position is -1 when the list is empty.
            if(recipientBindingSource.Position >= 0)
            {
                recipientBindingSource.RemoveCurrent();
            }
        }

        private void OnRecipientBindingSourceListChanged(object sender, ListChangedEventArgs e)
        {
            // Acts on the initial call from OnLoad and when an item is added or deleted.
            if(sender == null || e.ListChangedType == ListChangedType.ItemDeleted || e.ListChangedType == ListChangedType.ItemAdded)
            {
                btnRecipientRemove.Enabled = (recipientBindingSource.Count > 0);
            }
        }

        private void OnRecipientGridValidating(object sender, CancelEventArgs e)
        {
            Control ctrl = (Control)sender;
            // At least one recipient is required.
            if(recipientBindingSource.Count == 0)
            {
                errorProvider.SetError(ctrl, "At least one valid recipient must be specified");
                e.Cancel = true;
            }
            else
            {
                errorProvider.SetError(ctrl, string.Empty);
            }
        }

        /// <summary>
        /// Gives ValidateHostAsync a delegate type, so it can be run with BeginInvoke and its
        /// exception collected at EndInvoke.
        /// </summary>
        delegate void ValidateHostAsyncDelegate(string text);

        private static void ValidateHostAsync(string text)
        {
            // Both an empty name and a failed DNS lookup throw. The exception surfaces at
            // EndInvoke and becomes tbHost's error text.
            CheckNotEmpty(text);
            Dns.GetHostEntry(text);
        }

        private void ValidateHostAsyncCompleted(IAsyncResult ar)
        {
            // The callback arrives on a worker thread and is re-run on the UI thread before any
            // control is touched.
            if(InvokeRequired)
            {
                Invoke(new AsyncCallback(ValidateHostAsyncCompleted), ar);
                return;
            }
            try
            {
                // Both BeginInvoke calls pass the delegate itself as state, which EndInvoke needs
                // here.
                ValidateHostAsyncDelegate validateHost = (ValidateHostAsyncDelegate)ar.AsyncState;
                validateHost.EndInvoke(ar);
                errorProvider.SetError(tbHost, string.Empty);
            }
            catch(Exception x)
            {
                errorProvider.SetError(tbHost, x.Message);
            }
            finally
            {
                // Clearing Modified marks the lookup as finished, which ends the wait loop in
                // IsEverythingValid.
                tbHost.Modified = false;
                tbHost.Enabled = true;
            }
        }

        private void OnSendTestClick(object sender, EventArgs e)
        {
            if(IsEverythingValid())
            {
                CancelEventArgs args = new CancelEventArgs(false);
                try
                {
                    ValidatingConfig(this, args);
                    MessageBox.Show(this, "Test message sent.", "Success");                    
                }
                catch(Exception x)
                {
                    MessageBox.Show(this, "Test message sending failed. Check service log for detailed explanation." + Environment.NewLine + x.Message, "Failure");
                }
            }
            else
            {
                MessageBox.Show(this, "Test message cannot be send because at least one parameter has invalid value", "Information");
            }
        }

        private void OnTemplateSubjectValidating(object sender, CancelEventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            // The config value is checked rather than the combo text; the binding updates on every
            // change, so both hold the same value.
            e.Cancel = !ValidateNonEmpty(cb, Config.SubjectXslFileName);
        }

        private void OnTemplateBodyValidating(object sender, CancelEventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            e.Cancel = !ValidateNonEmpty(cb, Config.BodyXslFileName);
        }
    }
}
