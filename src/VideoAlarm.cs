using System;
using System.Drawing;

namespace CaldaVan.VideoCommon
{
    /// <summary>
    /// Extracted Video Alarm from Archive
    /// </summary>
    public class VideoAlarm
    {
        /// <summary>
        /// Alarm Type
        /// </summary>
        public VideoAlarmType AlarmType { get; set; }

        /// <summary>
        /// Alarm Description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Alarm Start Time
        /// </summary>
        public DateTime StartTime { get; set; }

        /// <summary>
        /// Alarm End Time
        /// </summary>
        public DateTime EndTime { get; set; }

        /// <summary>
        /// Alarm Rectangle
        /// </summary>
        public Rectangle Rect { get; set; }

        /// <summary>
        /// Start as string
        /// </summary>
        public string Start
        {
            // HH is a 24-hour clock, so 2 PM shows as 14. The "/" and ":" are replaced by the
            // current culture's date and time separators.
            get { return StartTime.ToString("MM/dd/yyyy HH:mm:ss"); }
        }

        /// <summary>
        /// End as string
        /// </summary>
        public string End
        {
            get { return EndTime.ToString("MM/dd/yyyy HH:mm:ss"); }
        }


        /// <summary>
        /// Initialize our Alarm
        /// </summary>
        /// <param name="alarmType"></param>
        /// <param name="description"></param>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        public VideoAlarm(VideoAlarmType alarmType, string description, DateTime startTime, DateTime endTime)
        {
            // The constructor does not check that EndTime is after StartTime. Rect is not set here
            // and stays Rectangle.Empty until assigned.
            AlarmType = alarmType;
            Description = description;
            StartTime = startTime;
            EndTime = endTime;
        }
    }
}
