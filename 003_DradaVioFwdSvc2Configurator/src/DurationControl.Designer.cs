namespace DradaVio.FwdSvc2.Configurator
{
	partial class DurationControl
	{
		private System.Windows.Forms.NumericUpDown udNumber;
		private System.Windows.Forms.ComboBox cbIntervals;

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.cbIntervals = new System.Windows.Forms.ComboBox();
			this.udNumber = new System.Windows.Forms.NumericUpDown();
			((System.ComponentModel.ISupportInitialize)(this.udNumber)).BeginInit();
			this.SuspendLayout();
			// 
			// cbIntervals
			// 
			this.cbIntervals.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.cbIntervals.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbIntervals.Items.AddRange(new object[] {
            "day(s)",
            "week(s)",
            "month(s)"});
			this.cbIntervals.Location = new System.Drawing.Point(46, 0);
			this.cbIntervals.Margin = new System.Windows.Forms.Padding(0);
			this.cbIntervals.MaxDropDownItems = 3;
			this.cbIntervals.Name = "cbIntervals";
			this.cbIntervals.Size = new System.Drawing.Size(104, 21);
			this.cbIntervals.TabIndex = 3;
			// 
			// udNumber
			// 
			this.udNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
			this.udNumber.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.udNumber.Location = new System.Drawing.Point(0, 0);
			this.udNumber.Margin = new System.Windows.Forms.Padding(0);
			this.udNumber.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
			this.udNumber.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.udNumber.Name = "udNumber";
			this.udNumber.Size = new System.Drawing.Size(46, 20);
			this.udNumber.TabIndex = 0;
			this.udNumber.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// DurationControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.CausesValidation = false;
			this.Controls.Add(this.cbIntervals);
			this.Controls.Add(this.udNumber);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.MinimumSize = new System.Drawing.Size(150, 21);
			this.Name = "DurationControl";
			this.Size = new System.Drawing.Size(150, 21);
			((System.ComponentModel.ISupportInitialize)(this.udNumber)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
