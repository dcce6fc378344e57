/*
 * Event data that carries a time value from before and after a change.
 */
using System;


namespace CaldaVan.VideoCommon
{
    public class TimeChangeEventArgs:EventArgs
    {
        public DateTime OldTime { get; set; }
        public DateTime NewTime { get; set; }
    }
}
