using System.Collections.Generic;
using System.ComponentModel;
using DradaVio.FwdSvc2.Util;

namespace DradaVio.FwdSvc2.Config.Mask
{
    /// <summary>
    /// The name masks of a watched item. A name passes when it matches an include mask (or there
    /// is none) and no exclude mask.
    /// </summary>
    [TypeConverter(typeof(MasksTypeConverter))]
    sealed class Masks : List<IMask>
    {
        public Masks(Xml.masks masks)
        {
            foreach (Xml.mask mask in masks.mask)
            {
                if (mask.mode == Xml.actionType.Regex)
                    Add(new RegexMask(mask));
                else
                    Add(new WildcardMask(mask));
            }
        }

        public bool IsOk(string name)
        {
            bool hasInclude = false;
            bool included = false;
            foreach (IMask mask in this)
            {
                if (mask.IsInclude)
                {
                    hasInclude = true;
                    included = included || mask.Match(name);
                }
                else if (mask.Match(name))
                {
                    return false;
                }
            }
            return included || !hasInclude;
        }
    }
}
