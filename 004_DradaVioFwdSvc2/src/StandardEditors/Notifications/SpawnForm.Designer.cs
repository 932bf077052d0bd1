namespace DradaVio.FwdSvc2.StandardEditors.Notifications {

partial class SpawnForm {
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
		this.spawnConfigBindingSource = new System.Windows.Forms.BindingSource(this.components);
		this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
		this.btnCancel = new System.Windows.Forms.Button();
		this.btnOK = new System.Windows.Forms.Button();
		this.gbGeneral = new System.Windows.Forms.GroupBox();
		this.cbEnabled = new System.Windows.Forms.CheckBox();
		this.cbAllowManyInstances = new System.Windows.Forms.CheckBox();
		this.gbParameters = new System.Windows.Forms.GroupBox();
		this.lModule = new System.Windows.Forms.Label();
		this.tbModule = new System.Windows.Forms.TextBox();
		this.btnModule = new System.Windows.Forms.Button();
		this.lTraceFolder = new System.Windows.Forms.Label();
		this.tbTraceFolder = new System.Windows.Forms.TextBox();
		this.btnTraceFolder = new System.Windows.Forms.Button();
		this.lInterval = new System.Windows.Forms.Label();
		this.dtInterval = new System.Windows.Forms.DateTimePicker();
		this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
		this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
		this.gbGeneral.SuspendLayout();
		this.gbParameters.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.spawnConfigBindingSource)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
		this.SuspendLayout();
		// btnCancel
		this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.btnCancel.Location = new System.Drawing.Point(502, 239);
		this.btnCancel.Name = "btnCancel";
		this.btnCancel.Size = new System.Drawing.Size(75, 23);
		this.btnCancel.TabIndex = 1;
		this.btnCancel.Text = "Cancel";
		this.btnCancel.UseVisualStyleBackColor = true;
		// btnOK
		this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		this.btnOK.Location = new System.Drawing.Point(421, 239);
		this.btnOK.Name = "btnOK";
		this.btnOK.Size = new System.Drawing.Size(75, 23);
		this.btnOK.TabIndex = 0;
		this.btnOK.Text = "OK";
		this.btnOK.UseVisualStyleBackColor = true;
		this.btnOK.Click += new System.EventHandler(this.OnOKClick);
		// gbGeneral
		this.gbGeneral.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
		this.gbGeneral.Controls.Add(this.cbEnabled);
		this.gbGeneral.Controls.Add(this.cbAllowManyInstances);
		this.gbGeneral.Location = new System.Drawing.Point(12, 13);
		this.gbGeneral.Name = "gbGeneral";
		this.gbGeneral.Size = new System.Drawing.Size(564, 43);
		this.gbGeneral.TabIndex = 2;
		this.gbGeneral.TabStop = false;
		this.gbGeneral.Text = "&General";
		// cbEnabled
		this.cbEnabled.AutoSize = true;
		this.cbEnabled.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.spawnConfigBindingSource, "Enabled", true));
		this.cbEnabled.Location = new System.Drawing.Point(9, 19);
		this.cbEnabled.Name = "cbEnabled";
		this.cbEnabled.TabIndex = 0;
		this.cbEnabled.Text = "&Enabled";
		this.cbEnabled.UseVisualStyleBackColor = true;
		// cbAllowManyInstances
		this.cbAllowManyInstances.AutoSize = true;
		this.cbAllowManyInstances.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.spawnConfigBindingSource, "AllowManyInstances", true));
		this.cbAllowManyInstances.Location = new System.Drawing.Point(120, 19);
		this.cbAllowManyInstances.Name = "cbAllowManyInstances";
		this.cbAllowManyInstances.TabIndex = 1;
		this.cbAllowManyInstances.Text = "&Allow many instances at a time";
		this.cbAllowManyInstances.UseVisualStyleBackColor = true;
		// gbParameters
		this.gbParameters.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
		this.gbParameters.Controls.Add(this.lModule);
		this.gbParameters.Controls.Add(this.tbModule);
		this.gbParameters.Controls.Add(this.btnModule);
		this.gbParameters.Controls.Add(this.lTraceFolder);
		this.gbParameters.Controls.Add(this.tbTraceFolder);
		this.gbParameters.Controls.Add(this.btnTraceFolder);
		this.gbParameters.Controls.Add(this.lInterval);
		this.gbParameters.Controls.Add(this.dtInterval);
		this.gbParameters.Location = new System.Drawing.Point(12, 62);
		this.gbParameters.Name = "gbParameters";
		this.gbParameters.Size = new System.Drawing.Size(564, 100);
		this.gbParameters.TabIndex = 3;
		this.gbParameters.TabStop = false;
		this.gbParameters.Text = "Spawn Parameters";
		// lModule
		this.lModule.AutoSize = true;
		this.lModule.Location = new System.Drawing.Point(6, 22);
		this.lModule.Name = "lModule";
		this.lModule.TabIndex = 0;
		this.lModule.Text = "&Program";
		// tbModule
		this.tbModule.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
		this.tbModule.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.spawnConfigBindingSource, "Module", true));
		this.errorProvider.SetIconAlignment(this.tbModule, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
		this.tbModule.Location = new System.Drawing.Point(90, 19);
		this.tbModule.Name = "tbModule";
		this.tbModule.Size = new System.Drawing.Size(437, 20);
		this.tbModule.TabIndex = 1;
		this.tbModule.Validating += new System.ComponentModel.CancelEventHandler(this.OnModuleValidating);
		// btnModule
		this.btnModule.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.btnModule.Location = new System.Drawing.Point(533, 17);
		this.btnModule.Name = "btnModule";
		this.btnModule.Size = new System.Drawing.Size(25, 23);
		this.btnModule.TabIndex = 2;
		this.btnModule.Text = "...";
		this.btnModule.UseVisualStyleBackColor = true;
		this.btnModule.Click += new System.EventHandler(this.OnModuleButtonClick);
		// lTraceFolder
		this.lTraceFolder.AutoSize = true;
		this.lTraceFolder.Location = new System.Drawing.Point(6, 48);
		this.lTraceFolder.Name = "lTraceFolder";
		this.lTraceFolder.TabIndex = 3;
		this.lTraceFolder.Text = "&Trace Folder";
		// tbTraceFolder
		this.tbTraceFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
		this.tbTraceFolder.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.spawnConfigBindingSource, "TraceFolder", true));
		this.errorProvider.SetIconAlignment(this.tbTraceFolder, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
		this.tbTraceFolder.Location = new System.Drawing.Point(90, 45);
		this.tbTraceFolder.Name = "tbTraceFolder";
		this.tbTraceFolder.Size = new System.Drawing.Size(437, 20);
		this.tbTraceFolder.TabIndex = 4;
		this.tbTraceFolder.Validating += new System.ComponentModel.CancelEventHandler(this.OnTraceFolderValidating);
		// btnTraceFolder
		this.btnTraceFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.btnTraceFolder.Location = new System.Drawing.Point(533, 43);
		this.btnTraceFolder.Name = "btnTraceFolder";
		this.btnTraceFolder.Size = new System.Drawing.Size(25, 23);
		this.btnTraceFolder.TabIndex = 5;
		this.btnTraceFolder.Text = "...";
		this.btnTraceFolder.UseVisualStyleBackColor = true;
		this.btnTraceFolder.Click += new System.EventHandler(this.OnTraceFolderButtonClick);
		// lInterval
		this.lInterval.AutoSize = true;
		this.lInterval.Location = new System.Drawing.Point(6, 74);
		this.lInterval.Name = "lInterval";
		this.lInterval.TabIndex = 6;
		this.lInterval.Text = "&Interval";
		// dtInterval
		this.dtInterval.CustomFormat = "H:mm:ss";
		this.dtInterval.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.spawnConfigBindingSource, "SpawnInterval", true));
		this.dtInterval.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
		this.dtInterval.Location = new System.Drawing.Point(90, 71);
		this.dtInterval.Name = "dtInterval";
		this.dtInterval.ShowUpDown = true;
		this.dtInterval.Size = new System.Drawing.Size(74, 20);
		this.dtInterval.TabIndex = 7;
		// spawnConfigBindingSource
		this.spawnConfigBindingSource.DataSource = typeof(SpawnConfig);
		// errorProvider
		this.errorProvider.ContainerControl = this;
		// SpawnForm
		this.AcceptButton = this.btnOK;
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
		this.CancelButton = this.btnCancel;
		this.ClientSize = new System.Drawing.Size(589, 274);
		this.Controls.Add(this.gbParameters);
		this.Controls.Add(this.gbGeneral);
		this.Controls.Add(this.btnOK);
		this.Controls.Add(this.btnCancel);
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "SpawnForm";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = "Spawn Notification Configuration";
		this.Load += new System.EventHandler(this.OnLoad);
		this.gbGeneral.ResumeLayout(false);
		this.gbGeneral.PerformLayout();
		this.gbParameters.ResumeLayout(false);
		this.gbParameters.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this.spawnConfigBindingSource)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
		this.ResumeLayout(false);
	}

	#endregion

	private System.Windows.Forms.BindingSource spawnConfigBindingSource;
	private System.Windows.Forms.ErrorProvider errorProvider;
	private System.Windows.Forms.Button btnCancel;
	private System.Windows.Forms.Button btnOK;
	private System.Windows.Forms.GroupBox gbGeneral;
	private System.Windows.Forms.CheckBox cbEnabled;
	private System.Windows.Forms.CheckBox cbAllowManyInstances;
	private System.Windows.Forms.GroupBox gbParameters;
	private System.Windows.Forms.Label lModule;
	private System.Windows.Forms.TextBox tbModule;
	private System.Windows.Forms.Button btnModule;
	private System.Windows.Forms.Label lTraceFolder;
	private System.Windows.Forms.TextBox tbTraceFolder;
	private System.Windows.Forms.Button btnTraceFolder;
	private System.Windows.Forms.Label lInterval;
	private System.Windows.Forms.DateTimePicker dtInterval;
	private System.Windows.Forms.OpenFileDialog openFileDialog;
	private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
}
}
