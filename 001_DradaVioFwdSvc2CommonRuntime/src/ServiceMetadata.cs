/*
 * Carries the service's account and machine name across a serialization boundary with custom
 * ISerializable handling; the protected constructor and GetObjectData must use the same two keys,
 * "serviceAccount" and "serviceMachineName".
 */
using System;
using System.Runtime.Serialization;

namespace DradaVio.FwdSvc2.CommonRuntime
{
	/// <summary>
	/// Machine and account the service runs under.
	/// </summary>
	[Serializable]
	public class ServiceMetadata : ISerializable
	{
		protected string _serviceAccount;
		protected string _serviceMachineName;

		public ServiceMetadata()
		{
		}

		/// <summary>
		/// The formatter calls this when reading; renaming a key here but not in GetObjectData
		/// makes reading fail.
		/// </summary>
		protected ServiceMetadata(SerializationInfo info, StreamingContext context)
		{
			_serviceAccount = info.GetString("serviceAccount");
			_serviceMachineName = info.GetString("serviceMachineName");
		}

		public string ServiceAccount { get { return _serviceAccount; } }

		public string ServiceMachineName { get { return _serviceMachineName; } }

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("serviceAccount", _serviceAccount);
			info.AddValue("serviceMachineName", _serviceMachineName);
		}
	}
}
