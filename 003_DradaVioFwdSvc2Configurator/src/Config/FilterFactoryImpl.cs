/*
 * Fills the factory tables from the configured filters. Each filter's strings come from resource
 * ids set in its configuration element, or, when no display-name id is set, from the resources
 * named by the filter type's FilterAttribute.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Resources;

namespace DradaVio.FwdSvc2.Configurator.Config
{
	internal class FilterFactoryImpl : EventProcessorFactoryBase<CommonRuntime.Filter.FilterAttribute>
	{
		protected override string GetInstantiatableType(System.Configuration.ConfigurationElement e, out string displayName, out string descriptionName)
		{
			FilterConfigurationElement fce = (FilterConfigurationElement)e;
			// 1. localization from configuration
			if (string.IsNullOrEmpty( fce.DisplayNameStringId ))
				GetStrings( fce.Type, out displayName, out descriptionName );
			else
			{
				// Once DisplayNameStringId is set, both strings use configured ids, so
				// DescriptionStringId is expected alongside it.
				displayName = GetLocalizedString( fce.DisplayNameStringId );
				descriptionName = GetLocalizedString( fce.DescriptionStringId );
			}

			return fce.Type;
		}

		protected override System.Collections.IEnumerable GetConfigElements()
		{
			return FwdSvc2ConfigurationSection.GetSection.Filters;
		}

	}

	// singleton
	sealed class FilterFactory : Singleton<FilterFactoryImpl>
	{
	}

}
