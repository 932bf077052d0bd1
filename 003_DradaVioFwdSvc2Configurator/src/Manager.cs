using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Resources;
using System.Runtime.Remoting;
using System.Xml;

using DradaVio.FwdSvc2.CommonRuntime;
using DradaVio.FwdSvc2.CommonRuntime.Registration;
using DradaVio.FwdSvc2.CommonRuntime.Log;
using DradaVio.FwdSvc2.Configurator.Config;

namespace DradaVio.FwdSvc2.Configurator
{
	/// <summary>
	/// Provides data and functions to MainForm and other significant forms.
	/// </summary>
	/// <remarks>
	/// Client side code goes in this class and its collaborators.
	/// </remarks>
	internal class Manager : IServiceMetadataProvider
	{
		// instance methods

		/// <summary>
		/// Auxiliary method for remote calls with progress form.
		/// </summary>
		public DialogResult CallControllerWithProgress(string message, RemotingProgressMethod method)
		{
			// Passes a null context, so the worker receives null as its third argument.
			return CallControllerWithProgress(message, method, null);
		}

		/// <summary>
		/// Auxiliary method for remote calls with progress form.
		/// </summary>
		public DialogResult CallControllerWithProgress(string message, RemotingProgressMethod method, object context)
		{
			// Assigned only by ShowDialog; if anything before it throws, the exception leaves
			// through the finally and no result is returned.
			DialogResult result;

			try
			{
				this.MainForm.Cursor = Cursors.WaitCursor;
				// Stops the status timer so it does not poll the controller while the modal
				// progress dialog runs its own remote call.
				this.MainForm.tmControlStatus.Enabled = false;

				using (RemotingProgressForm dlg = new RemotingProgressForm ())
				{
					dlg.Message = message;
					dlg.Method = method;
					dlg.Context = context;
					result = dlg.ShowDialog (this.MainForm);
				}
			}
			finally
			{
				this.MainForm.tmControlStatus.Enabled = true;
				this.MainForm.Cursor = Cursors.Default;
			}

			return result;
		}

		/// <summary>
		/// This method does the actual work of getting service information
		/// </summary>
		public void GetConfigFromControllerWorker(RemotingProgressForm progressForm, CancelEventArgs e, object context)
		{
			FwdSvc2.Config.Xml.fwdsvc config;

			// Checks the progress form rather than MainForm, unlike the other workers; either way
			// the body runs on the UI thread that owns the form.
			if (progressForm.InvokeRequired)
			{
				progressForm.Invoke(new RemotingProgressMethod(GetConfigFromControllerWorker), new object[] { progressForm, e, context });
				return;
			}

			// Here Cancel = true means success and tells the progress form to close; false keeps
			// it open with the error message.
			e.Cancel = false;

			try
			{
				// call service controller
				Controller.GetServiceConfiguration(out config);

				// A null configuration leaves Cancel false and the current collection untouched,
				// so the dialog stays open with no error shown.
				if (config != null)
				{
					// convert from Xml config object to collections of WatchedItems
					MainForm._collection = (WatchedItemCollection)TypeDescriptor.GetConverter(typeof(WatchedItemCollection)).ConvertFrom(config);

					// Tell the progress form that we're done
					e.Cancel = true;
				}
			}
			catch (Exception ex)
			{
				// The error is shown in the dialog rather than rethrown, and Cancel stays false so
				// the dialog does not close.
				progressForm.Message = "Error: " + ex.Message;
			}
		}

		/// <summary>
		/// This method does the actual work of starting the watchers
		/// </summary>
		public void StartWorker(RemotingProgressForm progressForm, CancelEventArgs e, object context)
		{
			// Marshals onto the UI thread because the worker touches form state; the call returns
			// only after the marshalled copy finishes.
			if (MainForm.InvokeRequired)
			{
				MainForm.Invoke(new RemotingProgressMethod(StartWorker), new object[] { progressForm, e, context });
				return;
			}

			try
			{
				IServiceController scSC = (IServiceController)Activator.GetObject (typeof(IServiceController), ControllerUrl);
				scSC.StartWatchers ();
				e.Cancel = true;
			}
			catch (Exception ex)
			{
				e.Cancel = false;
				progressForm.Message = "Error: " + ex.Message;
			}
		}

		/// <summary>
		/// This method does the actual work of stopping the watchers
		/// </summary>
		public void StopWorker(RemotingProgressForm progressForm, CancelEventArgs e, object context)
		{
			if (MainForm.InvokeRequired)
			{
				MainForm.Invoke(new RemotingProgressMethod(StopWorker), new object[] { progressForm, e, context });
				return;
			}

			try
			{
				IServiceController scSC = (IServiceController)Activator.GetObject (typeof(IServiceController), ControllerUrl);
				scSC.StopWatchers ();
				e.Cancel = true;
			}
			catch (Exception ex)
			{
				e.Cancel = false;
				progressForm.Message = "Error: " + ex.Message;
			}
		}

		/// <summary>
		/// This method does the actual work of saving the new server configuration
		/// </summary>
		public void SaveConfigWorker(RemotingProgressForm progressForm, CancelEventArgs e, object context)
		{
			FwdSvc2.Config.Xml.fwdsvc config;

			if (MainForm.InvokeRequired)
			{
				MainForm.Invoke(new RemotingProgressMethod(SaveConfigWorker), new object[] { progressForm, e, context });
				return;
			}

			try
			{
				config = (FwdSvc2.Config.Xml.fwdsvc)TypeDescriptor.GetConverter(typeof(WatchedItemCollection)).ConvertTo(MainForm._collection, typeof(FwdSvc2.Config.Xml.fwdsvc));
				IServiceController scSC = (IServiceController)Activator.GetObject (typeof(IServiceController), ControllerUrl);
				scSC.SetServiceConfiguration (config);
				e.Cancel = true;
			}
			catch (Exception ex)
			{
				e.Cancel = false;
				progressForm.Message = "Error: " + ex.Message;
			}
		}

		/// <summary>
		/// This method does the actual work of getting the log entries
		/// </summary>
		public void GetLogEntriesWorker(RemotingProgressForm progressForm, CancelEventArgs e, object context)
		{
			if (MainForm.InvokeRequired)
			{
				MainForm.Invoke(new RemotingProgressMethod(GetLogEntriesWorker), new object[] { progressForm, e, context });
				return;
			}

			// The caller must pass a LogEntriesParams as context; any other type throws
			// InvalidCastException here, outside the try.
			LogEntriesParams p = (LogEntriesParams)context;

			try
			{
				// Results travel back through the context object, because the delegate signature
				// has no return value.
				p.Entries = ((IServiceMetadataProvider)Controller).GetLogEntries (p.After);
				e.Cancel = true;
			}
			catch (Exception ex)
			{
				e.Cancel = false;
				progressForm.Message = "Error: " + ex.Message;
			}
		}

		/// <summary>
		/// Auxiliary class for passing parameters to progress dialog.
		/// </summary>
		internal class LogEntriesParams
		{
			readonly DateTime _after;
			public LogEntry[] Entries;

			public LogEntriesParams(DateTime after)
			{
				_after = after;
				Entries = null;
			}

			public DateTime After
			{
				get { return _after; }
			}
		}

		/// <summary>
		/// Auxiliary class for passing parameters to progress dialog.
		/// </summary>
		internal sealed class ValidateParams
		{ 
			readonly FwdSvc2.Config.Xml.notification _notification;
			public Exception Exception;

			/// <summary>
			/// Converts to the Xml notification form up front so the worker can send it straight to
			/// the controller.
			/// </summary>
			public ValidateParams(Config.Notification notification)
			{
				TypeConverter conv = TypeDescriptor.GetConverter(notification);
				_notification = (FwdSvc2.Config.Xml.notification)conv.ConvertFrom(notification);
				Exception = null;
			}

			public FwdSvc2.Config.Xml.notification Notification
			{
				get { return _notification; }
			}
		}

		/// <summary>
		/// Determines if the service watchers are running by querying the service controller.
		/// </summary>
		public bool IsServiceWatching
		{
			get { return Controller.IsWatching; }
		}

		public bool IsPathAccessable (string path)
		{
			return Controller.IsPathAccessable (path);
		}

		public object GetNotificationMetadata(string notificationType)
		{
			return Controller.GetNotificationMetadata (notificationType);
		}

		/// <summary>
		/// Tests the notification configuration.
		/// </summary>
		public void ValidateNotificationWorker (RemotingProgressForm progressForm, CancelEventArgs e, object context)
		{
			if (MainForm.InvokeRequired)
			{
				MainForm.Invoke(new RemotingProgressMethod(ValidateNotificationWorker), new object[] { progressForm, e, context });
				return;
			}

			ValidateParams p = (ValidateParams)context;

			// Set before the call so the dialog always closes; failures are reported through
			// Exception on the params object, not through the dialog.
			e.Cancel = true;

			try
			{
				Controller.ValidateNotification(p.Notification);
			}
			catch(Exception exc)
			{
				p.Exception = exc;
			}
		}

		/// <summary>
		/// Gets the Service Metadata.
		/// </summary>
		public ServiceMetadata GetServiceMetadata ()
		{
			return ((IServiceMetadataProvider)Controller).GetServiceMetadata ();
		}

        /// <summary>
        /// Gets the Service Registration Info.
        /// </summary>
        public Info RegistrationInfo
        {
            get { return ((IServiceMetadataProvider)Controller).RegistrationInfo; }
        }

		/// <summary>
		/// Gets the service EventLog state.
		/// </summary>
		public bool IsEventLogEnabled
		{
			get { return ((IServiceMetadataProvider)Controller).IsEventLogEnabled; }
		}

		/// <summary>
		/// Gets the Service Log Entries.
		/// </summary>
		public LogEntry[] GetLogEntries (DateTime after)
		{
			// Log entries are fetched only through GetLogEntriesWorker so the remote call runs
			// under the progress dialog.
			throw new NotImplementedException ("Use GetLogEntriesWorker instead.");
		}

		// static methods

		/// <summary>
		/// Protected constructor
		/// </summary>
		protected Manager()
		{
		}

		/// <summary>
		/// Public static property that returns an instance of this class
		/// </summary>
		public static Manager Instance
		{
			// Double-checked locking: the outer test avoids taking the lock once the instance
			// exists, and the inner test stops two threads that both saw null from creating two
			// instances.
			get
			{
				if (s_instance==null)
				{
					lock(s_lock)
					{
						if (s_instance==null)
						{
							s_instance = new Manager ();
						}
					}
				}
				return s_instance;
			}
		}

		/// <summary>
		/// Private property that returns the controller URL
		/// </summary>
		static private string ControllerUrl
		{
			get
			{
				// Stays null when no client type for IServiceController is registered in the
				// remoting configuration.
				string scUrl = null;
				// Get the controller URL from the .config file
				WellKnownClientTypeEntry[] wellKnown = RemotingConfiguration.GetRegisteredWellKnownClientTypes();
				foreach (WellKnownClientTypeEntry wkClient in wellKnown)
				{
					if (wkClient.ObjectType == typeof(IServiceController))
					{
						scUrl = wkClient.ObjectUrl;
						// The first matching registration wins; later duplicates are ignored.
						break;
					}
				}
				return scUrl;
			}
		}

		/// <summary>
		/// Private property that returns the controller object
		/// </summary>
		static private IServiceController Controller
		{
			get
			{
				// Creates a new proxy on every access, so each member that uses Controller
				// connects afresh; GetObject itself does not contact the server.
				return (IServiceController)Activator.GetObject (typeof(IServiceController), ControllerUrl);
			}
		}

		// static fields
		readonly static private object s_lock = new object ();
		static private Manager s_instance = null;

		// instance fields
		public MainForm MainForm;
	}
}
