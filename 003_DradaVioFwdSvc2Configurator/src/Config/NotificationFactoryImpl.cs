/*
 * Fills the factory tables from the configured notifications, always taking both strings from the
 * resources named by each notification type's NotificationAttribute and keying entries by the
 * configured type name.
 */
using System;

namespace DradaVio.FwdSvc2.Configurator.Config
{
	internal class NotificationFactoryImpl : EventProcessorFactoryBase<CommonRuntime.Notification.NotificationAttribute>
	{
		protected override string GetInstantiatableType(System.Configuration.ConfigurationElement e, out string displayName, out string descriptionName)
		{
			NotificationConfigurationElement nce = (NotificationConfigurationElement)e;

			// display and description name not used for notification
			GetStrings( nce.Type, out displayName, out descriptionName );

			return nce.Type;
		}

		protected override System.Collections.IEnumerable GetConfigElements()
		{
			// Initialize calls this only after confirming the configuration section exists.
			return FwdSvc2ConfigurationSection.GetSection.Notifications;
		}

	}

	sealed class NotificationFactory : Singleton<NotificationFactoryImpl>
	{
	}

}
