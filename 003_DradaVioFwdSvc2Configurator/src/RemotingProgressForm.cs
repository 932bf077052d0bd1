using System.ComponentModel;
using System.Windows.Forms;

namespace DradaVio.FwdSvc2.Configurator
{
	/// <summary>
	/// Method signature for passing to RemotingProgressForm.
	/// </summary>
	public delegate void RemotingProgressMethod (RemotingProgressForm progressForm,
		CancelEventArgs e, object context);
}
