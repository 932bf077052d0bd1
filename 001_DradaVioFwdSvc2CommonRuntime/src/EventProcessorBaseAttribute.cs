using System;

namespace DradaVio.FwdSvc2.CommonRuntime
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public abstract class EventProcessorBaseAttribute : Attribute
	{
		#region Private Fields

		private readonly string _displayNameStringId;
		private readonly string _descriptionStringId;
		private string _baseName;

		#endregion

		#region Public Properties

		/// <summary>
		/// Gets the display name string identifier.
		/// </summary>
		/// <value>The display name string identifier.</value>
		public string DisplayNameStringId { get { return _displayNameStringId; } }
		/// <summary>
		/// Gets the description string identifier.
		/// </summary>
		/// <value>The description string identifier.</value>
		public string DescriptionStringId { get { return _descriptionStringId; } }
		/// <summary>
		/// Gets or sets the name of the base.
		/// </summary>
		/// <value>The name of the base.</value>
		public string BaseName { get { return _baseName; } set { _baseName = value; } }

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="EventProcessorBaseAttribute"/> class.
		/// </summary>
		/// <param name="displayNameStringId">display name string identifier.</param>
		/// <param name="descriptionStringId">description string identifier.</param>
		protected EventProcessorBaseAttribute(string displayNameStringId, string descriptionStringId)
		{
			_displayNameStringId = displayNameStringId;
			_descriptionStringId = descriptionStringId;

		}

		#endregion
	}
}
