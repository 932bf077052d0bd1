/*
 * Edits a SpawnConfig that is set through Config before the dialog shows. On load, the binding
 * source switches from the design-time type to that object, so the controls edit it. Each browse
 * button fills its text box from a dialog and then focuses that box, so the new text is validated
 * when focus leaves it. The text boxes validate through ValidatePath, and OK closes the dialog
 * only when every visible control validates.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using DradaVio.FwdSvc2.CommonRuntime;

namespace DradaVio.FwdSvc2.StandardEditors.Notifications {
/// <summary>
/// Edits a SpawnConfig. The program's folder and the trace folder (unless it names an
/// environment variable) must be accessible to the service, as the service checks on load.
/// </summary>
internal
partial class SpawnForm : Form, INotificationConfigEditorForm<SpawnConfig> {
	private SpawnConfig _config;

	public SpawnForm() {
		InitializeComponent();
	}

	private void OnLoad(object sender, EventArgs e) {
		spawnConfigBindingSource.DataSource = Config;
	}

	private void OnOKClick(object sender, EventArgs e) {
		// btnOK carries no DialogResult: Mono closes a dialog as soon as a button sets one.
		this.DialogResult = ValidateChildren(ValidationConstraints.Visible) ? DialogResult.OK : DialogResult.None;
	}

	private void OnModuleButtonClick(object sender, EventArgs e) {
		openFileDialog.FileName = tbModule.Text;
		if (DialogResult.OK == openFileDialog.ShowDialog(this)) {
			tbModule.Text = openFileDialog.FileName;
			tbModule.Focus();
		}
	}

	private void OnTraceFolderButtonClick(object sender, EventArgs e) {
		folderBrowserDialog.SelectedPath = tbTraceFolder.Text;
		if (DialogResult.OK == folderBrowserDialog.ShowDialog(this)) {
			tbTraceFolder.Text = folderBrowserDialog.SelectedPath;
			tbTraceFolder.Focus();
		}
	}

	private void OnModuleValidating(object sender, CancelEventArgs e) {
		// Only the program's folder is checked, so C:\Tools\run.exe checks C:\Tools, and a bare
		// "run.exe" gives an empty folder that skips the check. For empty text the path is null,
		// but ValidatePath never reads it because its empty-text branch comes first.
		ValidatePath(tbModule, string.IsNullOrEmpty(tbModule.Text) ? null : Path.GetDirectoryName(tbModule.Text), e);
	}

	private void OnTraceFolderValidating(object sender, CancelEventArgs e) {
		// Any '%' is taken as an environment variable such as %TEMP%, so an empty path is passed
		// and the access check is skipped.
		ValidatePath(tbTraceFolder, tbTraceFolder.Text.Contains("%") ? string.Empty : tbTraceFolder.Text, e);
	}

	private void ValidatePath(TextBox tb, string path, CancelEventArgs e) {
		if (string.IsNullOrEmpty(tb.Text)) {
			errorProvider.SetError(tb, "Can't be empty");
			e.Cancel = true;
		}
		else if (path.Length > 0 && !ServiceController.Instance.IsPathAccessable(path)) {
			errorProvider.SetError(tb, "This path is not accessible for service.\nPlease check access rights for account the service runs under");
			e.Cancel = true;
		}
		else {
			errorProvider.SetError(tb, string.Empty);
		}
	}

	public SpawnConfig Config {
		get { return _config; }
		set { _config = value; }
	}

	#region INotificationConfigEditorForm<SpawnConfig> Members

	event CancelEventHandler INotificationConfigEditorForm<SpawnConfig>.ValidatingConfig {
		add {} remove {}
	}

	#endregion
}
}
