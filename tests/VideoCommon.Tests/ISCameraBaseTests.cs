/*
 * Unit tests that pin down how ISCameraBase behaves for a viewer, by driving it only through its
 * public calls and events and checking what comes back. Most tests use a bare ISCameraBase;
 * TestCamera turns on PTZ support and reaches the protected event raisers. The nested CameraInfo
 * and CameraSetting classes stand in for a viewer's camera record, so ChangeCamera is fed an
 * object whose type these tests own.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using CaldaVan.CommonUtil;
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
            // This check passes only if nothing earlier in the test process has loaded Xyz.Driver,
            // so the later asserts show that CreateDriver itself loaded it.
            Assert.DoesNotContain(AppDomain.CurrentDomain.GetAssemblies(), a => a.GetName().Name == "Xyz.Driver");
            var logger = new LoggerBase();

            // The short name "Xyz" is expected to resolve to CaldaVan.Xyz.Driver.XyzCamera, built
            // with this logger, with Init run before CreateDriver returns, since Message already
            // reads "Init".
            ISCameraBase camera = ISCameraBase.CreateDriver("Xyz", logger);

            Assert.Equal("CaldaVan.Xyz.Driver.XyzCamera", camera.GetType().FullName);
            Assert.Equal("Init", camera.Message);
            Assert.Same(logger, camera.Logger);
            Assert.Null(ISCameraBase.CreateDriver("Nothing", logger));
            // A name that resolves to a type not derived from ISCameraBase is expected to yield
            // null, just as a name with no assembly does.
            Assert.Null(ISCameraBase.CreateDriver("CaldaVan.CommonUtil.LoggerBase", logger));
        }

        [Fact]
        public void ChangeCameraLoadsTheCameraSettings()
        {
            var camera = new ISCameraBase();
            var info = new CameraInfo();

            camera.ChangeCamera(info);

            Assert.Same(info, camera.CameraInfo);
            Assert.Equal(typeof(CameraInfo), camera.CameraType);
            Assert.Equal("Front door", camera.CameraName);
            Assert.Equal("viewer", camera.UserName);
            Assert.Equal("secret", camera.Password);

            // An anonymous object works too. Its UserName is missing and its Password is null, and
            // both are expected to read back as empty strings rather than null.
            camera.ChangeCamera(new { Name = "Gate", Password = (string)null });

            Assert.Equal("Gate", camera.CameraName);
            Assert.Equal(string.Empty, camera.UserName);
            Assert.Equal(string.Empty, camera.Password);
        }

        [Fact]
        public void CameraPropertyReadsADirectPropertyElseThePropertiesItem()
        {
            var camera = new ISCameraBase();
            // With no camera set yet, a lookup yields an empty string, not null or an exception.
            Assert.Equal(string.Empty, camera.CameraProperty("Username"));

            camera.ChangeCamera(new CameraInfo());

            // "Model Name" finds the ModelName property, while "Username" has no matching property
            // and so comes from the Properties item of that Name. "Port" matches neither and gives
            // an empty string.
            Assert.Equal("Dome", camera.CameraProperty("Model Name"));
            Assert.Equal("viewer", camera.CameraProperty("Username"));
            Assert.Equal(string.Empty, camera.CameraProperty("Port"));
        }

        [Fact]
        public void ConnectStartsAndDisconnectStops()
        {
            // The camera starts in playback mode so the test can show that Connect clears it.
            var camera = new ISCameraBase { InPlaybackMode = true };
            var parent = new object();

            Assert.True(camera.Connect(parent));
            Assert.Same(parent, camera.Parent);
            Assert.False(camera.InPlaybackMode);
            Assert.True(camera.Start());
            Assert.True(camera.Stop());
            camera.Disconnect();
            // Start after Disconnect returns false, so Start depends on an open connection.
            Assert.False(camera.Start());
        }

        [Fact]
        public void LiveReconnectsFromPlaybackModeOnly()
        {
            var camera = new ISCameraBase();
            // Live outside playback mode does nothing, even with no connection.
            camera.Live();
            Assert.False(camera.IsConnected);

            var parent = new object();
            camera.Connect(parent);
            camera.Disconnect();
            camera.InPlaybackMode = true;
            // After Disconnect, Live in playback mode reconnects using the parent given to the
            // earlier Connect, so Disconnect keeps that parent.
            camera.Live();

            Assert.True(camera.IsConnected);
            Assert.Same(parent, camera.Parent);
            Assert.False(camera.InPlaybackMode);
        }

        [Fact]
        public void RaisersRaiseTheirEvents()
        {
            var camera = new TestCamera();
            var raised = new List<string>();
            camera.VideoSetupInfo += (sender, args) => raised.Add(args.ToString());
            camera.Streaming += (sender, args) => raised.Add("Streaming");
            camera.PTZAvailable += (sender, args) => raised.Add("PTZAvailable");
            camera.AutoDetectProgress += (sender, args) => raised.Add(args.ToString());
            camera.AutoDetectionComplete += (sender, args) => raised.Add("AutoDetectionComplete");
            camera.ConnectionLost += (sender, args) => raised.Add("ConnectionLost");
            // The reference comparison checks that the very ErrorArgs instance passed to
            // OnException reaches the handler.
            camera.Exception += (sender, args) => raised.Add(args == camera.Error ? "Exception" : "Other");

            camera.RaiseAll();

            // The order follows RaiseAll's calls, and the ToString texts fix the format of
            // VideoStatusArgs and AutoDetectProgressArgs, text before number.
            Assert.Equal(new[] { "VideoStatus: Setup", "Streaming", "PTZAvailable", "AutoDetectProgress: Scanning: 40", "AutoDetectionComplete", "ConnectionLost", "Exception" }, raised);
        }

        [Fact]
        public void EventsWithoutSubscribersDoNotThrow()
        {
            var camera = new TestCamera();

            // This test has no asserts and passes when nothing throws. A null Message and events
            // with no subscribers must both be tolerated.
            camera.Message = null;
            camera.RaiseAll();
            camera.OnPlaybackCurrentTimeChanged(camera, new TimeChangeEventArgs());
        }

        [Fact]
        public void PTZConnectsAndDisconnectsWhenSupported()
        {
            var camera = new TestCamera();

            Assert.True(camera.PTZConnect());
            camera.PTZDisconnect();
            Assert.False(camera.IsPTZConnected);
        }

        [Fact]
        public void PTZWithoutSupportLeavesItsStateAlone()
        {
            var camera = new ISCameraBase();
            Assert.False(camera.PTZConnect());

            // The flag is forced on so the test can show that PTZDisconnect without PTZ support
            // leaves it unchanged.
            camera.IsPTZConnected = true;
            camera.PTZDisconnect();

            Assert.True(camera.IsPTZConnected);
        }

        [Fact]
        public void PlaybackTimeOutsideTheWindowRecentresIt()
        {
            var camera = new ISCameraBase();
            var newTime = new DateTime(2026, 12, 13, 10, 0, 0);
            DateTime seenStart = DateTime.MinValue;
            // Recording PlaybackStartTime inside the handler shows the window has already moved
            // before the event is raised.
            camera.PlaybackCurrentTimeChanged += (sender, args) => seenStart = camera.PlaybackStartTime;

            camera.OnPlaybackCurrentTimeChanged(camera, new TimeChangeEventArgs { NewTime = newTime });

            // For a new time of 10:00 with the default window, the window is recentred to 08:00 to
            // 12:00, two hours either side.
            Assert.Equal(newTime.AddHours(-2), seenStart);
            Assert.Equal(newTime.AddHours(2), camera.PlaybackEndTime);
        }

        [Fact]
        public void PlaybackWindowKeepsItsEndsInside()
        {
            var start = new DateTime(2026, 12, 13, 8, 0, 0);
            var end = start.AddHours(4);
            var camera = new ISCameraBase { PlaybackStartTime = start, PlaybackEndTime = end };

            // Times equal to either end of the 08:00 to 12:00 window count as inside and leave it
            // alone.
            camera.OnPlaybackCurrentTimeChanged(camera, new TimeChangeEventArgs { NewTime = start });
            camera.OnPlaybackCurrentTimeChanged(camera, new TimeChangeEventArgs { NewTime = end });
            Assert.Equal(start, camera.PlaybackStartTime);
            Assert.Equal(end, camera.PlaybackEndTime);

            // One tick past 12:00 falls outside, so the window recentres and its start becomes
            // 10:00 plus one tick.
            camera.OnPlaybackCurrentTimeChanged(camera, new TimeChangeEventArgs { NewTime = end.AddTicks(1) });
            Assert.Equal(end.AddTicks(1).AddHours(-2), camera.PlaybackStartTime);
        }

        [Fact]
        public void VideoAlarmHoldsAnAlarmAndTheBaseHasNone()
        {
            // With the invariant culture, Start and End format as month/day/year with a 24-hour
            // clock. The setting applies to the current thread for the rest of its run.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            var alarm = new VideoAlarm(VideoAlarmType.Bookmark, "Door", new DateTime(2026, 12, 13, 14, 5, 9), new DateTime(2026, 12, 13, 14, 6, 0));

            Assert.Equal(VideoAlarmType.Bookmark, alarm.AlarmType);
            Assert.Equal("Door", alarm.Description);
            Assert.Equal("12/13/2026 14:05:09", alarm.Start);
            Assert.Equal("12/13/2026 14:06:00", alarm.End);
            // The base class has no alarms to give and returns null.
            Assert.Null(new ISCameraBase().GetAlarms(alarm.StartTime, alarm.EndTime, true, true, true, true));
        }

        private class CameraSetting
        {
            public string Name { get; set; }
            public string Value { get; set; }
        }

        private class CameraInfo
        {
            public string Name { get; set; } = "Front door";
            public string ModelName { get; set; } = "Dome";
            public List<CameraSetting> Properties { get; set; } = new List<CameraSetting>
            {
                new CameraSetting { Name = "Username", Value = "viewer" },
                new CameraSetting { Name = "Password", Value = "secret" }
            };
        }

        private class TestCamera : ISCameraBase
        {
            /// <summary>
            /// A single instance is kept so the Exception handler can compare references against
            /// it.
            /// </summary>
            public ErrorArgs Error { get; } = new ErrorArgs();

            public override bool IsPTZSupported
            {
                // Returning true opens the PTZ paths that the base class skips.
                get { return true; }
            }

            public void RaiseAll()
            {
                OnVideoSetupInfo(this, new VideoStatusArgs("Setup"));
                OnStreaming(this, EventArgs.Empty);
                OnPTZAvailable(this, EventArgs.Empty);
                OnAutoDetectProgress(this, new AutoDetectProgressArgs(40, "Scanning"));
                OnAutoDetectionComplete(this, EventArgs.Empty);
                OnConnectionLost(this, EventArgs.Empty);
                OnException(this, Error);
            }
        }
    }
}
