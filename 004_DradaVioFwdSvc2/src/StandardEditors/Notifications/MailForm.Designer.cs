using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace DradaVio.FwdSvc2.StandardEditors.Notifications
{
    partial class MailForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MailForm));
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.gbSource = new System.Windows.Forms.GroupBox();
            this.chEnableSSL = new System.Windows.Forms.CheckBox();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.dtInterval = new System.Windows.Forms.DateTimePicker();
            this.btnHost = new System.Windows.Forms.Button();
            this.btnFrom = new System.Windows.Forms.Button();
            this.gbAuth = new System.Windows.Forms.GroupBox();
            this.rbCredentials = new System.Windows.Forms.RadioButton();
            this.rbIntegrated = new System.Windows.Forms.RadioButton();
            this.rbAnonymous = new System.Windows.Forms.RadioButton();
            this.btnUsername = new System.Windows.Forms.Button();
            this.tbPassword = new System.Windows.Forms.TextBox();
            this.tbUsername = new System.Windows.Forms.TextBox();
            this.lPassword = new System.Windows.Forms.Label();
            this.lUsername = new System.Windows.Forms.Label();
            this.udPort = new System.Windows.Forms.NumericUpDown();
            this.lInterval = new System.Windows.Forms.Label();
            this.tbHost = new System.Windows.Forms.TextBox();
            this.lPort = new System.Windows.Forms.Label();
            this.lHost = new System.Windows.Forms.Label();
            this.tbFrom = new System.Windows.Forms.TextBox();
            this.lFrom = new System.Windows.Forms.Label();
            this.btnSendTest = new System.Windows.Forms.Button();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.pgSource = new System.Windows.Forms.TabPage();
            this.gbRecipients = new System.Windows.Forms.GroupBox();
            this.dg = new System.Windows.Forms.DataGridView();
            this.displayNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.userDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.hostDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.addressDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.recipientBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.btnRecipientRemove = new System.Windows.Forms.Button();
            this.btnRecipientAdd = new System.Windows.Forms.Button();
            this.cbSubject = new System.Windows.Forms.ComboBox();
            this.cbBody = new System.Windows.Forms.ComboBox();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.pgDestination = new System.Windows.Forms.TabPage();
            this.lTemplateInfo = new System.Windows.Forms.Label();
            this.gbBody = new System.Windows.Forms.GroupBox();
            this.gbSubject = new System.Windows.Forms.GroupBox();
            this.gbSource.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            this.gbAuth.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udPort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.pgSource.SuspendLayout();
            this.gbRecipients.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dg)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.recipientBindingSource)).BeginInit();
            this.tabControl.SuspendLayout();
            this.pgDestination.SuspendLayout();
            this.gbBody.SuspendLayout();
            this.gbSubject.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(421, 365);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 100;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(OnOKClick);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(502, 365);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 101;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(OnCancelClick);
            // 
            // gbSource
            // 
            this.gbSource.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.gbSource.Controls.Add(this.chEnableSSL);
            this.gbSource.Controls.Add(this.dtInterval);
            this.gbSource.Controls.Add(this.btnHost);
            this.gbSource.Controls.Add(this.btnFrom);
            this.gbSource.Controls.Add(this.gbAuth);
            this.gbSource.Controls.Add(this.udPort);
            this.gbSource.Controls.Add(this.lInterval);
            this.gbSource.Controls.Add(this.tbHost);
            this.gbSource.Controls.Add(this.lPort);
            this.gbSource.Controls.Add(this.lHost);
            this.gbSource.Controls.Add(this.tbFrom);
            this.gbSource.Controls.Add(this.lFrom);
            this.gbSource.Location = new System.Drawing.Point(6, 6);
            this.gbSource.Name = "gbSource";
            this.gbSource.Size = new System.Drawing.Size(545, 223);
            this.gbSource.TabIndex = 0;
            this.gbSource.TabStop = false;
            this.gbSource.Text = "Mail &Source";
            // 
            // chEnableSSL
            // 
            this.chEnableSSL.AutoSize = true;
            this.chEnableSSL.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chEnableSSL.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.bindingSource, "EnableSsl", true));
            this.chEnableSSL.Location = new System.Drawing.Point(6, 117);
            this.chEnableSSL.Name = "chEnableSSL";
            this.chEnableSSL.Size = new System.Drawing.Size(82, 17);
            this.chEnableSSL.TabIndex = 7;
            this.chEnableSSL.Text = "Enable SS&L";
            this.chEnableSSL.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chEnableSSL.UseVisualStyleBackColor = true;
            // 
            // bindingSource
            // 
            this.bindingSource.AllowNew = false;
            this.bindingSource.DataSource = typeof(DradaVio.FwdSvc2.StandardEditors.Notifications.MailConfig);
            // 
            // dtInterval
            // 
            this.dtInterval.CustomFormat = "H:mm:ss";
            this.dtInterval.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bindingSource, "SendInterval", true));
            this.dtInterval.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.errorProvider.SetIconAlignment(this.dtInterval, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.dtInterval.Location = new System.Drawing.Point(83, 91);
            this.dtInterval.Name = "dtInterval";
            this.dtInterval.ShowUpDown = true;
            this.dtInterval.Size = new System.Drawing.Size(74, 20);
            this.dtInterval.TabIndex = 0;
            // 
            // btnHost
            // 
            this.btnHost.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnHost.Location = new System.Drawing.Point(515, 41);
            this.btnHost.Name = "btnHost";
            this.btnHost.Size = new System.Drawing.Size(24, 23);
            this.btnHost.TabIndex = 4;
            this.btnHost.Text = "...";
            this.btnHost.UseVisualStyleBackColor = true;
            this.btnHost.Click += new System.EventHandler(OnHostClick);
            // 
            // btnFrom
            // 
            this.btnFrom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFrom.Location = new System.Drawing.Point(515, 15);
            this.btnFrom.Name = "btnFrom";
            this.btnFrom.Size = new System.Drawing.Size(24, 23);
            this.btnFrom.TabIndex = 2;
            this.btnFrom.Text = "...";
            this.btnFrom.UseVisualStyleBackColor = true;
            this.btnFrom.Click += new System.EventHandler(OnFromClick);
            // 
            // gbAuth
            // 
            this.gbAuth.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.gbAuth.Controls.Add(this.rbCredentials);
            this.gbAuth.Controls.Add(this.rbIntegrated);
            this.gbAuth.Controls.Add(this.rbAnonymous);
            this.gbAuth.Controls.Add(this.btnUsername);
            this.gbAuth.Controls.Add(this.tbPassword);
            this.gbAuth.Controls.Add(this.tbUsername);
            this.gbAuth.Controls.Add(this.lPassword);
            this.gbAuth.Controls.Add(this.lUsername);
            this.gbAuth.Location = new System.Drawing.Point(190, 70);
            this.gbAuth.Name = "gbAuth";
            this.gbAuth.Size = new System.Drawing.Size(349, 143);
            this.gbAuth.TabIndex = 6;
            this.gbAuth.TabStop = false;
            this.gbAuth.Text = "&Authentication";
            // 
            // rbCredentials
            // 
            this.rbCredentials.AutoSize = true;
            this.rbCredentials.Location = new System.Drawing.Point(7, 66);
            this.rbCredentials.Name = "rbCredentials";
            this.rbCredentials.Size = new System.Drawing.Size(123, 17);
            this.rbCredentials.TabIndex = 9;
            this.rbCredentials.TabStop = true;
            this.rbCredentials.Text = "Specified &credentials";
            this.rbCredentials.UseVisualStyleBackColor = true;
            this.rbCredentials.CheckedChanged += new System.EventHandler(OnAuthenticationChanged);
            // 
            // rbIntegrated
            // 
            this.rbIntegrated.AutoSize = true;
            this.rbIntegrated.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.bindingSource, "SSPI", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.rbIntegrated.Location = new System.Drawing.Point(7, 43);
            this.rbIntegrated.Name = "rbIntegrated";
            this.rbIntegrated.Size = new System.Drawing.Size(214, 17);
            this.rbIntegrated.TabIndex = 8;
            this.rbIntegrated.TabStop = true;
            this.rbIntegrated.Text = "&Integrated Windows Authentication ({0})";
            this.rbIntegrated.UseVisualStyleBackColor = true;
            this.rbIntegrated.CheckedChanged += new System.EventHandler(OnAuthenticationChanged);
            // 
            // rbAnonymous
            // 
            this.rbAnonymous.AutoSize = true;
            this.rbAnonymous.Location = new System.Drawing.Point(7, 20);
            this.rbAnonymous.Name = "rbAnonymous";
            this.rbAnonymous.Size = new System.Drawing.Size(196, 17);
            this.rbAnonymous.TabIndex = 7;
            this.rbAnonymous.TabStop = true;
            this.rbAnonymous.Text = "&Anonymous (no credentials required)";
            this.rbAnonymous.UseVisualStyleBackColor = true;
            this.rbAnonymous.CheckedChanged += new System.EventHandler(OnAuthenticationChanged);
            // 
            // btnUsername
            // 
            this.btnUsername.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUsername.Location = new System.Drawing.Point(321, 87);
            this.btnUsername.Name = "btnUsername";
            this.btnUsername.Size = new System.Drawing.Size(24, 23);
            this.btnUsername.TabIndex = 12;
            this.btnUsername.Text = "...";
            this.btnUsername.UseVisualStyleBackColor = true;
            this.btnUsername.Click += new System.EventHandler(OnUsernameClick);
            // 
            // tbPassword
            // 
            this.tbPassword.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tbPassword.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bindingSource, "Password", true));
            this.tbPassword.Location = new System.Drawing.Point(97, 115);
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.Size = new System.Drawing.Size(218, 20);
            this.tbPassword.TabIndex = 14;
            this.tbPassword.UseSystemPasswordChar = true;
            // 
            // tbUsername
            // 
            this.tbUsername.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tbUsername.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bindingSource, "UserName", true));
            this.tbUsername.Location = new System.Drawing.Point(97, 89);
            this.tbUsername.Name = "tbUsername";
            this.tbUsername.Size = new System.Drawing.Size(218, 20);
            this.tbUsername.TabIndex = 11;
            this.tbUsername.Validating += new System.ComponentModel.CancelEventHandler(OnUsernameValidating);
            // 
            // lPassword
            // 
            this.lPassword.AutoSize = true;
            this.lPassword.Location = new System.Drawing.Point(36, 118);
            this.lPassword.Name = "lPassword";
            this.lPassword.Size = new System.Drawing.Size(53, 13);
            this.lPassword.TabIndex = 13;
            this.lPassword.Text = "&Password";
            // 
            // lUsername
            // 
            this.lUsername.AutoSize = true;
            this.lUsername.Location = new System.Drawing.Point(36, 92);
            this.lUsername.Name = "lUsername";
            this.lUsername.Size = new System.Drawing.Size(55, 13);
            this.lUsername.TabIndex = 10;
            this.lUsername.Text = "&Username";
            // 
            // udPort
            // 
            this.udPort.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.bindingSource, "SmtpHostPort", true));
            this.udPort.Location = new System.Drawing.Point(84, 67);
            this.udPort.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.udPort.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.udPort.Name = "udPort";
            this.udPort.Size = new System.Drawing.Size(73, 20);
            this.udPort.TabIndex = 5;
            this.udPort.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.udPort.Validating += new System.ComponentModel.CancelEventHandler(OnPortValidating);
            // 
            // lInterval
            // 
            this.lInterval.AutoSize = true;
            this.lInterval.Location = new System.Drawing.Point(6, 95);
            this.lInterval.Name = "lInterval";
            this.lInterval.Size = new System.Drawing.Size(70, 13);
            this.lInterval.TabIndex = 5;
            this.lInterval.Text = "Send &Interval";
            // 
            // tbHost
            // 
            this.tbHost.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tbHost.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bindingSource, "SmtpHostName", true));
            this.errorProvider.SetIconAlignment(this.tbHost, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.tbHost.Location = new System.Drawing.Point(84, 43);
            this.tbHost.Name = "tbHost";
            this.tbHost.Size = new System.Drawing.Size(424, 20);
            this.tbHost.TabIndex = 3;
            this.tbHost.Validating += new System.ComponentModel.CancelEventHandler(OnHostValidating);
            // 
            // lPort
            // 
            this.lPort.AutoSize = true;
            this.lPort.Location = new System.Drawing.Point(6, 69);
            this.lPort.Name = "lPort";
            this.lPort.Size = new System.Drawing.Size(26, 13);
            this.lPort.TabIndex = 5;
            this.lPort.Text = "&Port";
            // 
            // lHost
            // 
            this.lHost.AutoSize = true;
            this.lHost.Location = new System.Drawing.Point(6, 46);
            this.lHost.Name = "lHost";
            this.lHost.Size = new System.Drawing.Size(62, 13);
            this.lHost.TabIndex = 3;
            this.lHost.Text = "SMTP &Host";
            // 
            // tbFrom
            // 
            this.tbFrom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tbFrom.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bindingSource, "From", true));
            this.errorProvider.SetIconAlignment(this.tbFrom, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.tbFrom.Location = new System.Drawing.Point(84, 17);
            this.tbFrom.Name = "tbFrom";
            this.tbFrom.Size = new System.Drawing.Size(424, 20);
            this.tbFrom.TabIndex = 1;
            this.tbFrom.Validating += new System.ComponentModel.CancelEventHandler(OnFromValidating);
            // 
            // lFrom
            // 
            this.lFrom.AutoSize = true;
            this.lFrom.Location = new System.Drawing.Point(6, 20);
            this.lFrom.Name = "lFrom";
            this.lFrom.Size = new System.Drawing.Size(71, 13);
            this.lFrom.TabIndex = 1;
            this.lFrom.Text = "&From Address";
            // 
            // btnSendTest
            // 
            this.btnSendTest.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSendTest.Location = new System.Drawing.Point(12, 365);
            this.btnSendTest.Name = "btnSendTest";
            this.btnSendTest.Size = new System.Drawing.Size(101, 23);
            this.btnSendTest.TabIndex = 31;
            this.btnSendTest.Text = "Send Test Email";
            this.btnSendTest.UseVisualStyleBackColor = true;
            this.btnSendTest.Click += new System.EventHandler(OnSendTestClick);
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // pgSource
            // 
            this.pgSource.Controls.Add(this.gbSource);
            this.pgSource.Controls.Add(this.gbRecipients);
            this.pgSource.Location = new System.Drawing.Point(4, 22);
            this.pgSource.Name = "pgSource";
            this.pgSource.Padding = new System.Windows.Forms.Padding(3);
            this.pgSource.Size = new System.Drawing.Size(557, 321);
            this.pgSource.TabIndex = 0;
            this.pgSource.Text = "Parameters";
            this.pgSource.UseVisualStyleBackColor = true;
            // 
            // gbRecipients
            // 
            this.gbRecipients.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbRecipients.Controls.Add(this.dg);
            this.gbRecipients.Controls.Add(this.btnRecipientRemove);
            this.gbRecipients.Controls.Add(this.btnRecipientAdd);
            this.gbRecipients.Location = new System.Drawing.Point(6, 236);
            this.gbRecipients.Name = "gbRecipients";
            this.gbRecipients.Size = new System.Drawing.Size(545, 79);
            this.gbRecipients.TabIndex = 1;
            this.gbRecipients.TabStop = false;
            this.gbRecipients.Text = "Mail &Recipients";
            // 
            // dg
            // 
            this.dg.AllowUserToResizeRows = false;
            this.dg.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dg.AutoGenerateColumns = false;
            this.dg.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dg.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dg.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dg.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dg.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.displayNameDataGridViewTextBoxColumn,
            this.userDataGridViewTextBoxColumn,
            this.hostDataGridViewTextBoxColumn,
            this.addressDataGridViewTextBoxColumn});
            this.dg.DataSource = this.recipientBindingSource;
            this.dg.Location = new System.Drawing.Point(6, 20);
            this.dg.MultiSelect = false;
            this.dg.Name = "dg";
            this.dg.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dg.Size = new System.Drawing.Size(502, 53);
            this.dg.TabIndex = 15;
            this.dg.Validating += new System.ComponentModel.CancelEventHandler(OnRecipientGridValidating);
            // 
            // displayNameDataGridViewTextBoxColumn
            // 
            this.displayNameDataGridViewTextBoxColumn.DataPropertyName = "DisplayName";
            this.displayNameDataGridViewTextBoxColumn.HeaderText = "DisplayName";
            this.displayNameDataGridViewTextBoxColumn.Name = "displayNameDataGridViewTextBoxColumn";
            this.displayNameDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // userDataGridViewTextBoxColumn
            // 
            this.userDataGridViewTextBoxColumn.DataPropertyName = "User";
            this.userDataGridViewTextBoxColumn.HeaderText = "User";
            this.userDataGridViewTextBoxColumn.Name = "userDataGridViewTextBoxColumn";
            this.userDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // hostDataGridViewTextBoxColumn
            // 
            this.hostDataGridViewTextBoxColumn.DataPropertyName = "Host";
            this.hostDataGridViewTextBoxColumn.HeaderText = "Host";
            this.hostDataGridViewTextBoxColumn.Name = "hostDataGridViewTextBoxColumn";
            this.hostDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // addressDataGridViewTextBoxColumn
            // 
            this.addressDataGridViewTextBoxColumn.DataPropertyName = "Address";
            this.addressDataGridViewTextBoxColumn.HeaderText = "Address";
            this.addressDataGridViewTextBoxColumn.Name = "addressDataGridViewTextBoxColumn";
            this.addressDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // recipientBindingSource
            // 
            this.recipientBindingSource.AllowNew = false;
            this.recipientBindingSource.DataMember = "To";
            this.recipientBindingSource.DataSource = this.bindingSource;
            this.recipientBindingSource.ListChanged += new System.ComponentModel.ListChangedEventHandler(this.OnRecipientBindingSourceListChanged);
            // 
            // btnRecipientRemove
            // 
            this.btnRecipientRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRecipientRemove.Location = new System.Drawing.Point(515, 49);
            this.btnRecipientRemove.Name = "btnRecipientRemove";
            this.btnRecipientRemove.Size = new System.Drawing.Size(24, 23);
            this.btnRecipientRemove.TabIndex = 17;
            this.btnRecipientRemove.Text = "-";
            this.btnRecipientRemove.UseVisualStyleBackColor = true;
            this.btnRecipientRemove.Click += new System.EventHandler(OnRecipientRemoveClick);
            // 
            // btnRecipientAdd
            // 
            this.btnRecipientAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRecipientAdd.Location = new System.Drawing.Point(515, 20);
            this.btnRecipientAdd.Name = "btnRecipientAdd";
            this.btnRecipientAdd.Size = new System.Drawing.Size(24, 23);
            this.btnRecipientAdd.TabIndex = 16;
            this.btnRecipientAdd.Text = "+";
            this.btnRecipientAdd.UseVisualStyleBackColor = true;
            this.btnRecipientAdd.Click += new System.EventHandler(OnRecipientAddClick);
            // 
            // cbSubject
            // 
            this.cbSubject.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cbSubject.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bindingSource, "SubjectXslFileName", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.errorProvider.SetIconPadding(this.cbSubject, -16);
            this.cbSubject.Location = new System.Drawing.Point(6, 19);
            this.cbSubject.Name = "cbSubject";
            this.cbSubject.Size = new System.Drawing.Size(533, 21);
            this.cbSubject.TabIndex = 0;
            this.cbSubject.Validating += new System.ComponentModel.CancelEventHandler(OnTemplateSubjectValidating);
            // 
            // cbBody
            // 
            this.cbBody.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cbBody.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bindingSource, "BodyXslFileName", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.errorProvider.SetIconPadding(this.cbBody, -16);
            this.cbBody.Location = new System.Drawing.Point(6, 19);
            this.cbBody.Name = "cbBody";
            this.cbBody.Size = new System.Drawing.Size(533, 21);
            this.cbBody.TabIndex = 1;
            this.cbBody.Validating += new System.ComponentModel.CancelEventHandler(OnTemplateBodyValidating);
            // 
            // tabControl
            // 
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl.Controls.Add(this.pgSource);
            this.tabControl.Controls.Add(this.pgDestination);
            this.tabControl.Location = new System.Drawing.Point(12, 12);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(565, 347);
            this.tabControl.TabIndex = 102;
            // 
            // pgDestination
            // 
            this.pgDestination.Controls.Add(this.lTemplateInfo);
            this.pgDestination.Controls.Add(this.gbBody);
            this.pgDestination.Controls.Add(this.gbSubject);
            this.pgDestination.Location = new System.Drawing.Point(4, 22);
            this.pgDestination.Name = "pgDestination";
            this.pgDestination.Padding = new System.Windows.Forms.Padding(3);
            this.pgDestination.Size = new System.Drawing.Size(557, 321);
            this.pgDestination.TabIndex = 1;
            this.pgDestination.Text = "Templates";
            this.pgDestination.UseVisualStyleBackColor = true;
            // 
            // lTemplateInfo
            // 
            this.lTemplateInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lTemplateInfo.Location = new System.Drawing.Point(3, 109);
            this.lTemplateInfo.Name = "lTemplateInfo";
            this.lTemplateInfo.Size = new System.Drawing.Size(548, 209);
            this.lTemplateInfo.TabIndex = 1;
            this.lTemplateInfo.Text = resources.GetString("lTemplateInfo.Text");
            // 
            // gbBody
            // 
            this.gbBody.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.gbBody.Controls.Add(this.cbBody);
            this.gbBody.Location = new System.Drawing.Point(6, 59);
            this.gbBody.Name = "gbBody";
            this.gbBody.Size = new System.Drawing.Size(545, 47);
            this.gbBody.TabIndex = 0;
            this.gbBody.TabStop = false;
            this.gbBody.Text = "Message &Body Template";
            // 
            // gbSubject
            // 
            this.gbSubject.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.gbSubject.Controls.Add(this.cbSubject);
            this.gbSubject.Location = new System.Drawing.Point(6, 6);
            this.gbSubject.Name = "gbSubject";
            this.gbSubject.Size = new System.Drawing.Size(545, 47);
            this.gbSubject.TabIndex = 0;
            this.gbSubject.TabStop = false;
            this.gbSubject.Text = "&Subject Template";
            // 
            // MailForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(589, 400);
            this.Controls.Add(this.btnSendTest);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MailForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Mail Notification Configuration";
            this.Load += new System.EventHandler(this.OnLoad);
            this.gbSource.ResumeLayout(false);
            this.gbSource.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            this.gbAuth.ResumeLayout(false);
            this.gbAuth.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udPort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.pgSource.ResumeLayout(false);
            this.gbRecipients.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dg)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.recipientBindingSource)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.pgDestination.ResumeLayout(false);
            this.gbBody.ResumeLayout(false);
            this.gbSubject.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Button btnOK;
        private Button btnCancel;
        private BindingSource bindingSource;
        private GroupBox gbSource;
        private Label lFrom;
        private TextBox tbFrom;
        private TextBox tbHost;
        private Label lHost;
        private Label lPort;
        private GroupBox gbAuth;
        private TextBox tbUsername;
        private TextBox tbPassword;
        private Label lPassword;
        private Label lUsername;
        private NumericUpDown udPort;
        private Button btnFrom;
        private Button btnHost;
        private Button btnUsername;
        private RadioButton rbCredentials;
        private RadioButton rbIntegrated;
        private RadioButton rbAnonymous;
        private ErrorProvider errorProvider;
        private TabControl tabControl;
        private TabPage pgSource;
        private TabPage pgDestination;
        private GroupBox gbRecipients;
        private BindingSource recipientBindingSource;
        private Button btnRecipientRemove;
        private Button btnRecipientAdd;
        private DataGridViewTextBoxColumn displayNameDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn userDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn hostDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn addressDataGridViewTextBoxColumn;
        private DataGridView dg;
        private DateTimePicker dtInterval;
        private Label lInterval;
        private Button btnSendTest;
        private GroupBox gbSubject;
        private ComboBox cbSubject;
        private GroupBox gbBody;
        private ComboBox cbBody;
        private Label lTemplateInfo;
        private CheckBox chEnableSSL;
    }
}
