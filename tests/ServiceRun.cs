using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace DradaVio.FwdSvc2.Tests
{
	/// <summary>
	/// Runs fwdsvc2.exe -console from a copy of the output folder, on a free remoting port, the
	/// way a user starts it.
	/// </summary>
	public sealed class ServiceRun : IDisposable
	{
		public readonly string Folder;
		public readonly int Port;
		private readonly Process _process;
		private readonly StringBuilder _output = new StringBuilder();

		/// <summary>
		/// Port of the one well-known client entry for IServiceController that a test process can
		/// register (the configurator's way, which ServiceController.Instance reads too).
		/// </summary>
		private static readonly int ClientEntryPort = FreePort();
		private static bool s_clientEntryRegistered;

		/// <param name="clientEntry">runs on the port of the process's well-known client entry,
		/// registering it on first use</param>
		public ServiceRun(string configXml, bool clientEntry = false)
		{
			Folder = Path.Combine(Path.GetTempPath(), "fwdsvc2-" + Guid.NewGuid().ToString("N"));
			string bin = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "bin"));
			Copy(bin, Folder);
			Port = clientEntry ? ClientEntryPort : FreePort();
			if (clientEntry && !s_clientEntryRegistered)
			{
				System.Runtime.Remoting.RemotingConfiguration.RegisterWellKnownClientType(typeof(CommonRuntime.IServiceController), Url);
				s_clientEntryRegistered = true;
			}
			string appConfig = Path.Combine(Folder, "fwdsvc2.exe.config");
			File.WriteAllText(appConfig, File.ReadAllText(appConfig).Replace("port=\"8701\"", "port=\"" + Port + "\""));
			if (configXml != null)
			{
				File.WriteAllText(Path.Combine(Folder, "config.xml"), configXml);
			}
			Directory.CreateDirectory(Path.Combine(Folder, "eventlog"));
			var info = new ProcessStartInfo("mono", "fwdsvc2.exe -console")
			{
				WorkingDirectory = Folder,
				UseShellExecute = false,
				RedirectStandardInput = true,
				RedirectStandardOutput = true,
				RedirectStandardError = true
			};
			info.EnvironmentVariables["MONO_IOMAP"] = "all";
			info.EnvironmentVariables["MONO_EVENTLOG_TYPE"] = "local:" + Path.Combine(Folder, "eventlog");
			_process = new Process { StartInfo = info };
			_process.OutputDataReceived += (s, e) => { lock (_output) _output.AppendLine(e.Data); };
			_process.ErrorDataReceived += (s, e) => { lock (_output) _output.AppendLine(e.Data); };
			_process.Start();
			_process.BeginOutputReadLine();
			_process.BeginErrorReadLine();
			if (!WaitFor("Press enter to stop.", 30000))
			{
				throw new InvalidOperationException("The service did not start:\n" + Output);
			}
		}

		public string Output
		{
			get { lock (_output) return _output.ToString(); }
		}

		public int ExitCode
		{
			get { return _process.ExitCode; }
		}

		public string Url
		{
			get { return "tcp://127.0.0.1:" + Port + "/Controller.rem"; }
		}

		public bool WaitFor(string text, int milliseconds)
		{
			var watch = Stopwatch.StartNew();
			while (!Output.Contains(text))
			{
				if (watch.ElapsedMilliseconds > milliseconds || _process.HasExited)
				{
					return Output.Contains(text);
				}
				Thread.Sleep(100);
			}
			return true;
		}

		/// <summary>
		/// Presses Enter and waits for the service to end; returns what it printed.
		/// </summary>
		public string Stop()
		{
			if (!_process.HasExited)
			{
				_process.StandardInput.WriteLine();
				if (!_process.WaitForExit(30000))
				{
					_process.Kill();
				}
				_process.WaitForExit();
			}
			return Output;
		}

		public void Dispose()
		{
			Stop();
			try
			{
				Directory.Delete(Folder, true);
			}
			catch (IOException)
			{
			}
		}

		public static string NewFolder()
		{
			string folder = Path.Combine(Path.GetTempPath(), "fwdsvc2-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			return folder;
		}

		/// <summary>
		/// A real rename: Mono's File.Move links and unlinks, which a watcher sees as create and
		/// delete.
		/// </summary>
		public static void Rename(string from, string to)
		{
			if (rename(from, to) != 0)
			{
				throw new IOException("rename failed: " + from);
			}
		}

		[System.Runtime.InteropServices.DllImport("libc", SetLastError = true)]
		private static extern int rename(string from, string to);

		public static int FreePort()
		{
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		private static void Copy(string from, string to)
		{
			Directory.CreateDirectory(to);
			foreach (string file in Directory.GetFiles(from))
			{
				if (Path.GetFileName(file) != "config.xml")
				{
					File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
				}
			}
			foreach (string dir in Directory.GetDirectories(from))
			{
				Copy(dir, Path.Combine(to, Path.GetFileName(dir)));
			}
		}
	}
}
