#pragma warning disable 1591

namespace DradaVio.FwdSvc2.Configurator.Wizard
{
    partial class WizardStep3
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
            this.listEditorControlBase1 = new DradaVio.FwdSvc2.CommonRuntime.Gui.ListEditorControl();
            this.bsMasks = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsMasks)).BeginInit();
            this.SuspendLayout();
            // 
            // listEditorControlBase1
            // 
            this.listEditorControlBase1.Caption = "";
            this.listEditorControlBase1.DataBindings.Add(new System.Windows.Forms.Binding("List", this.bindingSource, "Masks", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.listEditorControlBase1.ListLabel = "Items";
            this.listEditorControlBase1.Location = new System.Drawing.Point(0, 0);
            this.listEditorControlBase1.Margin = new System.Windows.Forms.Padding(0);
            this.listEditorControlBase1.Name = "listEditorControlBase1";
            this.listEditorControlBase1.PropertyGridLabel = "Selected item\'s properties";
            this.listEditorControlBase1.Size = new System.Drawing.Size(496, 250);
            this.listEditorControlBase1.TabIndex = 0;
            // 
            // bsMasks
            // 
            this.bsMasks.DataMember = "Masks";
            this.bsMasks.DataSource = this.bindingSource;
            // 
            // WizardStep3
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.listEditorControlBase1);
            this.Name = "WizardStep3";
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsMasks)).EndInit();
            this.ResumeLayout(false);

        }

        private DradaVio.FwdSvc2.CommonRuntime.Gui.ListEditorControl listEditorControlBase1;
        private System.Windows.Forms.BindingSource bsMasks;

        #endregion
    }
}

#pragma warning restore 1591
