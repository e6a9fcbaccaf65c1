using System;
using Xamarin.Forms;

namespace RALRIVEL
{
    /// <summary>
    /// Video player view. The platform renderer plays the Source and reports Duration and
    /// Position; the view raises UpdateStatus every 100 ms so pages can follow the progress.
    /// </summary>
    public class VideoPlayer : View, IVideoPlayerController
    {
        /// <summary>
        /// Raised every 100 ms while the player is in a page.
        /// </summary>
        public event EventHandler UpdateStatus;

        /// <summary>
        /// Raised for the renderer when the page asks to play, pause or stop.
        /// </summary>
        public event EventHandler PlayRequested;
        public event EventHandler PauseRequested;
        public event EventHandler StopRequested;

        public static readonly BindableProperty SourceProperty =
            BindableProperty.Create(nameof(Source), typeof(VideoSource), typeof(VideoPlayer), null);

        public static readonly BindableProperty StatusProperty =
            BindableProperty.Create(nameof(Status), typeof(VideoStatus), typeof(VideoPlayer), VideoStatus.NotReady);

        public static readonly BindableProperty DurationProperty =
            BindableProperty.Create(nameof(Duration), typeof(TimeSpan), typeof(VideoPlayer), new TimeSpan());

        public static readonly BindableProperty PositionProperty =
            BindableProperty.Create(nameof(Position), typeof(TimeSpan), typeof(VideoPlayer), new TimeSpan());

        public VideoPlayer()
        {
            // The timer stops once the player has left its page.
            Device.StartTimer(TimeSpan.FromMilliseconds(100), () =>
            {
                UpdateStatus?.Invoke(this, EventArgs.Empty);
                return Parent != null || Status == VideoStatus.Playing;
            });
        }

        /// <summary>
        /// Setting null clears the video; a new source resets the position.
        /// </summary>
        public VideoSource Source
        {
            get { return (VideoSource)GetValue(SourceProperty); }
            set
            {
                SetValue(SourceProperty, value);
                Position = new TimeSpan();
                Status = value == null ? VideoStatus.NotReady : VideoStatus.Paused;
            }
        }

        /// <summary>
        /// Set by the renderer and by Play, Pause and Stop.
        /// </summary>
        public VideoStatus Status
        {
            get { return (VideoStatus)GetValue(StatusProperty); }
            set { SetValue(StatusProperty, value); }
        }

        /// <summary>
        /// Length of the video, set by the renderer once it is loaded.
        /// </summary>
        public TimeSpan Duration
        {
            get { return (TimeSpan)GetValue(DurationProperty); }
            set { SetValue(DurationProperty, value); }
        }

        /// <summary>
        /// Played part of the video, set by the renderer.
        /// </summary>
        public TimeSpan Position
        {
            get { return (TimeSpan)GetValue(PositionProperty); }
            set { SetValue(PositionProperty, value); }
        }

        /// <summary>
        /// Plays the source; nothing happens without one.
        /// </summary>
        public void Play()
        {
            if (Source == null)
            {
                return;
            }
            Status = VideoStatus.Playing;
            PlayRequested?.Invoke(this, EventArgs.Empty);
        }

        public void Pause()
        {
            if (Status == VideoStatus.Playing)
            {
                Status = VideoStatus.Paused;
            }
            PauseRequested?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Stops and goes back to the start.
        /// </summary>
        public void Stop()
        {
            if (Source != null)
            {
                Status = VideoStatus.Paused;
            }
            Position = new TimeSpan();
            StopRequested?.Invoke(this, EventArgs.Empty);
        }
    }
}
