/*
 * Event data for a finished ad: completion, call-to-action click and watch time.
 */
using System;

public class AdFinishedEventArgs : EventArgs
{
    public bool WasCallToActionClicked { get;  set; }

    public bool IsCompletedView { get;  set; }

    public double TimeWatched { get;  set; }
}
