#pragma warning disable 1591

namespace DradaVio.FwdSvc2.Configurator.Wizard
{
    partial class WizardStep1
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

            bindingSource.CurrentItemChanged -= OnBindingSourceChanged;
			
			base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.tbFolder = new System.Windows.Forms.TextBox();
            this.btnBrowseFolder = new System.Windows.Forms.Button();
            this.cbRecursive = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbLabel = new System.Windows.Forms.TextBox();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // bindingSource
            // 
            this.bindingSource.CurrentItemChanged += new System.EventHandler(this.OnBindingSourceChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(24, 1);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(210, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Specify a folder to be watched for changes";
            // 
            // tbFolder
            // 
            this.tbFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbFolder.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bindingSource, "Path", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.tbFolder.Location = new System.Drawing.Point(20, 17);
            this.tbFolder.Name = "tbFolder";
            this.tbFolder.Size = new System.Drawing.Size(456, 20);
            this.tbFolder.TabIndex = 1;
            this.tbFolder.WordWrap = false;
            this.tbFolder.Validating += new System.ComponentModel.CancelEventHandler(this.tbFolder_Validating);
            // 
            // btnBrowseFolder
            // 
            this.btnBrowseFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowseFolder.Location = new System.Drawing.Point(401, 43);
            this.btnBrowseFolder.Name = "btnBrowseFolder";
            this.btnBrowseFolder.Size = new System.Drawing.Size(75, 23);
            this.btnBrowseFolder.TabIndex = 2;
            this.btnBrowseFolder.Text = "&Browse...";
            this.btnBrowseFolder.UseVisualStyleBackColor = true;
            this.btnBrowseFolder.Click += new System.EventHandler(this.OnClickBrowse);
            // 
            // cbRecursive
            // 
            this.cbRecursive.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbRecursive.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.bindingSource, "Recursive", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.cbRecursive.Location = new System.Drawing.Point(27, 71);
            this.cbRecursive.Name = "cbRecursive";
            this.cbRecursive.Size = new System.Drawing.Size(223, 17);
            this.cbRecursive.TabIndex = 3;
            this.cbRecursive.Text = "Check if subfolders are to be watched too";
            this.cbRecursive.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(24, 102);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(172, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Enter an optional label for this entry";
            // 
            // tbLabel
            // 
            this.tbLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbLabel.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bindingSource, "Label", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.tbLabel.Location = new System.Drawing.Point(20, 118);
            this.tbLabel.Name = "tbLabel";
            this.tbLabel.Size = new System.Drawing.Size(456, 20);
            this.tbLabel.TabIndex = 5;
            this.tbLabel.WordWrap = false;
            // 
            // folderBrowserDialog
            // 
            this.folderBrowserDialog.RootFolder = System.Environment.SpecialFolder.MyComputer;
            this.folderBrowserDialog.ShowNewFolderButton = false;
            // 
            // WizardStep1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.cbRecursive);
            this.Controls.Add(this.btnBrowseFolder);
            this.Controls.Add(this.tbLabel);
            this.Controls.Add(this.tbFolder);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Name = "WizardStep1";
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbFolder;
        private System.Windows.Forms.Button btnBrowseFolder;
        private System.Windows.Forms.CheckBox cbRecursive;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbLabel;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
    }
}

#pragma warning restore 1591
