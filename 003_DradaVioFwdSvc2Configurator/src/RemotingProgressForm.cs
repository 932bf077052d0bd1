using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;

namespace DradaVio.FwdSvc2.Configurator
{
	/// <summary>
	/// Method signature for passing to RemotingProgressForm.
	/// </summary>
	public delegate void RemotingProgressMethod (RemotingProgressForm progressForm,
		CancelEventArgs e, object context);

	/// <summary>
	/// Modal dialog that shows Message while Method runs off the UI thread. When the method sets
	/// Cancel to true the dialog closes with OK; otherwise it stays open showing Message (the
	/// workers put the error there) until the user closes it, and ShowDialog returns Cancel.
	/// </summary>
	public class RemotingProgressForm : Form
	{
		Label lMessage;
		ProgressBar progressBar;
		Button btnClose;

		public RemotingProgressForm ()
		{
			InitializeComponent ();
		}

		/// <summary>
		/// Text shown to the user.
		/// </summary>
		public string Message
		{
			get { return lMessage.Text; }
			set { lMessage.Text = value; }
		}

		/// <summary>
		/// Method started when the dialog is shown.
		/// </summary>
		public RemotingProgressMethod Method { private get; set; }

		/// <summary>
		/// Third argument of Method.
		/// </summary>
		public object Context { private get; set; }

		protected override void OnShown (System.EventArgs e)
		{
			base.OnShown (e);
			Thread worker = new Thread (Run);
			worker.IsBackground = true;
			worker.Start ();
		}

		void Run ()
		{
			CancelEventArgs e = new CancelEventArgs ();
			try
			{
				Method (this, e, Context);
			}
			catch (System.Exception ex)
			{
				e.Cancel = false;
				Invoke (new MethodInvoker (delegate { Message = "Error: " + ex.Message; }));
			}
			BeginInvoke (new MethodInvoker (delegate { Done (e.Cancel); }));
		}

		void Done (bool success)
		{
			if (success)
			{
				DialogResult = DialogResult.OK;
				return;
			}
			progressBar.Style = ProgressBarStyle.Blocks;
			progressBar.Value = 0;
			btnClose.Enabled = true;
			btnClose.Focus ();
		}

		void InitializeComponent ()
		{
			lMessage = new Label ();
			progressBar = new ProgressBar ();
			btnClose = new Button ();
			SuspendLayout ();
			lMessage.Location = new System.Drawing.Point (12, 12);
			lMessage.Size = new System.Drawing.Size (376, 48);
			lMessage.Name = "lMessage";
			progressBar.Location = new System.Drawing.Point (12, 66);
			progressBar.Size = new System.Drawing.Size (376, 16);
			progressBar.Style = ProgressBarStyle.Marquee;
			progressBar.Name = "progressBar";
			btnClose.Location = new System.Drawing.Point (313, 92);
			btnClose.Size = new System.Drawing.Size (75, 23);
			btnClose.Text = "Close";
			btnClose.DialogResult = DialogResult.Cancel;
			btnClose.Enabled = false;
			btnClose.Name = "btnClose";
			AutoScaleDimensions = new System.Drawing.SizeF (6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size (400, 135);
			Controls.Add (lMessage);
			Controls.Add (progressBar);
			Controls.Add (btnClose);
			CancelButton = btnClose;
			ControlBox = false;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Folder Watchdog Service";
			Name = "RemotingProgressForm";
			ResumeLayout (false);
		}
	}
}
