using System;
using System.Collections.Generic;
using CaldaVan.CommonUtil;

namespace CaldaVan.VideoCommon.Example
{
    /// <summary>
    /// A camera setting, as a viewer keeps it
    /// </summary>
    public class CameraSetting
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    /// <summary>
    /// A camera, as a viewer keeps it
    /// </summary>
    public class CameraInfo
    {
        public string Name { get; set; }
        public List<CameraSetting> Properties { get; set; }
    }

    /// <summary>
    /// Drives a camera as a video viewer does
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Creates the driver named by the first argument and runs it through a viewer's calls
        /// </summary>
        public static int Main(string[] args)
        {
            string driverName = args.Length > 0 ? args[0] : "CaldaVan.VideoCommon.ISCameraBase";
            ISCameraBase camera = ISCameraBase.CreateDriver(driverName, new LoggerBase());
            if (camera == null)
            {
                Console.WriteLine("No driver named {0}", driverName);
                return 1;
            }
            camera.VideoStatus += (sender, status) => Console.WriteLine(status);
            camera.PlaybackCurrentTimeChanged += (sender, time) => Console.WriteLine("Playback time: {0}", time.NewTime);

            camera.ChangeCamera(new CameraInfo
            {
                Name = "Front door",
                Properties = new List<CameraSetting>
                {
                    new CameraSetting { Name = "Username", Value = "viewer" },
                    new CameraSetting { Name = "Password", Value = "secret" }
                }
            });
            Console.WriteLine("Camera: {0}, user: {1}, password: {2}", camera.CameraName, camera.UserName, camera.Password);

            Console.WriteLine("Connected: {0}", camera.Connect(new object()));
            Console.WriteLine("Started: {0}", camera.Start());
            camera.Message = "Streaming";
            camera.OnPlaybackCurrentTimeChanged(camera, new TimeChangeEventArgs { NewTime = new DateTime(2026, 12, 13, 10, 0, 0) });
            Console.WriteLine("Playback window: {0} to {1}", camera.PlaybackStartTime, camera.PlaybackEndTime);
            Console.WriteLine("PTZ connected: {0}", camera.PTZConnect());
            camera.Disconnect();
            Console.WriteLine("Disconnected");
            return 0;
        }
    }
}
