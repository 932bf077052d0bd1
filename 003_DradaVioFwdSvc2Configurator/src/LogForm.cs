/*
 * Fetches log entries through Manager's progress call, passing _after as the lower bound, and
 * prepends them to a details list view. This happens on show and on each Refresh.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using DradaVio.FwdSvc2.CommonRuntime.Log;

namespace DradaVio.FwdSvc2.Configurator
{
	/// <summary>
	/// The service's log entries; Refresh adds the entries newer than the last one shown.
	/// </summary>
	internal sealed class LogForm : Form
	{
		DateTime _after = DateTime.MinValue;

		ListView lvEntries;
		Button btnRefresh;
		Button btnClose;

		public LogForm()
		{
			InitializeComponent();
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			GetEntries();
		}

		void GetEntries()
		{
			Manager.LogEntriesParams p = new Manager.LogEntriesParams(_after);
			// Cancel, failure or a null entry list changes nothing, and _after keeps its value.
			if (Manager.Instance.CallControllerWithProgress(SR.GetString("Progress_Log"), Manager.Instance.GetLogEntriesWorker, p) == DialogResult.OK && p.Entries != null)
			{
				lvEntries.BeginUpdate();
				foreach (LogEntry entry in p.Entries)
				{
					ListViewItem item = new ListViewItem(entry.EntryType.ToString());
					item.SubItems.Add(entry.TimeStamp.ToString());
					item.SubItems.Add(entry.Msg);
					// Each entry goes in at index 0, so the last one received ends up on top.
					lvEntries.Items.Insert(0, item);
					// Keeping the largest timestamp rather than the last one keeps _after right
					// whatever order the entries come in.
					if (entry.TimeStamp > _after)
					{
						_after = entry.TimeStamp;
					}
				}
				lvEntries.EndUpdate();
			}
		}

		void OnRefreshClick(object sender, EventArgs e)
		{
			GetEntries();
		}

		void InitializeComponent()
		{
			lvEntries = new ListView();
			btnRefresh = new Button();
			btnClose = new Button();
			SuspendLayout();
			// lvEntries
			lvEntries.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			lvEntries.Location = new Point(12, 12);
			lvEntries.Size = new Size(660, 370);
			lvEntries.View = View.Details;
			lvEntries.FullRowSelect = true;
			lvEntries.Columns.Add("Type", 90);
			lvEntries.Columns.Add("Time", 140);
			lvEntries.Columns.Add("Message", 420);
			lvEntries.Name = "lvEntries";
			// btnRefresh
			btnRefresh.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnRefresh.Location = new Point(516, 390);
			btnRefresh.Size = new Size(75, 23);
			btnRefresh.Text = "&Refresh";
			btnRefresh.Name = "btnRefresh";
			btnRefresh.Click += OnRefreshClick;
			// btnClose
			btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnClose.Location = new Point(597, 390);
			btnClose.Size = new Size(75, 23);
			btnClose.Text = "Close";
			btnClose.DialogResult = DialogResult.Cancel;
			btnClose.Name = "btnClose";
			// LogForm
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = btnClose;
			ClientSize = new Size(684, 425);
			Controls.Add(lvEntries);
			Controls.Add(btnRefresh);
			Controls.Add(btnClose);
			MinimizeBox = false;
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Service log";
			Name = "LogForm";
			ResumeLayout(false);
		}
	}
}
