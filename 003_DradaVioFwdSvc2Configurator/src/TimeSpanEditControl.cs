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
			// The whole hours are shown up to the hour maximum, so 24:00:00 (one day) shows again
			// as entered; beyond it days are dropped (1 day 2 hours displays as 2:00:00), and
			// milliseconds always are.
			set
			{
				udHour.Value = (int)value.TotalHours <= udHour.Maximum ? (int)value.TotalHours : value.Hours;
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
