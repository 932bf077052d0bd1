using System;

namespace DradaVio.FwdSvc2.Configurator.Attribute
{
	/// <summary>
	/// DisplayInListEditor attribute.
	/// </summary>
	/// <remarks>
	/// This is a custom attribute that is uses when editing
	/// a server configuration.
	///
	/// Specify this attribute on a properties of an configuration
	/// class that shoud be shown in the property grid editor.
	/// 
	/// Specify DisplayInListEditor = false to prevent the property
	/// from being shown in the editor.
	/// 
	/// The default constructur sets the DisplayInListEditor to true,
	/// thus defaulting to showing the property in the editor unless
	/// overridden by a specific call that sets it to false.
	/// </remarks>
	[AttributeUsage (AttributeTargets.Property)]
	public sealed class DisplayInListEditorAttribute : System.Attribute
	{
		/// <summary>
		/// Parameterless constructor.
		/// </summary>
		public DisplayInListEditorAttribute () : base ()
		{
			// Properties carrying the attribute with no argument are shown in the editor by
			// default.
			DisplayInListEditor = true;
		}

		/// <summary>
		/// Set DisplayInListEdtior property true or false.
		/// </summary>
		public DisplayInListEditorAttribute (bool displayInEditor) : base ()
		{
			// Pass false to hide the property from the list editor.
			DisplayInListEditor = displayInEditor;
		}

		/// <summary>
		/// Indicates if the property shoud be show in the editor.
		/// </summary>
		public readonly bool DisplayInListEditor;
	}
}
