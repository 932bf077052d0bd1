/*
 * Starts a console service through ServiceRun with one watched item that logs into a folder, and
 * builds the configurator's main window once for the whole class. The tests then drive Manager's
 * workers against that service as the progress dialog would. All tests share Manager.Instance and
 * the window's collection, so edits made by one test stay visible to the next. The grid and editor
 * tests feed keystrokes and clicks to shown forms and read back the bound model.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Windows.Forms;
using System.Xml;
using DradaVio.FwdSvc2.CommonRuntime;
using DradaVio.FwdSvc2.Configurator;
using DradaVio.FwdSvc2.Configurator.Config;
using DradaVio.FwdSvc2.StandardEditors.Filters;
using DradaVio.FwdSvc2.StandardEditors.Notifications;
using DradaVio.FwdSvc2.StandardFilters;
using Xunit;

namespace DradaVio.FwdSvc2.Tests
{
	using LogForm = DradaVio.FwdSvc2.StandardEditors.Notifications.LogForm;
	using Notification = DradaVio.FwdSvc2.Configurator.Config.Notification;

	/// <summary>
	/// A running service and the configurator's Manager with its main window (created, never
	/// shown; WinForms on Mono needs an X display even for that, so an Xvfb is started when there
	/// is none).
	/// </summary>
	public sealed class ConfiguratorFixture : IDisposable
	{
		public readonly string Watched = ServiceRun.NewFolder();
		public readonly string Logs = ServiceRun.NewFolder();
		public readonly ServiceRun Run;
		public readonly MainForm Form;
		private readonly Process _xvfb;

		public ConfiguratorFixture()
		{
			// One watched item, Inbox, with a file-name notify filter and an enabled log
			// notification writing into Logs; TheConfigurationLoadsAndSaves expects exactly this
			// single item.
			Run = new ServiceRun(string.Format(
				"<fwdsvc xmlns=\"http://mirazo.com/fwdsvc2/ServiceConfig.xsd\"><watchedItems>" +
				"<watchedItem label=\"Inbox\" path=\"{0}\"><notifyFilter>fileName</notifyFilter><notifications>" +
				"<notification type=\"DradaVio.FwdSvc2.StandardNotifications.LogNotification, StandardNotifications\">" +
				"<log xmlns=\"http://mirazo.com/fwdsvc2/NotificationConfigLog.xsd\" enabled=\"true\" logFolder=\"{1}\" /></notification>" +
				"</notifications></watchedItem></watchedItems></fwdsvc>", Watched, Logs), true);
			// Only when no DISPLAY is set: with -displayfd 1, Xvfb picks a free display number and
			// writes it to standard output, and that first line becomes DISPLAY before any form is
			// created.
			if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY")))
			{
				_xvfb = Process.Start(new ProcessStartInfo("Xvfb", "-displayfd 1 -nolisten tcp") { UseShellExecute = false, RedirectStandardOutput = true });
				Environment.SetEnvironmentVariable("DISPLAY", ":" + _xvfb.StandardOutput.ReadLine());
			}
			// A client-only tcp channel lets Manager reach the service's controller; its own name
			// keeps it from clashing with another registered tcp channel.
			ChannelServices.RegisterChannel(new TcpClientChannel("configurator-tests", null), false);
			Form = new MainForm();
		}

		public void Dispose()
		{
			// The service is stopped first; Xvfb is killed only if this fixture started it.
			Run.Dispose();
			if (_xvfb != null)
			{
				_xvfb.Kill();
			}
		}
	}

	/// <summary>
	/// Each job of the configurator's main window through Manager against the service, and edits
	/// in the shown main window and editor dialogs.
	/// </summary>
	public class ConfiguratorManagerTests : IClassFixture<ConfiguratorFixture>
	{
		private readonly ConfiguratorFixture _f;

		public ConfiguratorManagerTests(ConfiguratorFixture f)
		{
			_f = f;
		}

		private static Manager Manager
		{
			get { return Manager.Instance; }
		}

		/// <summary>
		/// Runs a worker as the progress dialog does; true when it asks the dialog to close.
		/// </summary>
		private static bool Work(RemotingProgressMethod method, object context, out string message)
		{
			// A real RemotingProgressForm collects the worker's message; the CancelEventArgs
			// starts with Cancel false, and the worker sets it to ask for closing, which is what
			// the result reports.
			using (var progress = new RemotingProgressForm())
			{
				var e = new CancelEventArgs();
				method(progress, e, context);
				message = progress.Message;
				return e.Cancel;
			}
		}

		[Fact]
		public void TheConfigurationLoadsAndSaves()
		{
			string message;
			Assert.True(Work(Manager.GetConfigFromControllerWorker, null, out message), message);
			WatchedItem item = Assert.Single(_f.Form._collection);
			Assert.Equal(_f.Watched, item.Path);
			item.Label = "Renamed";
			item.Masks.Add(new Mask { Action = MaskAction.Exclude, Mode = MaskMode.Regex, Value = "^tmp" });
			// Saving goes through the service, which rewrites config.xml in its folder; the file
			// is read back directly to see the new label and the mask in their stored form.
			Assert.True(Work(Manager.SaveConfigWorker, null, out message), message);
			string saved = File.ReadAllText(Path.Combine(_f.Run.Folder, "config.xml"));
			Assert.Contains("label=\"Renamed\"", saved);
			Assert.Contains("<mask action=\"exclude\" mode=\"Regex\" value=\"^tmp\" />", saved);
		}

		[Fact]
		public void TheWatchersStopAndStart()
		{
			string message;
			// The fixture's service starts out watching, and the test ends by restoring that
			// state.
			Assert.True(Manager.IsServiceWatching);
			Assert.True(Work(Manager.StopWorker, null, out message), message);
			Assert.False(Manager.IsServiceWatching);
			Assert.True(Work(Manager.StartWorker, null, out message), message);
			Assert.True(Manager.IsServiceWatching);
		}

		[Fact]
		public void TheLogEntriesCome()
		{
			string message;
			Assert.True(Manager.IsEventLogEnabled);
			// DateTime.MinValue asks for entries from the very beginning, so the service's startup
			// line is among them.
			var p = new Manager.LogEntriesParams(DateTime.MinValue);
			Assert.True(Work(Manager.GetLogEntriesWorker, p, out message), message);
			Assert.Contains(p.Entries, entry => entry.Msg.Contains("Configuration was read."));
		}

		[Fact]
		public void TheServiceInformationComes()
		{
			Assert.Equal(Environment.MachineName, Manager.GetServiceMetadata().ServiceMachineName);
			Assert.Null(Manager.RegistrationInfo);
			Assert.True(Manager.IsPathAccessable(_f.Watched));
			Assert.False(Manager.IsPathAccessable(Path.Combine(_f.Watched, "none")));
		}

		[Fact]
		public void AFailedNotificationTestComesBackInTheParams()
		{
			var doc = new XmlDocument();
			doc.LoadXml("<log xmlns=\"http://mirazo.com/fwdsvc2/NotificationConfigLog.xsd\" enabled=\"true\" logFolder=\"" + _f.Logs + "\" />");
			// Type is the assembly-qualified name the service loads; NotificationConfig carries
			// the log settings as an XML element.
			var notification = new Notification { Type = "DradaVio.FwdSvc2.StandardNotifications.LogNotification, StandardNotifications", NotificationConfig = doc.DocumentElement };
			var p = new Manager.ValidateParams(notification);
			string message;
			// The log notification has no test of its own: the service's NotificationBase.Validate throws.
			Assert.True(Work(Manager.ValidateNotificationWorker, p, out message));
			// The worker does not rethrow: it stores the exception in the params and still asks
			// the dialog to close.
			Assert.IsType<NotImplementedException>(p.Exception);
		}

		/// <summary>
		/// Depth-first search through nested controls, returning the first control of type T in
		/// Controls order, or null.
		/// </summary>
		private static T Find<T>(Control parent) where T : Control
		{
			foreach (Control child in parent.Controls)
			{
				T found = child as T ?? Find<T>(child);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		/// <summary>
		/// Depth-first search for a grid row by its label, returning the first match, or null.
		/// </summary>
		private static GridItem Find(GridItem parent, string label)
		{
			foreach (GridItem child in parent.GridItems)
			{
				GridItem found = child.Label == label ? child : Find(child, label);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		/// <summary>
		/// Types text into the grid's row, as a user does, without committing it.
		/// </summary>
		private static TextBox TypeInGrid(PropertyGrid grid, string label, string text)
		{
			// The walk climbs the Parent chain from the selected row, so the search covers the
			// whole tree.
			GridItem root = grid.SelectedGridItem;
			while (root.Parent != null)
			{
				root = root.Parent;
			}
			grid.SelectedGridItem = Find(root, label);
			// Selecting a row makes the grid show its edit box; the first TextBox inside the grid
			// is taken as that box.
			TextBox box = Find<TextBox>(grid);
			box.Focus();
			box.Text = text;
			return box;
		}

		[Fact]
		public void AGridEditKeepsTheItemSelected()
		{
			_f.Form.Show();
			// Not saved; with a single item Mono keeps the selection.
			_f.Form._collection.Add(new WatchedItem { Label = "Second", Path = _f.Watched });
			var list = (ListBox)_f.Form.Controls.Find("lbItems", true)[0];
			list.SelectedIndex = 0;
			var grid = Find<PropertyGrid>(_f.Form);
			TextBox box = TypeInGrid(grid, "Label", "Edited");
			// An Enter key-down sent through PreProcessMessage takes the path of a real key press,
			// so the grid commits the typed text.
			Message enter = Message.Create(box.Handle, 0x100 /* WM_KEYDOWN */, (IntPtr)Keys.Enter, IntPtr.Zero);
			Assert.True(box.PreProcessMessage(ref enter));
			Assert.Equal("Edited", _f.Form._collection[0].Label);
			// The commit must neither move the list selection nor swap the object the grid shows.
			Assert.Equal(0, list.SelectedIndex);
			Assert.Same(_f.Form._collection[0], grid.SelectedObject);
		}

		[Fact]
		public void ATypedNumberOfDaysToKeepIsSaved()
		{
			var log = new LogConfig { LogFolder = _f.Logs };
			var noEvent = new LogNoEventConfig { LogFolder = _f.Logs };
			TypeDaysToKeep(new LogForm { Config = log }, log);
			TypeDaysToKeep(new LogNoEventForm { Config = noEvent }, noEvent);
		}

		private static void TypeDaysToKeep(Form form, LogConfigBase config)
		{
			using (form)
			{
				form.Show();
				((CheckBox)form.Controls.Find("cbCleanupLogs", true)[0]).Checked = true;
				// The keep-days box gets typed text rather than a set value, so the form must take
				// that text when OK is pressed.
				form.Controls.Find("udKeepDays", true)[0].Text = "4";
				((Button)form.Controls.Find("btnOK", true)[0]).PerformClick();
				Assert.Equal(DialogResult.OK, form.DialogResult);
				Assert.True(config.CleanupEnabled);
				Assert.Equal(4, config.KeepDays);
			}
		}

		[Fact]
		public void EnterInAFilterGridKeepsTheTypedValue()
		{
			using (var form = new ChangeCountForm { Config = new changeCount() })
			{
				form.Show();
				// Typed but not committed: the accept button must still carry 3 into
				// changeCount.count.
				TypeInGrid(Find<PropertyGrid>(form), "Count", "3");
				form.AcceptButton.PerformClick();
				Assert.Equal(DialogResult.OK, form.DialogResult);
				Assert.Equal(3, form.Config.count);
			}
			// The same with a collection holding one empty mask: the typed value must reach its
			// first element.
			using (var form = new DownloadCompletedForm { Config = new FDCMaskCollection { new FDCMask() } })
			{
				form.Show();
				TypeInGrid(Find<PropertyGrid>(form), "Value", "*.part");
				form.AcceptButton.PerformClick();
				Assert.Equal(DialogResult.OK, form.DialogResult);
				Assert.Equal("*.part", form.Config[0].Value);
			}
		}
	}
}
