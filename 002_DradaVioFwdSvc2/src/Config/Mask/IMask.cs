/*
 * Contract for file-name masks: a name test plus an include-or-exclude flag.
 */
namespace DradaVio.FwdSvc2.Config.Mask
{
    interface IMask
    {
        bool IsInclude { get; }
        bool Match(string fileName);
    }
}
