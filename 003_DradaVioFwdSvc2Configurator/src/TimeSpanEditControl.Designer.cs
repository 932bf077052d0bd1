namespace DradaVio.FwdSvc2.Configurator
{
	partial class TimeSpanEditControl
	{
		private System.Windows.Forms.NumericUpDown udHour;
		private System.Windows.Forms.NumericUpDown udMinute;
		private System.Windows.Forms.NumericUpDown udSecond;

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.udHour = new System.Windows.Forms.NumericUpDown();
			this.udMinute = new System.Windows.Forms.NumericUpDown();
			this.udSecond = new System.Windows.Forms.NumericUpDown();
			System.Windows.Forms.Label l1 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label l2 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.udHour)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.udMinute)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.udSecond)).BeginInit();
			this.SuspendLayout();
			// 
			// l1
			// 
			l1.Location = new System.Drawing.Point(35, 0);
			l1.Margin = new System.Windows.Forms.Padding(0);
			l1.Name = "l1";
			l1.Size = new System.Drawing.Size(10, 20);
			l1.TabIndex = 3;
			l1.Text = ":";
			l1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// l2
			// 
			l2.Location = new System.Drawing.Point(81, 0);
			l2.Margin = new System.Windows.Forms.Padding(0);
			l2.Name = "l2";
			l2.Size = new System.Drawing.Size(10, 20);
			l2.TabIndex = 4;
			l2.Text = ":";
			l2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// udHour
			// 
			this.udHour.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.udHour.Location = new System.Drawing.Point(0, 0);
			this.udHour.Margin = new System.Windows.Forms.Padding(0);
			this.udHour.Maximum = new decimal(new int[] {
            24,
            0,
            0,
            0});
			this.udHour.Name = "udHour";
			this.udHour.Size = new System.Drawing.Size(34, 20);
			this.udHour.TabIndex = 0;
			// 
			// udMinute
			// 
			this.udMinute.Location = new System.Drawing.Point(45, 0);
			this.udMinute.Margin = new System.Windows.Forms.Padding(0);
			this.udMinute.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
			this.udMinute.Name = "udMinute";
			this.udMinute.Size = new System.Drawing.Size(34, 20);
			this.udMinute.TabIndex = 1;
			// 
			// udSecond
			// 
			this.udSecond.Location = new System.Drawing.Point(91, 0);
			this.udSecond.Margin = new System.Windows.Forms.Padding(0);
			this.udSecond.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
			this.udSecond.Name = "udSecond";
			this.udSecond.Size = new System.Drawing.Size(34, 20);
			this.udSecond.TabIndex = 2;
			// 
			// TimeSpanEditControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.CausesValidation = false;
			this.Controls.Add(l2);
			this.Controls.Add(l1);
			this.Controls.Add(this.udSecond);
			this.Controls.Add(this.udMinute);
			this.Controls.Add(this.udHour);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.MinimumSize = new System.Drawing.Size(150, 20);
			this.Name = "TimeSpanEditControl";
			this.Size = new System.Drawing.Size(150, 20);
			((System.ComponentModel.ISupportInitialize)(this.udHour)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.udMinute)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.udSecond)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
