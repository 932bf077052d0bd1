/*
 * Matches file names against the mask's value used as a wildcard pattern, delegating the matching
 * itself to PatternMatcher.MatchWildcard.
 */
namespace DradaVio.FwdSvc2.Config.Mask {
    using CommonRuntime;
    using Config.Xml;

    internal sealed class WildcardMask : MaskBase, IMask {
        public readonly string Wildcard;

        public WildcardMask(DradaVio.FwdSvc2.Config.Xml.mask mask)
            : base(mask) {
            Wildcard = mask.value;
        }

        public bool Match(string fileName) {
            return PatternMatcher.MatchWildcard(Wildcard,fileName);
        }
    }
}
