using System;

namespace DradaVio.FwdSvc2.CommonRuntime.Registration
{
	/// <summary>
	/// Registration data read from the service's key file.
	/// </summary>
	[Serializable]
	public class Info
	{
	}
}
