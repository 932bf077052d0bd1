namespace DradaVio.FwdSvc2.Config.Mask
{
    /// <summary>
    /// Include or exclude, as the mask's action says.
    /// </summary>
    abstract class MaskBase
    {
        private readonly bool _isInclude;

        protected MaskBase(Xml.mask mask)
        {
            _isInclude = mask.action == Xml.action.include;
        }

        public bool IsInclude
        {
            get { return _isInclude; }
        }
    }
}
