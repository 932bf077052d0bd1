using System;
using System.Runtime.Remoting;

namespace DradaVio.FwdSvc2.CommonRuntime
{
	/// <summary>
	/// The service's controller: the service sets its own at start; a client gets a proxy from the
	/// well-known client entry for IServiceController in its remoting configuration.
	/// </summary>
	public static class ServiceController
	{
		private static IServiceController s_instance;

		public static IServiceController Instance
		{
			get
			{
				IServiceController result = s_instance;
				if (result == null)
				{
					foreach (WellKnownClientTypeEntry entry in RemotingConfiguration.GetRegisteredWellKnownClientTypes())
					{
						if (entry.ObjectType == typeof(IServiceController))
						{
							result = (IServiceController)Activator.GetObject(typeof(IServiceController), entry.ObjectUrl);
							break;
						}
					}
				}
				return result;
			}
			set
			{
				s_instance = value;
			}
		}
	}
}
