using System.ComponentModel;
using System.Resources;
using System.Xml;

using DradaVio.FwdSvc2.Configurator.Attribute;

namespace DradaVio.FwdSvc2.Configurator.Config
{
	/// <summary>
	/// The converter supplies display text; the values 0 and 1 should be kept stable in case stored
	/// configuration depends on them.
	/// </summary>
	[TypeConverter (typeof (MaskActionConverter))]
	internal enum MaskAction
	{
		/// <summary>
		/// The argument is a resource key for the localised display name, not the text itself.
		/// </summary>
		[LDisplayName ("MaskAction_Include")]
		Include = 0,

		[LDisplayName ("MaskAction_Exclude")]
		Exclude = 1
	}

	[TypeConverter (typeof (MaskModeTypeConverter))]
	internal enum MaskMode
	{
		[LDisplayName ("MaskMode_Wildcard")]
		Wildcard = 0,

		[LDisplayName ("MaskMode_Regex")]
		Regex = 1
	}

	/// <summary>
	/// This interface is a marker that tells us that the notification
	/// type is a remote validator service.
	/// </summary>
	internal interface INotificationConfigValidatorService
	{
		void Validate (XmlElement configElement);
	}
}
