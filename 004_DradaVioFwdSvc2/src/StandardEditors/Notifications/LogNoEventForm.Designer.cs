using DradaVio.FwdSvc2.CommonRuntime;
using DradaVio.FwdSvc2.CommonRuntime.Notification;
using DradaVio.FwdSvc2.CommonRuntime.Util;

namespace DradaVio.FwdSvc2.StandardEditors.Notifications {

partial class LogNoEventForm {
	private System.ComponentModel.IContainer components = null;

	protected override void Dispose(bool disposing) {
		if (disposing && (components != null)) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	#region Windows Form Designer generated code

	private void InitializeComponent() {
		this.components = new System.ComponentModel.Container();
		this.btnCancel = new System.Windows.Forms.Button();
		this.btnOK = new System.Windows.Forms.Button();
		this.gbParameters = new System.Windows.Forms.GroupBox();
		tbSuffix = new System.Windows.Forms.TextBox();
		logConfigBindingSource = new System.Windows.Forms.BindingSource(this.components);
		tbPrefix = new System.Windows.Forms.TextBox();
		lSuffix = new System.Windows.Forms.Label();
		lPrefix = new System.Windows.Forms.Label();
		udKeepDays = new System.Windows.Forms.NumericUpDown();
		cbCleanupLogs = new System.Windows.Forms.CheckBox();
		btnPath = new System.Windows.Forms.Button();
		lKeep2 = new System.Windows.Forms.Label();
		this.lKeep = new System.Windows.Forms.Label();
		this.tbPath = new System.Windows.Forms.TextBox();
		this.lPath = new System.Windows.Forms.Label();
		this.cbEnabled = new System.Windows.Forms.CheckBox();
		this.gbGeneral = new System.Windows.Forms.GroupBox();
		this.gbFormat = new System.Windows.Forms.GroupBox();
		this.btnMessage = new System.Windows.Forms.Button();
		this.tbMessage = new System.Windows.Forms.TextBox();
		this.lMessage = new System.Windows.Forms.Label();
		this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
		this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
		this.gbParameters.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.logConfigBindingSource)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.udKeepDays)).BeginInit();
		this.gbGeneral.SuspendLayout();
		this.gbFormat.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
		this.SuspendLayout();

		this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
		this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.btnCancel.Location = new System.Drawing.Point(502, 239);
		this.btnCancel.Name = "btnCancel";
		this.btnCancel.Size = new System.Drawing.Size(75, 23);
		this.btnCancel.TabIndex = 0;
		this.btnCancel.Text = "Cancel";
		this.btnCancel.UseVisualStyleBackColor = true;
		this.btnCancel.Click += new System.EventHandler(this.OnCancelClick);

		// btnOK
		this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
		this.btnOK.Location = new System.Drawing.Point(421, 239);
		this.btnOK.Name = "btnOK";
		this.btnOK.Size = new System.Drawing.Size(75, 23);
		this.btnOK.TabIndex = 1;
		this.btnOK.Text = "OK";
		this.btnOK.UseVisualStyleBackColor = true;
		this.btnOK.Click += new System.EventHandler(this.OnOKClick);

		// gbParameters
		this.gbParameters.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
		this.gbParameters.Controls.Add(tbSuffix);
		this.gbParameters.Controls.Add(tbPrefix);
		this.gbParameters.Controls.Add(lSuffix);
		this.gbParameters.Controls.Add(lPrefix);
		this.gbParameters.Controls.Add(udKeepDays);
		this.gbParameters.Controls.Add(cbCleanupLogs);
		this.gbParameters.Controls.Add(btnPath);
		this.gbParameters.Controls.Add(lKeep2);
		this.gbParameters.Controls.Add(this.lKeep);
		this.gbParameters.Controls.Add(this.tbPath);
		this.gbParameters.Controls.Add(this.lPath);
		this.gbParameters.Location = new System.Drawing.Point(13, 62);
		this.gbParameters.Name = "gbParameters";
		this.gbParameters.Size = new System.Drawing.Size(564, 97);
		this.gbParameters.TabIndex = 2;
		this.gbParameters.TabStop = false;
		this.gbParameters.Text = "Log Parameters";

		tbSuffix.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
		tbSuffix.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.logConfigBindingSource, "LogFileNameSuffix", true));
		tbSuffix.Location = new System.Drawing.Point(76, 69);
		tbSuffix.Name = "tbSuffix";
		tbSuffix.Size = new System.Drawing.Size(127, 20);
		tbSuffix.TabIndex = 7;
		tbSuffix.Validating += new System.ComponentModel.CancelEventHandler(this.OnNameValidating);
		// logConfigBindingSource
		logConfigBindingSource.DataSource = typeof(LogNoEventConfig);
		// tbPrefix
		tbPrefix.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
		tbPrefix.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.logConfigBindingSource, "LogFileNamePrefix", true));
		tbPrefix.Location = new System.Drawing.Point(76, 46);
		tbPrefix.Name = "tbPrefix";
		tbPrefix.Size = new System.Drawing.Size(127, 20);
		tbPrefix.TabIndex = 7;
		tbPrefix.Validating += new System.ComponentModel.CancelEventHandler(this.OnNameValidating);
		// lSuffix
		lSuffix.AutoSize = true;
		lSuffix.Location = new System.Drawing.Point(6, 72);
		lSuffix.Name = "lSuffix";
		lSuffix.Size = new System.Drawing.Size(64, 13);
		lSuffix.TabIndex = 6;
		lSuffix.Text = "Name &Suffix";
		// lPrefix
		lPrefix.AutoSize = true;
		lPrefix.Location = new System.Drawing.Point(6, 49);
		lPrefix.Name = "lPrefix";
		lPrefix.Size = new System.Drawing.Size(64, 13);
		lPrefix.TabIndex = 6;
		lPrefix.Text = "Name &Prefix";
		// udKeepDays
		udKeepDays.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
		udKeepDays.DataBindings.Add(new System.Windows.Forms.Binding("Value", logConfigBindingSource, "KeepDays", true));
		udKeepDays.Location = new System.Drawing.Point(385, 65);
		udKeepDays.Name = "udKeepDays";
		udKeepDays.Size = new System.Drawing.Size(46, 20);
		udKeepDays.TabIndex = 5;
		// cbCleanupLogs
		cbCleanupLogs.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
		cbCleanupLogs.AutoSize = true;
		cbCleanupLogs.DataBindings.Add(new System.Windows.Forms.Binding("Checked", logConfigBindingSource, "CleanupEnabled", true));
		cbCleanupLogs.Location = new System.Drawing.Point(218, 48);
		cbCleanupLogs.Name = "cbCleanupLogs";
		cbCleanupLogs.Size = new System.Drawing.Size(92, 17);
		cbCleanupLogs.TabIndex = 2;
		cbCleanupLogs.Text = "&Clean old logs";
		cbCleanupLogs.UseVisualStyleBackColor = true;
		cbCleanupLogs.Click += new System.EventHandler(OnCleanupLogsClick);
		// btnPath
		btnPath.Anchor = System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Top;
		btnPath.Location = new System.Drawing.Point(533, 17);
		btnPath.Name = "btnPath";
		btnPath.Size = new System.Drawing.Size(25, 23);
		btnPath.TabIndex = 4;
		btnPath.Text = "&...";
		btnPath.UseVisualStyleBackColor = true;
		btnPath.Click += new System.EventHandler(OnPathButtonClick);
		// lKeep2
		lKeep2.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
		lKeep2.AutoSize = true;
		lKeep2.Location = new System.Drawing.Point(437, 68);
		lKeep2.Name = "lKeep2";
		lKeep2.Size = new System.Drawing.Size(121, 13);
		lKeep2.TabIndex = 3;
		lKeep2.Text = "(0 - do not remove at all)";
		// lKeep
		this.lKeep.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.lKeep.AutoSize = true;
		this.lKeep.Location = new System.Drawing.Point(224, 68);
		this.lKeep.Name = "lKeep";
		this.lKeep.Size = new System.Drawing.Size(154, 13);
		this.lKeep.TabIndex = 3;
		this.lKeep.Text = "Days the log should be kept for";
		// tbPath
		this.tbPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
		this.tbPath.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.logConfigBindingSource, "LogFolder", true));
		this.errorProvider.SetIconAlignment(this.tbPath, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
		this.tbPath.Location = new System.Drawing.Point(76, 19);
		this.tbPath.Name = "tbPath";
		this.tbPath.ReadOnly = true;
		this.tbPath.Size = new System.Drawing.Size(451, 20);
		this.tbPath.TabIndex = 1;
		this.tbPath.Validating += new System.ComponentModel.CancelEventHandler(this.OnPathValidating);
		// lPath
		this.lPath.AutoSize = true;
		this.lPath.Location = new System.Drawing.Point(6, 22);
		this.lPath.Name = "lPath";
		this.lPath.Size = new System.Drawing.Size(36, 13);
		this.lPath.TabIndex = 0;
		this.lPath.Text = "&Folder";
		// cbEnabled
		this.cbEnabled.AutoSize = true;
		this.cbEnabled.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.logConfigBindingSource, "Enabled", true));
		this.cbEnabled.Location = new System.Drawing.Point(9, 19);
		this.cbEnabled.Name = "cbEnabled";
		this.cbEnabled.Size = new System.Drawing.Size(65, 17);
		this.cbEnabled.TabIndex = 2;
		this.cbEnabled.Text = "&Enabled";
		this.cbEnabled.UseVisualStyleBackColor = true;
		// gbGeneral
		this.gbGeneral.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
		this.gbGeneral.Controls.Add(this.cbEnabled);
		this.gbGeneral.Location = new System.Drawing.Point(12, 13);
		this.gbGeneral.Name = "gbGeneral";
		this.gbGeneral.Size = new System.Drawing.Size(564, 43);
		this.gbGeneral.TabIndex = 3;
		this.gbGeneral.TabStop = false;
		this.gbGeneral.Text = "&General";
		// gbFormat
		this.gbFormat.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
		this.gbFormat.Controls.Add(this.btnMessage);
		this.gbFormat.Controls.Add(this.tbMessage);
		this.gbFormat.Controls.Add(this.lMessage);
		this.gbFormat.Location = new System.Drawing.Point(13, 166);
		this.gbFormat.Name = "gbFormat";
		this.gbFormat.Size = new System.Drawing.Size(563, 65);
		this.gbFormat.TabIndex = 4;
		this.gbFormat.TabStop = false;
		this.gbFormat.Text = "Format Strings";
		// btnMessage
		this.btnMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.btnMessage.Location = new System.Drawing.Point(533, 35);
		this.btnMessage.Name = "btnMessage";
		this.btnMessage.Size = new System.Drawing.Size(25, 23);
		this.btnMessage.TabIndex = 4;
		this.btnMessage.Text = "&...";
		this.btnMessage.UseVisualStyleBackColor = true;
		this.btnMessage.Click += new System.EventHandler(this.OnFormatStringButtonClick);
		// tbMessage
		this.tbMessage.AcceptsTab = true;
		this.tbMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
		this.tbMessage.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.logConfigBindingSource, "Message", true));
		this.tbMessage.Location = new System.Drawing.Point(8, 37);
		this.tbMessage.Multiline = true;
		this.tbMessage.Name = "tbMessage";
		this.tbMessage.Size = new System.Drawing.Size(519, 20);
		this.tbMessage.TabIndex = 1;
		this.tbMessage.WordWrap = false;
		this.tbMessage.Validating += new System.ComponentModel.CancelEventHandler(this.OnFormatStringValidating);
		// lMessage
		this.lMessage.AutoSize = true;
		this.lMessage.Location = new System.Drawing.Point(5, 21);
		this.lMessage.Name = "lMessage";
		this.lMessage.Size = new System.Drawing.Size(98, 13);
		this.lMessage.TabIndex = 0;
		this.lMessage.Text = "No Event &Message";
		// errorProvider
		this.errorProvider.ContainerControl = this;
		// LogNoEventForm
		this.AcceptButton = this.btnOK;
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
		this.CancelButton = this.btnCancel;
		this.ClientSize = new System.Drawing.Size(589, 274);
		this.Controls.Add(this.gbFormat);
		this.Controls.Add(this.gbGeneral);
		this.Controls.Add(this.gbParameters);
		this.Controls.Add(this.btnOK);
		this.Controls.Add(this.btnCancel);
		this.DoubleBuffered = true;
		this.HelpButton = true;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "LogNoEventForm";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = "Log No Event Notification Configuration";
		this.Load += new System.EventHandler(this.OnLoad);
		this.gbParameters.ResumeLayout(false);
		this.gbParameters.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this.logConfigBindingSource)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.udKeepDays)).EndInit();
		this.gbGeneral.ResumeLayout(false);
		this.gbGeneral.PerformLayout();
		this.gbFormat.ResumeLayout(false);
		this.gbFormat.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
		this.ResumeLayout(false);
	}

	#endregion

	private System.Windows.Forms.Button btnCancel;
	private System.Windows.Forms.Button btnOK;
	private System.Windows.Forms.GroupBox gbParameters;
	private System.Windows.Forms.TextBox tbPath;
	private System.Windows.Forms.Label lPath;
	private System.Windows.Forms.CheckBox cbEnabled;
	private System.Windows.Forms.Label lKeep;
	private System.Windows.Forms.GroupBox gbGeneral;
	private System.Windows.Forms.Button btnPath;
	private System.Windows.Forms.CheckBox cbCleanupLogs;
	private System.Windows.Forms.NumericUpDown udKeepDays;
	private System.Windows.Forms.Label lKeep2;
	private System.Windows.Forms.GroupBox gbFormat;
	private System.Windows.Forms.TextBox tbMessage;
	private System.Windows.Forms.Label lMessage;
	private System.Windows.Forms.BindingSource logConfigBindingSource;
	private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
	private System.Windows.Forms.TextBox tbSuffix;
	private System.Windows.Forms.Label lSuffix;
	private System.Windows.Forms.Label lPrefix;
	private System.Windows.Forms.TextBox tbPrefix;
	private System.Windows.Forms.ErrorProvider errorProvider;
	private System.Windows.Forms.Button btnMessage;
}
}
