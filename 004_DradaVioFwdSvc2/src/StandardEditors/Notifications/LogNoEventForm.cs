/*
 * Dialog editing a LogNoEventConfig through data binding: Load binds the controls to Config,
 * Validating handlers check each field, and OK commits only when every visible control validates,
 * zeroing KeepDays when cleanup is off.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using DradaVio.FwdSvc2.CommonRuntime;
using DradaVio.FwdSvc2.CommonRuntime.Notification;
using DradaVio.FwdSvc2.CommonRuntime.Util;
using DradaVio.FwdSvc2.StandardEditors;

namespace DradaVio.FwdSvc2.StandardEditors.Notifications {
internal
partial class LogNoEventForm : Form, INotificationConfigEditorForm<LogNoEventConfig> {
	/// <summary>
	/// Must be set through Config before the form loads; OnLoad binds it and OnOKClick dereferences
	/// it.
	/// </summary>
	private LogNoEventConfig _config;

	public LogNoEventForm() {
		InitializeComponent();
		// The Tag names the text box this button edits, so OnFormatStringButtonClick needs no
		// per-button code.
		btnMessage.Tag = tbMessage;
	}

	private void OnLoad(object sender, EventArgs e) {
		udKeepDays.Value = 1; // Mono's NumericUpDown reads no typed number before its value has changed once
		// Replaces the designer's type placeholder with the instance, so edits go straight into
		// Config.
		logConfigBindingSource.DataSource = Config;
		OnCleanupLogsClick(this, EventArgs.Empty);
	}

	private void OnCleanupLogsClick(object sender, EventArgs e) {
		bool enabled = cbCleanupLogs.Checked;
		lKeep.Enabled = enabled;
		lKeep2.Enabled = enabled;
		udKeepDays.Enabled = enabled;
	}

	private void OnOKClick(object sender, EventArgs e) {
		if (ValidateChildren(ValidationConstraints.Visible)) {
			// Example: cleanup unchecked with 30 days entered saves KeepDays = 0, so the reloaded
			// form shows cleanup off.
			if (!_config.CleanupEnabled) {
				_config.KeepDays = 0;
			}
			this.DialogResult = DialogResult.OK; // not on btnOK: Mono closes a dialog as soon as a button sets one
		}
		else {
			this.DialogResult = DialogResult.None;
		}
	}
	private void OnCancelClick(object sender, EventArgs e) {
	}

	private void OnPathButtonClick(object sender, EventArgs e) {
		folderBrowserDialog.Description = SR.GetString("Description_LogFolderBrowseDialog");
		folderBrowserDialog.SelectedPath = tbPath.Text;
		if (DialogResult.OK == folderBrowserDialog.ShowDialog(this)) {
			// Focusing the read-only box makes its Validating handler run when focus leaves it.
			tbPath.Text = folderBrowserDialog.SelectedPath;
			tbPath.Focus();
		}
	}

	private void OnFormatStringButtonClick(object sender, EventArgs e) {
		var tb = (TextBox)((Button)sender).Tag;
		using(var formatStringForm = new LogFormatStringForm()) {
			formatStringForm.FormatString = tb.Text;
			if (formatStringForm.ShowDialog(this) == DialogResult.OK) {
				tb.Text = formatStringForm.FormatString;
				tb.Focus();
			}
		}
	}

	private void OnPathValidating(object sender, CancelEventArgs e) {
		if (string.IsNullOrEmpty(tbPath.Text)) {
			errorProvider.SetError(tbPath, "Can't be empty");
			e.Cancel = true;
		}
		else if (!ServiceController.Instance.IsPathAccessable(tbPath.Text)) {
			errorProvider.SetError(tbPath, "This path is not accessible for service.\nPlease check access rights for account the service runs under");
			e.Cancel = true;
		}
		else {
			errorProvider.SetError(tbPath, string.Empty);
		}
	}

	private void OnNameValidating(object sender, CancelEventArgs e) {
		var tb = (TextBox)sender;
		if (string.IsNullOrEmpty(tb.Text)) {
			errorProvider.SetError(tb, "Can not be empty");
			e.Cancel = true;
		}
		else if (tb.Text.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0) {
			errorProvider.SetError(tb, "Contains invalid character");
			e.Cancel = true;
		}
		else {
			errorProvider.SetError(tb, string.Empty);
		}
	}

	private void OnFormatStringValidating(object sender, CancelEventArgs e) {
		var tb = (TextBox)sender;
		try {
			// The entry only gives the formatter something to format; the output is discarded and
			// only a FormatException marks the text invalid.
			var dummy = new NotificationEntry();
			LogFormatter.Format(tb.Text, dummy);
			errorProvider.SetError(tb, string.Empty);
		}
		catch(FormatException ex) {
			errorProvider.SetError(tb, ex.Message);
			e.Cancel = true;
		}
	}

	public LogNoEventConfig Config {
		get { return _config; }
		set { _config = value; }
	}

	#region INotificationConfigEditorForm<LogNoEventConfig> Members

	event CancelEventHandler INotificationConfigEditorForm<LogNoEventConfig>.ValidatingConfig {
		// Empty accessors drop every handler, so a config validator attached by the editor base
		// never runs for this form.
		add {} remove {}
	}

	#endregion
}
}
