using Extensions;
using Interfaces;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace RALRIVEL
{
    /// <summary>
    /// Simplies using VideoPlayer by sotring Status and Duration
    /// </summary>
    public interface IVideoPlayerController
    {
        /// <summary>
        /// Holds both state and length so callers need not query the player itself.
        /// </summary>
        VideoStatus Status { get; set; }
        TimeSpan Duration { get; set; }

    }
    public enum VideoStatus
    {
        /// <summary>
        /// NotReady is the default value of the enum, so a new controller starts here until set
        /// otherwise.
        /// </summary>
        NotReady,
        Playing,
        Paused
    }
  
}
