/*
 * Edits a duration as a count from 1 to 500 plus a unit of days, weeks or months, exchanged as
 * text such as "3 W". Enter and Escape set DialogResult for the host to read.
 */
using System;
using System.Windows.Forms;

namespace DradaVio.FwdSvc2.Configurator
{
	public partial class DurationControl : UserControl
	{
		public DialogResult DialogResult;

		public DurationControl()
		{
			InitializeComponent();
		}

		public string Duration
		{
			get
			{
				string[] suffixes = { "", "D", "W", "M" };
				// suffixes is shifted by one so that an unselected unit (index -1) maps to an
				// empty suffix; a count of 3 with week(s) selected at index 1 gives suffixes[2],
				// "3 W".
				return string.Format( "{0} {1}", udNumber.Value, suffixes[cbIntervals.SelectedIndex + 1] );
			}
			set { Parse( value ); }
		}

		void Parse( string s )
		{
			// Input that does not split into exactly two words leaves both controls unchanged. "2
			// w" sets count 2 and index 1, and an unknown unit letter clears the selection. A
			// non-numeric count makes int.Parse throw, and a count outside 1 to 500 makes the
			// NumericUpDown throw.
			string[] parts = s.Split( new string[] { " " }, StringSplitOptions.RemoveEmptyEntries );
			if (parts.Length == 2)
			{
				udNumber.Value = int.Parse( parts[0] );
				switch (char.ToUpper( parts[1][0] ))
				{
					case 'D':
						cbIntervals.SelectedIndex = 0;
						return;
					case 'W':
						cbIntervals.SelectedIndex = 1;
						return;
					case 'M':
						cbIntervals.SelectedIndex = 2;
						return;
				}
				cbIntervals.SelectedIndex = -1;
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
			// The key still goes to the base handler after the result is recorded.
			return base.ProcessDialogKey( keyData );
		}
	}
}
