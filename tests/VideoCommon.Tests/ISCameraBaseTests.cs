using System;
using System.Collections.Generic;
using System.Linq;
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

        [Fact]
        public void CreateDriverLoadsTheDriverAssemblyByShortName()
        {
            Assert.DoesNotContain(AppDomain.CurrentDomain.GetAssemblies(), a => a.GetName().Name == "Xyz.Driver");
            var logger = new LoggerBase();

            ISCameraBase camera = ISCameraBase.CreateDriver("Xyz", logger);

            Assert.Equal("CaldaVan.Xyz.Driver.XyzCamera", camera.GetType().FullName);
            Assert.Equal("Init", camera.Message);
            Assert.Same(logger, camera.Logger);
            Assert.Null(ISCameraBase.CreateDriver("Nothing", logger));
        }
    }
}
