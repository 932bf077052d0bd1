/*
 * Binds a list box of watched items to a property grid and a toolbar whose handlers pass work to
 * the Manager singleton. The list box is rebound to _collection after each load. New and existing
 * items are edited in WizardForm. UpdateCommands derives the editing buttons from whether a
 * collection is loaded and a valid row is selected. UpdateStatus sets Start, Stop and the status
 * text from the service's watching state on show, after Start or Stop, and on every timer tick.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DradaVio.FwdSvc2.CommonRuntime;
using DradaVio.FwdSvc2.CommonRuntime.Registration;
using DradaVio.FwdSvc2.Configurator.Config;
using DradaVio.FwdSvc2.Configurator.Wizard;

namespace DradaVio.FwdSvc2.Configurator
{
	/// <summary>
	/// The configurator's main window: the service's watched items, a property grid for the
	/// selected one, and the commands that Manager carries out against the service (load, save,
	/// start and stop the watchers, log entries, service information). The watching state is
	/// polled by tmControlStatus.
	/// </summary>
	public class MainForm : Form
	{
		#region Fields

		/// <summary>
		/// The configuration loaded from the service; Manager's workers read and write it.
		/// </summary>
		internal WatchedItemCollection _collection;

		/// <summary>
		/// Polls the watching state; Manager pauses it while a progress dialog runs.
		/// </summary>
		internal Timer tmControlStatus;

		IContainer components;
		ToolStrip toolStrip;
		ToolStripButton btnReload;
		ToolStripButton btnSave;
		ToolStripButton btnNew;
		ToolStripButton btnEdit;
		ToolStripButton btnRemove;
		ToolStripButton btnStart;
		ToolStripButton btnStop;
		ToolStripButton btnLog;
		ToolStripButton btnAbout;
		SplitContainer splitContainer;
		ListBox lbItems;
		PropertyGrid pg;
		Label lError;
		StatusStrip statusStrip;
		ToolStripStatusLabel lStatus;

		#endregion

		public MainForm()
		{
			InitializeComponent();
			// This is set after InitializeComponent, so Manager only sees this form once its
			// controls and timer exist.
			Manager.Instance.MainForm = this;
		}

		#region Commands

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			LoadConfiguration();
			UpdateStatus();
		}

		void LoadConfiguration()
		{
			// The result is not checked. The list box is rebound even after a failed load, and
			// UpdateCommands then disables Save and New while _collection is null.
			Manager.Instance.CallControllerWithProgress(SR.GetString("Progress_Load"), Manager.Instance.GetConfigFromControllerWorker);
			lbItems.DataSource = _collection;
			try
			{
				// Reading IsEventLogEnabled may throw; any exception leaves Log disabled instead
				// of ending the load.
				btnLog.Enabled = Manager.Instance.IsEventLogEnabled;
			}
			catch (Exception)
			{
				btnLog.Enabled = false;
			}
			UpdateCommands();
		}

		void OnReloadClick(object sender, EventArgs e)
		{
			LoadConfiguration();
		}

		void OnSaveClick(object sender, EventArgs e)
		{
			// A non-empty collection-level IDataErrorInfo error is shown as a warning, and nothing
			// is saved.
			string error = ((IDataErrorInfo)_collection).Error;
			if (!string.IsNullOrEmpty(error))
			{
				MessageBox.Show(this, error, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			Manager.Instance.CallControllerWithProgress(SR.GetString("Progress_Save"), Manager.Instance.SaveConfigWorker);
		}

		void OnNewClick(object sender, EventArgs e)
		{
			// The wizard works on a fresh item, which is added only on OK and then selected as the
			// last row so the grid shows it.
			WatchedItem item = new WatchedItem();
			using (WizardForm wizard = new WizardForm(WizardMode.New, item))
			{
				if (wizard.ShowDialog(this) == DialogResult.OK)
				{
					_collection.Add(item);
					lbItems.SelectedIndex = _collection.Count - 1;
				}
			}
		}

		void OnEditClick(object sender, EventArgs e)
		{
			int index = lbItems.SelectedIndex;
			// The wizard edits a clone, so Cancel leaves the stored item as it was. On OK the
			// clone replaces it at the same index.
			WatchedItem item = _collection[index].Clone();
			using (WizardForm wizard = new WizardForm(WizardMode.Edit, item))
			{
				if (wizard.ShowDialog(this) == DialogResult.OK)
				{
					_collection[index] = item;
					RefreshList();
					lbItems.SelectedIndex = index;
					// Called directly because setting SelectedIndex to its current value does not
					// raise SelectedIndexChanged, which would leave the grid on the replaced
					// object.
					OnSelectedItemChanged(this, EventArgs.Empty);
				}
			}
		}

		void OnRemoveClick(object sender, EventArgs e)
		{
			// Remove is enabled only for a valid selection. UpdateCommands runs again because the
			// selection may now be gone.
			_collection.RemoveAt(lbItems.SelectedIndex);
			UpdateCommands();
		}

		void OnStartClick(object sender, EventArgs e)
		{
			// The status is updated at once instead of at the next timer tick.
			Manager.Instance.CallControllerWithProgress(SR.GetString("Progress_Start"), Manager.Instance.StartWorker);
			UpdateStatus();
		}

		void OnStopClick(object sender, EventArgs e)
		{
			Manager.Instance.CallControllerWithProgress(SR.GetString("Progress_Stop"), Manager.Instance.StopWorker);
			UpdateStatus();
		}

		void OnLogClick(object sender, EventArgs e)
		{
			using (LogForm form = new LogForm())
			{
				form.ShowDialog(this);
			}
		}

		/// <summary>
		/// The service's machine and account, and its registration (none without a key file).
		/// </summary>
		void OnAboutClick(object sender, EventArgs e)
		{
			string text;
			try
			{
				// Any exception from Manager here is shown in the same message box in place of the
				// information.
				ServiceMetadata metadata = Manager.Instance.GetServiceMetadata();
				Info info = Manager.Instance.RegistrationInfo;
				text = string.Format(SR.GetString("About_Text"),
					metadata.ServiceMachineName,
					metadata.ServiceAccount,
					SR.GetString(info == null ? "About_NotRegistered" : "About_Registered"));
			}
			catch (Exception ex)
			{
				text = "Error: " + ex.Message;
			}
			MessageBox.Show(this, text, SR.GetString("About_Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		#endregion

		#region State

		void OnControlStatusTick(object sender, EventArgs e)
		{
			UpdateStatus();
		}

		void UpdateStatus()
		{
			try
			{
				// Any exception, e.g. when the service cannot be reached, shows the no-service
				// text with its message and disables both Start and Stop.
				bool watching = Manager.Instance.IsServiceWatching;
				lStatus.Text = SR.GetString(watching ? "Status_Watching" : "Status_NotWatching");
				btnStart.Enabled = !watching;
				btnStop.Enabled = watching;
			}
			catch (Exception ex)
			{
				lStatus.Text = SR.GetString("Status_NoService") + " " + ex.Message;
				btnStart.Enabled = false;
				btnStop.Enabled = false;
			}
		}

		void UpdateCommands()
		{
			bool loaded = _collection != null;
			// A row counts as selected only if its index lies in 0..Count-1. With 3 items and
			// SelectedIndex 3, nothing is selected.
			bool selected = loaded && lbItems.SelectedIndex >= 0 && lbItems.SelectedIndex < _collection.Count;
			btnSave.Enabled = loaded;
			btnNew.Enabled = loaded;
			btnEdit.Enabled = selected;
			btnRemove.Enabled = selected;
			// Without a selection the grid and error label are cleared, so they never keep showing
			// a removed item.
			if (!selected)
			{
				pg.SelectedObject = null;
				lError.Text = string.Empty;
			}
		}

		void OnSelectedItemChanged(object sender, EventArgs e)
		{
			UpdateCommands();
			// The grid gets the stored item itself, so grid edits change it in place. Its
			// validation error is shown below.
			if (lbItems.SelectedIndex >= 0 && _collection != null && lbItems.SelectedIndex < _collection.Count)
			{
				pg.SelectedObject = _collection[lbItems.SelectedIndex];
				ShowError();
			}
		}

		void OnPropertyValueChanged(object sender, PropertyValueChangedEventArgs e)
		{
			ShowError();
			RefreshList();
		}

		/// <summary>
		/// Re-reads the items' texts (a label or path may have changed) and selects the same item
		/// again: on Mono the refresh drops the selection without raising SelectedIndexChanged.
		/// </summary>
		void RefreshList()
		{
			int index = lbItems.SelectedIndex;
			((CurrencyManager)BindingContext[_collection]).Refresh();
			lbItems.SelectedIndex = index;
		}

		void ShowError()
		{
			IDataErrorInfo item = pg.SelectedObject as IDataErrorInfo;
			// No selection, or an object without IDataErrorInfo, shows no error; otherwise the
			// item's Error text is shown, which may be empty.
			lError.Text = item == null ? string.Empty : item.Error;
		}

		#endregion

		#region Control initialization

		/// <summary>
		/// components owns tmControlStatus, so disposing it stops the timer along with the form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// UpdateCommands is called at the end while _collection is still null, so Save, New, Edit
		/// and Remove start disabled.
		/// </summary>
		void InitializeComponent()
		{
			components = new Container();
			tmControlStatus = new Timer(components);
			toolStrip = new ToolStrip();
			btnReload = new ToolStripButton();
			btnSave = new ToolStripButton();
			btnNew = new ToolStripButton();
			btnEdit = new ToolStripButton();
			btnRemove = new ToolStripButton();
			btnStart = new ToolStripButton();
			btnStop = new ToolStripButton();
			btnLog = new ToolStripButton();
			btnAbout = new ToolStripButton();
			splitContainer = new SplitContainer();
			lbItems = new ListBox();
			pg = new PropertyGrid();
			lError = new Label();
			statusStrip = new StatusStrip();
			lStatus = new ToolStripStatusLabel();
			toolStrip.SuspendLayout();
			splitContainer.Panel1.SuspendLayout();
			splitContainer.Panel2.SuspendLayout();
			splitContainer.SuspendLayout();
			statusStrip.SuspendLayout();
			SuspendLayout();
			// tmControlStatus
			tmControlStatus.Interval = 2000;
			tmControlStatus.Enabled = true;
			tmControlStatus.Tick += OnControlStatusTick;
			// toolStrip
			toolStrip.GripStyle = ToolStripGripStyle.Hidden;
			toolStrip.Items.AddRange(new ToolStripItem[] {
				btnReload, btnSave, new ToolStripSeparator(),
				btnNew, btnEdit, btnRemove, new ToolStripSeparator(),
				btnStart, btnStop, new ToolStripSeparator(),
				btnLog, btnAbout });
			toolStrip.Name = "toolStrip";
			InitButton(btnReload, "btnReload", "&Reload", OnReloadClick);
			InitButton(btnSave, "btnSave", "&Save", OnSaveClick);
			InitButton(btnNew, "btnNew", "&New...", OnNewClick);
			InitButton(btnEdit, "btnEdit", "&Edit...", OnEditClick);
			InitButton(btnRemove, "btnRemove", "Re&move", OnRemoveClick);
			InitButton(btnStart, "btnStart", "S&tart watching", OnStartClick);
			InitButton(btnStop, "btnStop", "St&op watching", OnStopClick);
			InitButton(btnLog, "btnLog", "&Log...", OnLogClick);
			InitButton(btnAbout, "btnAbout", "Service &info...", OnAboutClick);
			// splitContainer
			splitContainer.Dock = DockStyle.Fill;
			splitContainer.Name = "splitContainer";
			splitContainer.Panel1.Controls.Add(lbItems);
			splitContainer.Panel2.Controls.Add(pg);
			splitContainer.Panel2.Controls.Add(lError);
			splitContainer.Size = new Size(684, 400);
			splitContainer.SplitterDistance = 220;
			// lbItems
			lbItems.Dock = DockStyle.Fill;
			lbItems.IntegralHeight = false;
			lbItems.Name = "lbItems";
			lbItems.SelectedIndexChanged += OnSelectedItemChanged;
			// pg
			pg.Dock = DockStyle.Fill;
			pg.Name = "pg";
			pg.PropertySort = PropertySort.Categorized;
			pg.PropertyValueChanged += OnPropertyValueChanged;
			// lError
			lError.Dock = DockStyle.Bottom;
			lError.ForeColor = Color.Red;
			lError.Height = 48;
			lError.Name = "lError";
			// statusStrip
			statusStrip.Items.Add(lStatus);
			statusStrip.Name = "statusStrip";
			lStatus.Name = "lStatus";
			// MainForm
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(684, 461);
			Controls.Add(splitContainer);
			Controls.Add(statusStrip);
			Controls.Add(toolStrip);
			Name = "MainForm";
			ShowIcon = false;
			StartPosition = FormStartPosition.CenterScreen;
			Text = "Folder Watchdog Service 2 Configurator";
			toolStrip.ResumeLayout(false);
			toolStrip.PerformLayout();
			splitContainer.Panel1.ResumeLayout(false);
			splitContainer.Panel2.ResumeLayout(false);
			splitContainer.ResumeLayout(false);
			statusStrip.ResumeLayout(false);
			statusStrip.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
			UpdateCommands();
		}

		/// <summary>
		/// Every toolbar button shows text only, and its handler is attached once, here.
		/// </summary>
		static void InitButton(ToolStripButton button, string name, string text, EventHandler click)
		{
			button.Name = name;
			button.Text = text;
			button.DisplayStyle = ToolStripItemDisplayStyle.Text;
			button.Click += click;
		}

		#endregion
	}
}
