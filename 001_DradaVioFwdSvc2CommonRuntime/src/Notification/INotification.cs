namespace DradaVio.FwdSvc2.CommonRuntime.Notification
{
	/// <summary>
	/// A notification receives the batches of a watched item while it is active.
	/// </summary>
	public interface INotification
	{
		void Process(NotificationEntryList entries);

		bool Active { get; set; }

		void Validate();

		object GetMetadata();
	}
}
