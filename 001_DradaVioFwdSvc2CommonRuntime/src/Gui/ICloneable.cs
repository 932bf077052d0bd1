namespace DradaVio.FwdSvc2.CommonRuntime.Gui
{
	/// <summary>
	/// Typed clone.
	/// </summary>
	public interface ICloneable<out T>
	{
		T Clone();
	}
}
