using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CaldaVan.CommonUtil;

namespace CaldaVan.VideoCommon
{
    /// <summary>
    /// VideoStatus Event Args
    /// </summary>
    public class VideoStatusArgs : EventArgs
    {
        public string Text { get; set; }

        /// <summary>
        /// Init constructor
        /// </summary>
        public VideoStatusArgs(string text)
        {
            Text = text;
        }

        /// <summary>
        /// Convert to string
        /// </summary>
        public override string ToString()
        {
            return "VideoStatus: " + Text;
        }
    }

    /// <summary>
    /// The progress event type
    /// </summary>
    public class AutoDetectProgressArgs : EventArgs
    {
        public int Percent { get; set; }
        public string Text { get; set; }

        /// <summary>
        /// Initial constructor
        /// </summary>
        public AutoDetectProgressArgs(int percent, string text)
        {
            Percent = percent;
            Text = text;
        }

        /// <summary>
        /// Convert to string method
        /// </summary>
        public override string ToString()
        {
            // Text comes before Percent, so a scan at 40 percent prints as "AutoDetectProgress:
            // Scanning: 40".
            return string.Format("AutoDetectProgress: {0}: {1}", Text, Percent);
        }
    }

    /// <summary>
    /// The base video camera class, meant to be derived
    /// </summary>
    public class ISCameraBase : IDisposable
    {
        #region Public Events

        /// <summary>
        /// Video event
        /// </summary>
        public event EventHandler<VideoStatusArgs> VideoStatus = (a, t) => { };
        /// <summary>
        /// Like every event here, this starts with an empty handler, so raising it with no
        /// subscribers never throws. Outside code cannot remove that handler.
        /// </summary>
        public event EventHandler<VideoStatusArgs> VideoSetupInfo = (a, t) => { };

        /// <summary>
        /// Streaming event
        /// </summary>
        public event EventHandler<EventArgs> Streaming = (a, t) => { };

        /// <summary>
        /// PTZ Available Listener
        /// </summary>
        public event EventHandler<EventArgs> PTZAvailable = (a, t) => { };

        /// <summary>
        /// Camera Auto Detect Progress
        /// </summary>
        public event EventHandler<AutoDetectProgressArgs> AutoDetectProgress = (a, t) => { };

        /// <summary>
        /// Camera Auto Detection Complete
        /// </summary>
        public event EventHandler<EventArgs> AutoDetectionComplete = (a, t) => { };

        /// <summary>
        /// Event with the current playback time
        /// </summary>
        public event EventHandler<TimeChangeEventArgs> PlaybackCurrentTimeChanged = (a, t) => { };

        /// <summary>
        /// Connection lost
        /// </summary>
        public event EventHandler ConnectionLost = (a, t) => { };

        /// <summary>
        /// Exception
        /// </summary>
        public event EventHandler<ErrorArgs> Exception = (a, t) => { };

        #endregion

        #region Private Methods

        public Type CameraType { get; set; }
        /// <summary>
        /// These reflection handles are cached for the current CameraType. ChangeCamera clears them
        /// when the camera object's type changes.
        /// </summary>
        public PropertyInfo PropertiesProperty { get; set; }
        public PropertyInfo NameProperty { get; set; }
        public PropertyInfo ValueProperty { get; set; }


        // AutoDetect
        public List<Dictionary<string, string>> AutoDetectedCameras;
        string _message;

        private bool disposed;

        #endregion

        #region Public Properties

        public object CameraInfo { get; set; }

        /// <summary>
        /// Display Name
        /// </summary>
        public virtual string CameraName { get; set; }

        /// <summary>
        /// Login User Name
        /// </summary>
        public virtual string UserName { get; set; }

        /// <summary>
        /// Login Password
        /// </summary>
        public virtual string Password { get; set; }

        /// <summary>
        /// Connected state of camera
        /// </summary>
        public virtual bool IsConnected { get; set; }

        /// <summary>
        /// PTZ Is Connected
        /// </summary>
        public virtual bool IsPTZConnected { get; set; }

        /// <summary>
        /// Recording state of camera
        /// </summary>
        public virtual bool IsRecording { get; set; }

        /// <summary>
        /// True if in archive, false if in live mode
        /// </summary>
        public virtual bool InPlaybackMode { get; set; }

        /// <summary>
        /// The control who is containing this object.
        /// </summary>
        public virtual object Parent { get; set; }

        public virtual DateTime PlaybackStartTime { get; set; }
        public virtual DateTime PlaybackEndTime { get; set; }
        public virtual DateTime PlaybackCurrentTime { get; set; }

        /// <summary>
        /// Videoviewer as Winforms
        /// </summary>
        public virtual Control VideoViewerWinForms { get; set; }

        /// <summary>
        /// Logging facility
        /// </summary>
        public LoggerBase Logger { get; set; }

        /// <summary>
        /// Every assignment raises VideoStatus, even when the value is unchanged or null.
        /// </summary>
        public string Message
        {
            get
            {
                return _message;
            }
            set
            {
                _message = value;
                this.OnVideoStatus(this, new VideoStatusArgs(value));
            }
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// Type.GetType with a name that has no assembly only searches the calling assembly and
        /// mscorlib. The fallback scans every assembly already loaded in the AppDomain. The result
        /// is null when no assembly has the type.
        /// </summary>
        public static Type GetTypeEx(string fullTypeName)
        {
            Type type = Type.GetType(fullTypeName);
            if (type == null)
            {
                type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(fullTypeName)).FirstOrDefault(t => t != null);
            }
            return type;
        }

        public static Type GetTypeFromName(string fullTypeName)
        {
            Type type = GetTypeEx(fullTypeName);
            if (type == null)
            {
                // If the type is not loaded yet, an assembly name is built by dropping the leading
                // prefix and the last dot-separated segment. ProductInfo is asked to load that
                // assembly and the lookup is retried once. A name with no dot left makes Substring
                // throw.
                var name = fullTypeName;
                if (name.StartsWith("CaldaVan."))
                    name = name.Substring(9);
                var pos = name.LastIndexOf(".");
                name = name.Substring(0, pos);
                ProductInfo.Current.LoadAssemblyFromName(name);
                type = GetTypeEx(fullTypeName);
            }

            return type;
        }

        public static ISCameraBase CreateDriver(string driverName, LoggerBase logger)
        {
            string typeName = driverName;
            // A short driver name is expanded by convention, so "Xyz" becomes
            // "CaldaVan.Xyz.Driver.XyzCamera".
            if (!typeName.StartsWith("CaldaVan"))
                typeName = "CaldaVan." + driverName + ".Driver." + driverName + "Camera";

            Type type = GetTypeFromName(typeName);
            if (type != null)
            {
                try
                {
                    // The driver type needs a constructor that accepts a LoggerBase.
                    // CreateInstance does not fill in optional parameters, so that argument must
                    // be matched explicitly.
                    ISCameraBase retval = Activator.CreateInstance(type, logger) as ISCameraBase;
                    retval.Init();
                    return retval;
                }
                catch (Exception ex)
                {
                    // A missing constructor, a type that is not an ISCameraBase, or an exception
                    // from Init all end here. The caller then gets null.
                    Console.WriteLine("Could not create type {0}, {1}", typeName, ex.ToString());
                }
            }

            return null;
        }

        #endregion

        #region Constructors

        public ISCameraBase(LoggerBase logger = null)
        {
            // These setters are virtual, so a derived override runs before the derived constructor
            // body has run.
            this.Logger = logger;
            this.CameraName = null;
            this.UserName = null;
            this.Password = null;
            this.InPlaybackMode = false;
            this.disposed = false;
        }

        ~ISCameraBase()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        #endregion

        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
            }
        }

        public string CameraProperty(string name)
        {
            if (this.CameraInfo != null)
            {

                var type = this.CameraInfo.GetType();
                // A direct property on the camera object is tried first, with spaces removed, so
                // "User Name" matches UserName.
                PropertyInfo property = type.GetProperty(name.Replace(" ", null));
                if (property != null)
                {
                    return Convert.ToString(property.GetValue(CameraInfo, null));
                }

                // Otherwise the Properties collection is searched, through PropertiesProperty, which
                // ChangeCamera sets. A camera object without that collection has no such items.
                foreach (object propInfo in (PropertiesProperty?.GetValue(CameraInfo, null) as System.Collections.IEnumerable) ?? new object[0])
                {
                    // Name and Value accessors are taken from the first element and reused for all
                    // later ones. So every element is expected to share that type.
                    if (NameProperty == null)
                    {
                        NameProperty = propInfo.GetType().GetProperty("Name");
                        ValueProperty = propInfo.GetType().GetProperty("Value");
                    }

                    string pName = string.Empty;
                    if (NameProperty != null)
                    {
                        pName = (string)NameProperty.GetValue(propInfo, null);
                    }
                    // This match is exact and case-sensitive, and it uses the name with its spaces
                    // kept.
                    if (pName == name)
                    {
                        string value = string.Empty;
                        if (ValueProperty != null)
                        {
                            value = (string)ValueProperty.GetValue(propInfo, null);
                        }
                        return value;
                    }
                }
            }
            // An empty string stands both for "not found" and for "no CameraInfo". Callers cannot
            // tell these apart from a stored empty value.
            return string.Empty;
        }

        #region Capability Flags

        /// <summary>
        /// Capability - PTZ Supported
        /// </summary>
        public virtual bool IsPTZSupported
        {
            get { return false; }
        }

        /// <summary>
        /// Capability - Add ability to Record
        /// </summary>
        public virtual bool IsRecordingSupported
        {
            get { return false; }
        }

        /// <summary>
        /// Capability - Add ability to Playback
        /// </summary>
        public virtual bool IsPlaybackSupported
        {
            get { return false; }
        }

        /// <summary>
        /// Capability - Audio Receive
        /// </summary>
        public virtual bool IsAudioReceiveSupported
        {
            get { return false; }
        }

        /// <summary>
        /// Capability - Audio Transmit
        /// </summary>
        public virtual bool IsAudioTransmitSupported
        {
            get { return false; }
        }

        /// <summary>
        /// Capability - Alarms
        /// </summary>
        public virtual bool IsAlarmsSupported
        {
            get { return false; }
        }

        #endregion

        #region Common functions

        /// <summary>
        /// Camera init
        /// </summary>
        public virtual void Init()
        {
        }

        /// <summary>
        /// Change Camera
        /// </summary>
        public virtual void ChangeCamera(object cameraInfo)
        {
            // The cached accessors stay valid only while the camera type is the same. A new type
            // forces them to be looked up again. A null cameraInfo throws here.
            if (this.CameraType != cameraInfo.GetType())
            {
                PropertiesProperty = cameraInfo.GetType().GetProperty("Properties");
                NameProperty = null;
                ValueProperty = null;
            }

            // CameraInfo and CameraType must be set before the CameraProperty calls below, which
            // read them.
            this.CameraInfo = cameraInfo;
            this.CameraType = cameraInfo.GetType();
            this.CameraName = null;
            PropertyInfo nameProperty = cameraInfo.GetType().GetProperty("Name");
            if (nameProperty != null)
            {
                this.CameraName = (string)nameProperty.GetValue(cameraInfo, null);
            }
            // These become an empty string, not null, when the camera object has no such setting.
            this.UserName = CameraProperty("Username");
            this.Password = CameraProperty("Password");
        }

        /// <summary>
        /// Change the size of the player and video
        /// </summary>
        /// <param name="size"></param>
        public virtual void ChangeSize(Size size)
        {
        }

        /// <summary>
        /// Change the location of the video
        /// </summary>
        /// <param name="point"></param>
        public virtual void ChangeLocation(Point point)
        {
        }

        /// <summary>
        /// Connect to camera using driver
        /// </summary>
        /// <param name="parent">The control who is containing this object.</param>
        public virtual bool Connect(object parent)
        {
            this.Parent = parent;
            this.InPlaybackMode = false;
            // The base version marks the camera connected without contacting it. Drivers override
            // this to do the actual connection.
            this.IsConnected = true;
            return this.IsConnected;
        }

        /// <summary>
        /// Reconnect to the camera if possible, 
        /// </summary>
        public virtual void Reconnect()
        {
        }

        /// <summary>
        /// Disconnect to camera using driver
        /// </summary>
        public virtual void Disconnect()
        {
            this.IsConnected = false;
        }

        /// <summary>
        /// Take a snapshot
        /// </summary>
        public virtual void Snapshot()
        {
        }

        /// <summary>
        /// Toggle recording the video. Note: needs to be connected
        /// </summary>
        public virtual void Record()
        {
        }

        /// <summary>
        /// Start getting a new video
        /// </summary>
        public virtual bool Start()
        {
            // By default, starting succeeds only when already connected.
            return IsConnected;
        }

        /// <summary>
        /// Pause getting a new video
        /// </summary>
        public virtual bool Stop()
        {
            return true;
        }

        /// <summary>
        /// Go to a live connection mode
        /// </summary>
        public virtual void Live()
        {
            // Nothing happens in live mode. From playback, the camera reconnects to the saved
            // Parent when needed and then restarts.
            if (InPlaybackMode)
            {
                if (!this.IsConnected)
                {
                    Connect(Parent);
                }
                Start();
                // The flag is cleared even if Start returned false.
                InPlaybackMode = false;
            }
        }

        #endregion

        #region Event Sinks

        /// <summary>
        /// Notification that we have a new camera message
        /// </summary>
        /// <param name="args"></param>
        protected void OnVideoStatus(object sender, VideoStatusArgs args)
        {
            this.VideoStatus(sender, args);
        }

        protected void OnVideoSetupInfo(object sender, VideoStatusArgs args)
        {
            this.VideoSetupInfo(sender, args);
        }

        /// <summary>
        /// We are now streaming
        /// </summary>
        /// <param name="args"></param>
        protected void OnStreaming(object sender, EventArgs args)
        {
            this.Streaming(sender, args);
        }

        #endregion

        #region PTZ Utility

        /// <summary>
        /// Connect to PTZ mode
        /// </summary>
        public virtual bool PTZConnect()
        {
            // Without PTZ support the flag is left alone, and its current value is returned.
            if (this.IsPTZSupported)
            {
                this.IsPTZConnected = true;
            }
            return this.IsPTZConnected;
        }

        /// <summary>
        /// Disconnect from PTZ mode
        /// </summary>
        public virtual void PTZDisconnect()
        {
            // PTZ state is only cleared when PTZ is supported.
            if (this.IsPTZSupported == true && this.IsPTZConnected == true)
            {
                this.IsPTZConnected = false;
            }
        }

        /// <summary>
        /// Send a PTZ Command
        /// </summary>
        /// <param name="ptzCommand"></param>
        public virtual void PTZ(PTZCommands ptzCommand, bool start)
        {
        }

        protected void OnPTZAvailable(object sender, EventArgs args)
        {
            this.PTZAvailable(sender, args);
        }

        /// <summary>
        /// Goto a preset position on PTZ cameras
        /// </summary>
        /// <param name="presetInfo">
        ///	<see cref="PTZPreset">PTZPreset</see>
        ///</param>
        public virtual void GoToPreset(string presetInfo)
        {
        }

        #endregion

        /// <summary>
        /// Auto detect format
        /// </summary>
        /// <param name="autoDetectParameters"></param>
        public virtual void AutoDetect(object autoDetectParameters)
        {
        }

        /// <summary>
        /// On auto detect progress event
        /// </summary>
        /// <param name="args"></param>
        protected void OnAutoDetectProgress(object sender, AutoDetectProgressArgs args)
        {
            this.AutoDetectProgress(sender, args);
        }

        /// <summary>
        /// Auto detection complete event
        /// </summary>
        /// <param name="args"></param>
        protected void OnAutoDetectionComplete(object sender, EventArgs args)
        {
            this.AutoDetectionComplete(sender, args);
        }

        #region Playback Utility

        /// <summary>
        /// Play the video
        /// </summary>
        public virtual void Play()
        {
        }

        /// <summary>
        /// Pause an archive
        /// </summary>
        public virtual void Pause()
        {
        }

        /// <summary>
        /// Play forward
        /// </summary>
        public virtual void Forward()
        {
        }

        /// <summary>
        /// Reverse the video
        /// </summary>
        public virtual void Reverse()
        {
        }

        /// <summary>
        /// Fast Foward the video
        /// </summary>
        public virtual void FastFoward()
        {
        }

        /// <summary>
        /// Play in reverse at a multiple of 2
        /// </summary>
        public virtual void FastReverse()
        {
        }

        /// <summary>
        /// Save the selected clip
        /// </summary>
        public virtual void SaveClip()
        {
        }

        /// <summary>
        /// Get system alarms
        /// </summary>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <param name="systemAlarms"></param>
        /// <param name="bookmarks"></param>
        /// <param name="events"></param>
        /// <param name="alarms"></param>
        public virtual List<VideoAlarm> GetAlarms(DateTime startTime, DateTime endTime, bool systemAlarms, bool bookmarks, bool events, bool alarms)
        {
            // The base version returns null rather than an empty list, so callers must check for
            // null.
            return null;
        }

        /// <summary>
        /// Get the current time
        /// </summary>
        public void OnPlaybackCurrentTimeChanged(object sender, TimeChangeEventArgs args)
        {
            // The window is moved only when the new time falls strictly outside it. Times equal to
            // either end keep the current range.
            if (DateTime.Compare(this.PlaybackStartTime, args.NewTime) > 0 || DateTime.Compare(args.NewTime, this.PlaybackEndTime) > 0)
            {
                // The window is recentred to four hours around the new time. A new time of 10:00
                // gives 08:00 to 12:00. It is updated before the event fires, so handlers see the
                // new range.
                this.PlaybackStartTime = args.NewTime.AddHours(-2);
                this.PlaybackEndTime = args.NewTime.AddHours(2);
            }
            this.PlaybackCurrentTimeChanged(sender, args);
        }

        /// <summary>
        /// Connection has been lost
        /// </summary>
        public void OnConnectionLost(object sender, EventArgs args)
        {
            this.ConnectionLost(sender, args);
        }

        #endregion

        /// <summary>
        /// Exception has occurred
        /// </summary>
        public void OnException(object sender, ErrorArgs args)
        {
            this.Exception(sender, args);
        }
    }

}
