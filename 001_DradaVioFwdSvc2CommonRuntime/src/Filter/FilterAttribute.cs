namespace DradaVio.FwdSvc2.CommonRuntime.Filter
{
	/// <summary>
	/// Filter attribute
	/// </summary>
	public sealed class FilterAttribute: EventProcessorBaseAttribute
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="FilterAttribute"/> class.
		/// </summary>
		/// <param name="displayNameStringId">The display name string id.</param>
		/// <param name="descriptionStringId">The description string id.</param>
		public FilterAttribute(string displayNameStringId, string descriptionStringId) : base(displayNameStringId, descriptionStringId)
		{
		}
		#endregion
	}
}
