namespace DradaVio.FwdSvc2.CommonRuntime.Filter
{
	/// <summary>
	/// A filter changes a batch in place. Implementations have a public parameterless constructor
	/// and, when they take settings, a constructor taking the settings XmlElement.
	/// </summary>
	public interface IFilter
	{
		void Process(Notification.NotificationEntryList entries);
	}
}
