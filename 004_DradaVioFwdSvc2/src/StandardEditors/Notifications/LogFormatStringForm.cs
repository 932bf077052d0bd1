/*
 * Lets the user edit a log format string. The text box is filled from FormatString when the form
 * loads, and double-clicking a keyword in the list appends it in braces. OK copies the text back
 * into FormatString, while Cancel leaves it unchanged.
 */
using System;
using System.Windows.Forms;
using DradaVio.FwdSvc2.CommonRuntime.Util;
using DradaVio.FwdSvc2.CommonRuntime;
using System.ComponentModel;


namespace DradaVio.FwdSvc2.StandardEditors.Notifications
{
    public partial class LogFormatStringForm : Form
    {
        private string _formatString;

        public LogFormatStringForm()
        {
            InitializeComponent();
            // Runs after InitializeComponent because it adds rows to lvList, which must already
            // exist.
            FillListView();
        }

        public string FormatString
        {
            get { return _formatString; }
            set { _formatString = value; }
        }

        private void OnLoad(object sender, EventArgs e)
        {
            // FormatString must be set before the form is shown, since it is copied here only on
            // load.
            tbString.Text = _formatString;
        }

        private void OnListDoubleClick(object sender, EventArgs e)
        {
            ListViewItem lvi = lvList.FocusedItem;
            // Doubled braces in the pattern are literal, so a keyword X is appended as {X}.
            tbString.Text += string.Format("{{{0}}}", lvi.Text);
        }

        private void OnOKClick(object sender, EventArgs e)
        {
            _formatString = tbString.Text;
        }

        private void FillListView()
        {
            TypeConverter cnv = TypeDescriptor.GetConverter(typeof(LogFormatter.Token));
            string sName;
            // The keywords are the standard values of the converter for LogFormatter.Token, each
            // shown with the converter's text and a description looked up from resources.
            foreach (LogFormatter.Token token in cnv.GetStandardValues())
            {
                sName = cnv.ConvertToString(token);
                ListViewItem i = lvList.Items.Add(sName);
                i.SubItems.Add(GetDescription(token));
            }
        }
        private static string GetDescription(LogFormatter.Token value)
		{
			string sDescKey = string.Format("LogFormatStringDescription_{0}", value);
			return SR.GetString(sDescKey);
		}
    }
}
