using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace DradaVio.FwdSvc2.Tests
{
	/// <summary>
	/// A real SMTP server (Debian's python3-aiosmtpd) on a free loopback port; Received is what it
	/// printed of the mails it took.
	/// </summary>
	public sealed class SmtpServer : IDisposable
	{
		public readonly int Port = ServiceRun.FreePort();
		private readonly Process _process;
		private readonly StringBuilder _received = new StringBuilder();

		public SmtpServer()
		{
			// The python3 first on PATH may lack Debian's aiosmtpd.
			string python = File.Exists("/usr/bin/python3") ? "/usr/bin/python3" : "python3";
			_process = new Process { StartInfo = new ProcessStartInfo(python, "-u -m aiosmtpd -n -l 127.0.0.1:" + Port) { UseShellExecute = false, RedirectStandardOutput = true } };
			_process.OutputDataReceived += (s, e) => { lock (_received) _received.AppendLine(e.Data); };
			_process.Start();
			_process.BeginOutputReadLine();
			SpinWait.SpinUntil(() =>
			{
				try
				{
					using (new TcpClient("127.0.0.1", Port)) return true;
				}
				catch (SocketException)
				{
					return false;
				}
			}, 10000);
		}

		public string Received
		{
			get { lock (_received) return _received.ToString(); }
		}

		public void Dispose()
		{
			_process.Kill();
			_process.WaitForExit();
		}
	}
}
