using CaldaVan.CommonUtil;
using CaldaVan.VideoCommon;

namespace CaldaVan.Xyz.Driver
{
    /// <summary>
    /// A driver for the tests alone, in an assembly of its own that CreateDriver loads by name
    /// </summary>
    public class XyzCamera : ISCameraBase
    {
        /// <summary>
        /// Init constructor
        /// </summary>
        public XyzCamera(LoggerBase logger) : base(logger)
        {
        }

        /// <summary>
        /// Leaves a trace that Init ran
        /// </summary>
        public override void Init()
        {
            Message = "Init";
        }
    }
}
