/*
 * Wraps one configured mask value as a compiled regular expression with Singleline, so '.' also
 * matches newlines; a file name matches when the pattern matches anywhere in it unless the pattern
 * is anchored.
 */
using System.Text.RegularExpressions;
using System.Diagnostics.CodeAnalysis;

namespace DradaVio.FwdSvc2.Config.Mask
{
    sealed class RegexMask : MaskBase, IMask
    {
        public readonly Regex Re;

        public RegexMask(Xml.mask mask)
            : base(mask)
        {
            Re = new Regex(mask.value, RegexOptions.Singleline | RegexOptions.Compiled);
        }

        public bool Match(string fileName)
        {
            return Re.IsMatch(fileName);
        }
    }
}
