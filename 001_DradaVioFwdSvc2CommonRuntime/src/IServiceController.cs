using DradaVio.FwdSvc2.Config.Xml;

namespace DradaVio.FwdSvc2.CommonRuntime
{
	/// <summary>
	/// What the service's controller offers over remoting.
	/// </summary>
	public interface IServiceController
	{
		void GetServiceConfiguration(out fwdsvc configuration);

		void SetServiceConfiguration(fwdsvc configuration);

		void StartWatchers();

		void StopWatchers();

		bool IsWatching { get; }

		bool IsPathAccessable(string path);

		object GetNotificationMetadata(string notificationType);

		void ValidateNotification(notification notification);
	}

	/// <summary>
	/// Information about the service itself.
	/// </summary>
	public interface IServiceMetadataProvider
	{
		ServiceMetadata GetServiceMetadata();

		Registration.Info RegistrationInfo { get; }

		bool IsEventLogEnabled { get; }

		Log.LogEntry[] GetLogEntries(System.DateTime after);
	}
}
