/*
 * Edits a time of day as hours, minutes and seconds in three spin boxes, with hours up to 24 and
 * the others up to 59.
 */
using System;
using System.Windows.Forms;

namespace DradaVio.FwdSvc2.Configurator
{
	public partial class TimeSpanEditControl : UserControl
	{
		public DialogResult DialogResult;

		public TimeSpanEditControl()
		{
			InitializeComponent();
		}

		public TimeSpan Value
		{
			get { return new TimeSpan( (int)udHour.Value, (int)udMinute.Value, (int)udSecond.Value ); }
			// Only the Hours, Minutes and Seconds components are shown, so days and milliseconds
			// are dropped: 1 day 2 hours displays as 2:00:00.
			set
			{
				udHour.Value = value.Hours;
				udMinute.Value = value.Minutes;
				udSecond.Value = value.Seconds;
			}
		}

		protected override bool ProcessDialogKey( Keys keyData )
		{
			switch (keyData)
			{
				case Keys.Return:
					DialogResult = DialogResult.OK;
					break;
				case Keys.Escape:
					DialogResult = DialogResult.Cancel;
					break;
			}
			return base.ProcessDialogKey( keyData );
		}
	}
}
