namespace CaldaVan.VideoCommon
{
    /// <summary>
    /// Members have no explicit values, so they number from 0 in declaration order. Inserting or
    /// reordering a member shifts the value of every later one, which breaks anything holding these
    /// as integers.
    /// </summary>
    public enum PTZCommands
    {
        /// <summary>
        ///  Tilt up - moves the camera vertically upward.
        /// </summary>
        PTZUp,
        /// <summary>
        /// Tilt down - moves the camera vertically downward.
        /// </summary>
        PTZDown,
        /// <summary>
        /// Pan left - moves the camera horizontally to the left.
        /// </summary>
        PTZLeft,
        /// <summary>
        /// Pan right - moves the camera horizontally to the right.
        /// </summary>
        PTZRight,
        /// <summary>
        /// Move diagonally up/left - moves the camera diagonally to the up/left. 
        /// This command is not available when the camera is mounted upside down -
        /// use ptzdownleft instead.
        /// </summary>
        PTZUpLeft,
        /// <summary>
        /// Move diagonally up/right - moves the camera diagonally to the up/right.
        /// This command is not available when the camera is mounted upside down -
        /// use ptzdownright instead.
        /// </summary>
        PTZUpRight,
        /// <summary>
        /// Move diagonally down/left - moves the camera diagonally down/left.
        /// This command is not available when the camera is mounted upside down -
        /// use ptzupleft instead.
        /// </summary>
        PTZDownLeft,
        /// <summary>
        /// Move diagonally down/right - moves the camera diagonally down/right.
        /// This command is not available when the camera is mounted upside down -
        /// use ptzupright instead.
        /// </summary>
        PTZDownRight,
        /// <summary>
        /// Center (move to home position) - centers the camera.
        /// </summary>
        PTZHome,
        /// <summary>
        /// Increases the camera pan/tilt speed by one increment.
        /// </summary>
        PTZSpeedUp,
        /// <summary>
        /// Decreases the camera pan/tilt speed by one increment.
        /// </summary>
        PTZSpeedDown,
        /// <summary>
        /// Focus in - moves the camera lens to a mode similar to a zoom-in to limit the field of view.
        /// </summary>
        ZoomIn,
        /// <summary>
        /// Focus out - moves the camera lens to a mode similar to a zoom-out to widen the field of view.
        /// </summary>
        ZoomOut,
        /// <summary>
        /// Increases the camera zoom speed by one increment.
        /// </summary>
        ZoomSpeedUp,
        /// <summary>
        /// Decreases the camera zoom speed  by one increment.
        /// </summary>
        ZoomSpeedDown,
        /// <summary>
        /// Focus near - moves the camera focal point to the right and closer to the lens - sharpening the
        ///  image of an object further away.
        /// </summary>
        FocusNear,
        /// <summary>
        /// Focus far - moves the camera focal point to the left and further from the lens - sharpening the
        /// image of an object nearer away.
        /// </summary>
        FocusFar,
        /// <summary>
        /// Increases the camera focus speed by one increment.
        /// </summary>
        FocusSpeedUp,
        /// <summary>
        /// Decreases the camera focus speed by one increment.
        /// </summary>
        FocusSpeedDown,
        /// <summary>
        /// Open iris - widens the opening of the lens diaphragm, which limits the amount of light falling on the aperature.
        /// </summary>
        IrisOpen,
        /// <summary>
        /// Close iris - narrows the opening of the lens diaphragm, which limits the amount of light falling on the aperature.
        /// </summary>
        IrisClose,

        /// <summary>
        /// Increment iris speed one increment.
        /// </summary>
        IrisSpeedUp,
        /// <summary>
        /// Decrement iris speed one increment.
        /// </summary>
        IrisSpeedDown,


    }


    /// <summary>
    /// Mixes alarm kinds with bookmarks, so a value here does not always mean an alarm was raised.
    /// </summary>
    public enum VideoAlarmType
    {
        /// <summary>
        /// Pinned to 0, so default(VideoAlarmType) and an uninitialised field both read as
        /// SystemAlarm.
        /// </summary>
        SystemAlarm = 0,
        /// <summary>
        /// Unnumbered members follow on from SystemAlarm as 1, 2 and 3. Adding a member anywhere
        /// but the end renumbers the ones after it.
        /// </summary>
        Bookmark,
        Event,
        /// <summary>
        /// New members belong after this one so the existing values stay unchanged.
        /// </summary>
        Alarm        
    }
}
