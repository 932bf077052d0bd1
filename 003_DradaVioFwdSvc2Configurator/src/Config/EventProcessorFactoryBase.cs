/*
 * Builds, once at construction, a lookup table of the event processors listed in the service's
 * configuration section, pairing each processor type name with a localized display name and
 * description. Derived classes choose which configuration elements to read and how each one yields
 * its type and strings. Three parallel lists hold the results, with index i in each describing the
 * same element, and the lookups translate between type names and display names.
 */
using System;

namespace DradaVio.FwdSvc2.Configurator.Config
{
	internal abstract class EventProcessorFactoryBase<A> where A:DradaVio.FwdSvc2.CommonRuntime.EventProcessorBaseAttribute
	{
		readonly System.Collections.Generic.List<string> _descriptions = new System.Collections.Generic.List<string>();
		readonly System.Collections.Generic.List<string> _displayNames = new System.Collections.Generic.List<string>();
		readonly System.Collections.Generic.List<string> _types = new System.Collections.Generic.List<string>();

		protected EventProcessorFactoryBase()
		{
			// Initialize calls the abstract members while the base constructor runs, so overrides
			// must not depend on fields of the derived class.
			Initialize();
		}

		void Initialize()
		{
			//для случаев использования формы без доступа к конфигурации
			FwdSvc2ConfigurationSection cfg = FwdSvc2ConfigurationSection.GetSection;

			// When the section is absent, the lists stay empty and every lookup returns null.
			if ((cfg != null) && (GetConfigElements() != null))
			{
				string display;
				string descr;

				System.Collections.IEnumerable ece = GetConfigElements();
				foreach(System.Configuration.ConfigurationElement e in ece)
				{
					string t = GetInstantiatableType( e, out display, out descr );

					// All three lists are appended together so that their indexes stay aligned.
					_types.Add( t );
					_displayNames.Add( display );
					_descriptions.Add( descr );
				}
			}
		}

		/// <summary>
		/// For example
		/// EventSource.Filter.XmlFilter, CommonRuntime (without version)
		/// System.Environment, mscorlib
		/// 
		/// (display and description name not used for notifications)
		/// </summary>
		protected abstract string GetInstantiatableType( System.Configuration.ConfigurationElement e, out string displayName, out string descriptionName );

		protected abstract System.Collections.IEnumerable GetConfigElements();

		public System.Collections.ICollection AllDisplayNames
		{
			// Returns the internal list itself rather than a copy.
			get { return _displayNames; }
		}

		public string GetDisplayName( string type )
		{
			// IndexOf returns the first match, so with duplicate type names the earliest
			// configured element wins; an unknown type gives null.
			int index = _types.IndexOf( type );

			return (index >= 0) ? _displayNames[index] : null;
		}

		public string GetDescription( string type )
		{
			int index = _types.IndexOf( type );

			return (index >= 0) ? _descriptions[index] : null;
		}

		public string GetType( string displayName )
		{
			int index = _displayNames.IndexOf( displayName );

			return (index >= 0) ? _types[index] : null;
		}

		protected static string GetLocalizedString( string stringId )
		{
			// required for cfg.DisplayNameStringId = "string1,string2" 
			if (stringId.Contains( ",") )
				throw new NotSupportedException( "stringId can't include comma yet" );
			return SR.GetString( stringId );
		}

		protected static void GetStrings( string typeName, out string displayName, out string descriptionName )
		{
			System.Configuration.TypeNameConverter converter = new System.Configuration.TypeNameConverter();
			// The type name is resolved to a Type through the configuration TypeNameConverter; the
			// type must carry an A attribute, which supplies the resource ids.
			Type t = (Type)converter.ConvertFrom( typeName );

			A ea = (A)System.Attribute.GetCustomAttribute( t, typeof( A ) );
			System.Resources.ResourceManager rm;
			// With no BaseName, resources are looked up from the type itself; otherwise BaseName
			// names a resource set in the type's assembly.
			if (string.IsNullOrEmpty( ea.BaseName) )
				rm = new System.Resources.ResourceManager( t );
			else
				rm = new System.Resources.ResourceManager( ea.BaseName, t.Assembly );
			descriptionName = rm.GetString( ea.DescriptionStringId );
			displayName = rm.GetString( ea.DisplayNameStringId );
		}

	}
}
