namespace DradaVio.FwdSvc2.Configurator.Config
{
	/// <summary>
	/// One shared instance of T, created on first use.
	/// </summary>
	internal class Singleton<T> where T : new()
	{
		public static T Instance
		{
			get { return Holder.Instance; }
		}

		static class Holder
		{
			internal static readonly T Instance = new T();
		}
	}
}
