using System.Collections.Generic;
using CaldaVan.CommonUtil;
using CaldaVan.VideoCommon;
using Xunit;

namespace CaldaVan.VideoCommon.Tests
{
    public class ISCameraBaseTests
    {
        [Fact]
        public void MessageRaisesVideoStatus()
        {
            ISCameraBase camera = ISCameraBase.CreateDriver("CaldaVan.VideoCommon.ISCameraBase", new LoggerBase());
            var texts = new List<string>();
            camera.VideoStatus += (sender, args) => texts.Add(args.Text);

            camera.Message = "Connecting";

            Assert.Equal(new[] { "Connecting" }, texts);
        }
    }
}
