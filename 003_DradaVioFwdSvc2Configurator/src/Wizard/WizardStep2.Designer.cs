#pragma warning disable 1591

namespace DradaVio.FwdSvc2.Configurator.Wizard
{
    partial class WizardStep2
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cbFileName = new System.Windows.Forms.CheckBox();
            this.bsChanges = new DradaVio.FwdSvc2.Configurator.ItemBindingSource(this.components);
            this.cbFolderName = new System.Windows.Forms.CheckBox();
            this.cbAttributes = new System.Windows.Forms.CheckBox();
            this.cbSize = new System.Windows.Forms.CheckBox();
            this.cbLastWriteTime = new System.Windows.Forms.CheckBox();
            this.cbLastAccessTime = new System.Windows.Forms.CheckBox();
            this.cbCreationTime = new System.Windows.Forms.CheckBox();
            this.cbSecurity = new System.Windows.Forms.CheckBox();
            this.cbLockMonitor = new System.Windows.Forms.CheckBox();
            this.upRecoveryInterval = new System.Windows.Forms.NumericUpDown();
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsChanges)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upRecoveryInterval)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(20, 1);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(290, 13);
            label1.TabIndex = 1;
            label1.Text = "Check every change event notification shall be triggered by:";
            // 
            // cbFileName
            // 
            this.cbFileName.AutoSize = true;
            this.cbFileName.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.bsChanges, "FileName", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.cbFileName.Location = new System.Drawing.Point(28, 18);
            this.cbFileName.Name = "cbFileName";
            this.cbFileName.Size = new System.Drawing.Size(73, 17);
            this.cbFileName.TabIndex = 2;
            this.cbFileName.Text = "File &Name";
            this.cbFileName.UseVisualStyleBackColor = true;
            // 
            // bsChanges
            // 
            this.bsChanges.DataMember = "Changes";
            this.bsChanges.DataSource = this.bindingSource;
            this.bsChanges.CurrentChanged += new System.EventHandler(this.bsChanges_CurrentChanged);
            this.bsChanges.CurrentItemChanged += new System.EventHandler(this.bsChanges_CurrentItemChanged);
            // 
            // cbFolderName
            // 
            this.cbFolderName.AutoSize = true;
            this.cbFolderName.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.bsChanges, "DirectoryName", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.cbFolderName.Location = new System.Drawing.Point(28, 41);
            this.cbFolderName.Name = "cbFolderName";
            this.cbFolderName.Size = new System.Drawing.Size(86, 17);
            this.cbFolderName.TabIndex = 3;
            this.cbFolderName.Text = "F&older Name";
            this.cbFolderName.UseVisualStyleBackColor = true;
            // 
            // cbAttributes
            // 
            this.cbAttributes.AutoSize = true;
            this.cbAttributes.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.bsChanges, "Attributes", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.cbAttributes.Location = new System.Drawing.Point(28, 64);
            this.cbAttributes.Name = "cbAttributes";
            this.cbAttributes.Size = new System.Drawing.Size(70, 17);
            this.cbAttributes.TabIndex = 4;
            this.cbAttributes.Text = "&Attributes";
            this.cbAttributes.UseVisualStyleBackColor = true;
            // 
            // cbSize
            // 
            this.cbSize.AutoSize = true;
            this.cbSize.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.bsChanges, "Size", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.cbSize.Location = new System.Drawing.Point(28, 87);
            this.cbSize.Name = "cbSize";
            this.cbSize.Size = new System.Drawing.Size(46, 17);
            this.cbSize.TabIndex = 5;
            this.cbSize.Text = "&Size";
            this.cbSize.UseVisualStyleBackColor = true;
            // 
            // cbLastWriteTime
            // 
            this.cbLastWriteTime.AutoSize = true;
            this.cbLastWriteTime.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.bsChanges, "LastWrite", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.cbLastWriteTime.Location = new System.Drawing.Point(163, 18);
            this.cbLastWriteTime.Name = "cbLastWriteTime";
            this.cbLastWriteTime.Size = new System.Drawing.Size(100, 17);
            this.cbLastWriteTime.TabIndex = 6;
            this.cbLastWriteTime.Text = "Last &Write Time";
            this.cbLastWriteTime.UseVisualStyleBackColor = true;
            // 
            // cbLastAccessTime
            // 
            this.cbLastAccessTime.AutoSize = true;
            this.cbLastAccessTime.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.bsChanges, "LastAccess", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.cbLastAccessTime.Location = new System.Drawing.Point(163, 41);
            this.cbLastAccessTime.Name = "cbLastAccessTime";
            this.cbLastAccessTime.Size = new System.Drawing.Size(110, 17);
            this.cbLastAccessTime.TabIndex = 7;
            this.cbLastAccessTime.Text = "Last A&ccess Time";
            this.cbLastAccessTime.UseVisualStyleBackColor = true;
            // 
            // cbCreationTime
            // 
            this.cbCreationTime.AutoSize = true;
            this.cbCreationTime.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.bsChanges, "CreationTime", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.cbCreationTime.Location = new System.Drawing.Point(163, 64);
            this.cbCreationTime.Name = "cbCreationTime";
            this.cbCreationTime.Size = new System.Drawing.Size(91, 17);
            this.cbCreationTime.TabIndex = 8;
            this.cbCreationTime.Text = "Creation &Time";
            this.cbCreationTime.UseVisualStyleBackColor = true;
            // 
            // cbSecurity
            // 
            this.cbSecurity.AutoSize = true;
            this.cbSecurity.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.bsChanges, "Security", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.cbSecurity.Location = new System.Drawing.Point(163, 87);
            this.cbSecurity.Name = "cbSecurity";
            this.cbSecurity.Size = new System.Drawing.Size(64, 17);
            this.cbSecurity.TabIndex = 9;
            this.cbSecurity.Text = "Securit&y";
            this.cbSecurity.UseVisualStyleBackColor = true;
            // 
            // cbLockMonitor
            // 
            this.cbLockMonitor.AutoSize = true;
            this.cbLockMonitor.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.bindingSource, "LockMonitor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.cbLockMonitor.Location = new System.Drawing.Point(23, 133);
            this.cbLockMonitor.Name = "cbLockMonitor";
            this.cbLockMonitor.Size = new System.Drawing.Size(341, 17);
            this.cbLockMonitor.TabIndex = 10;
            this.cbLockMonitor.Text = "Check here if locked/unlocked files need to be treated distinctively";
            this.cbLockMonitor.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(23, 173);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(263, 13);
            label2.TabIndex = 11;
            label2.Text = "Upon monitoring error before trying to recover, wait for ";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(371, 173);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(63, 13);
            label3.TabIndex = 13;
            label3.Text = "milliseconds";
            // 
            // upRecoveryInterval
            // 
            this.upRecoveryInterval.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.bindingSource, "RecoveryInterval", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.upRecoveryInterval.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.upRecoveryInterval.Location = new System.Drawing.Point(292, 171);
            this.upRecoveryInterval.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.upRecoveryInterval.Name = "upRecoveryInterval";
            this.upRecoveryInterval.Size = new System.Drawing.Size(72, 20);
            this.upRecoveryInterval.TabIndex = 12;
            this.upRecoveryInterval.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // WizardStep2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(label3);
            this.Controls.Add(this.upRecoveryInterval);
            this.Controls.Add(label2);
            this.Controls.Add(this.cbLockMonitor);
            this.Controls.Add(this.cbSecurity);
            this.Controls.Add(this.cbSize);
            this.Controls.Add(this.cbCreationTime);
            this.Controls.Add(this.cbAttributes);
            this.Controls.Add(this.cbLastAccessTime);
            this.Controls.Add(this.cbFolderName);
            this.Controls.Add(this.cbLastWriteTime);
            this.Controls.Add(this.cbFileName);
            this.Controls.Add(label1);
            this.Name = "WizardStep2";
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsChanges)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upRecoveryInterval)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.CheckBox cbFileName;
        private System.Windows.Forms.CheckBox cbFolderName;
        private System.Windows.Forms.CheckBox cbAttributes;
        private System.Windows.Forms.CheckBox cbSize;
        private System.Windows.Forms.CheckBox cbLastWriteTime;
        private System.Windows.Forms.CheckBox cbLastAccessTime;
        private System.Windows.Forms.CheckBox cbCreationTime;
        private System.Windows.Forms.CheckBox cbSecurity;
        private System.Windows.Forms.BindingSource bsChanges;
        private System.Windows.Forms.CheckBox cbLockMonitor;
        private System.Windows.Forms.NumericUpDown upRecoveryInterval;

        #endregion
    }
}

#pragma warning restore 1591
