namespace DradaVio.FwdSvc2.CommonRuntime.Notification
{
	/// <summary>
	/// Notification attribute
	/// </summary>
	public sealed class NotificationAttribute : EventProcessorBaseAttribute
	{
		#region Private Fields

		private readonly NotificationMode _supportedNotificationMode;
		#endregion

		#region Public Properties

		/// <summary>
		/// Gets the supported notification mode.
		/// </summary>
		public NotificationMode SupportedNotificationMode { get { return _supportedNotificationMode; } }
		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="NotificationAttribute"/> class.
		/// </summary>
		/// <param name="displayNameStringId">The display name string id.</param>
		/// <param name="descriptionStringId">The description string id.</param>
		/// <param name="supportedNotificationMode">The supported notification mode.</param>
		public NotificationAttribute(string displayNameStringId, string descriptionStringId, NotificationMode supportedNotificationMode) : base(displayNameStringId, descriptionStringId)
		{
			_supportedNotificationMode = supportedNotificationMode;
		}
		#endregion
	}
}
