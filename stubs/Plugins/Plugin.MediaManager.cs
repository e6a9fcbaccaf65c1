// Stand-in for the Plugin.MediaManager package (not served here): only the members the app calls,
// for both facades the app uses: 0.x (namespace Plugin.MediaManager, 003 SlidePage) and 1.x
// (namespace MediaManager, 004 SlidePage). Nothing is heard: playing records the url and the state;
// the device ends the current item with Finish().
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Plugin.MediaManager.Abstractions.Enums
{
    public enum MediaFileType { Other, Audio, Video }
    public enum MediaPlayerStatus { Stopped, Paused, Playing, Loading, Buffering, Failed }
}

namespace Plugin.MediaManager.Abstractions.EventArguments
{
    public class MediaFinishedEventArgs : EventArgs
    {
        public MediaFinishedEventArgs(string url) { Url = url; }
        public string Url { get; }
    }

    public class MediaFailedEventArgs : EventArgs
    {
        public MediaFailedEventArgs(string description) { Description = description; }
        public string Description { get; }
    }

    public class PlayingChangedEventArgs : EventArgs
    {
        public PlayingChangedEventArgs(double progress, TimeSpan position, TimeSpan duration)
        {
            Progress = progress;
            Position = position;
            Duration = duration;
        }
        public double Progress { get; }
        public TimeSpan Position { get; }
        public TimeSpan Duration { get; }
    }
}

namespace Plugin.MediaManager.Abstractions
{
    using Plugin.MediaManager.Abstractions.Enums;

    public interface IPlaybackController
    {
        Task Play();
        Task Pause();
        Task Stop();
    }

    public interface IAudioPlayer
    {
        MediaPlayerStatus Status { get; }
    }
}

namespace Plugin.MediaManager
{
    using Plugin.MediaManager.Abstractions;
    using Plugin.MediaManager.Abstractions.Enums;
    using Plugin.MediaManager.Abstractions.EventArguments;

    public static class CrossMediaManager
    {
        public static MediaManagerImplementation Current { get; } = new MediaManagerImplementation();
    }

    public class MediaManagerImplementation : IPlaybackController, IAudioPlayer
    {
        public string CurrentUrl { get; private set; }
        public MediaFileType CurrentFileType { get; private set; }
        public MediaPlayerStatus Status { get; private set; } = MediaPlayerStatus.Stopped;

        public IPlaybackController PlaybackController => this;
        public IAudioPlayer AudioPlayer => this;
        public List<string> MediaQueue { get; } = new List<string>();

        public event EventHandler<MediaFinishedEventArgs> MediaFinished;
        public event EventHandler<PlayingChangedEventArgs> PlayingChanged;
#pragma warning disable CS0067 // nothing fails to play on this device
        public event EventHandler<MediaFailedEventArgs> MediaFailed;
#pragma warning restore CS0067

        public Task Play(string url, MediaFileType fileType = MediaFileType.Other)
        {
            CurrentUrl = url;
            CurrentFileType = fileType;
            MediaQueue.Add(url);
            return Play();
        }

        public Task Play()
        {
            // Status goes straight to Playing, with no Loading or Buffering step as in the plugin,
            // or stays Stopped when no url was ever given.
            Status = CurrentUrl == null ? MediaPlayerStatus.Stopped : MediaPlayerStatus.Playing;
            return Task.CompletedTask;
        }

        public Task Pause()
        {
            if (Status == MediaPlayerStatus.Playing)
                Status = MediaPlayerStatus.Paused;
            return Task.CompletedTask;
        }

        public Task Stop()
        {
            Status = MediaPlayerStatus.Stopped;
            return Task.CompletedTask;
        }

        // The device ends the item being played, as if it had played to its end.
        public void Finish()
        {
            if (CurrentUrl == null)
                return;
            Status = MediaPlayerStatus.Stopped;
            // PlayingChanged fires only here, once, with progress 100 and zero position and
            // duration. The 0.x plugin raises it repeatedly while media plays, with real times.
            PlayingChanged?.Invoke(this, new PlayingChangedEventArgs(100, TimeSpan.Zero, TimeSpan.Zero));
            MediaFinished?.Invoke(this, new MediaFinishedEventArgs(CurrentUrl));
        }
    }
}

namespace MediaManager.Player
{
    public enum MediaPlayerState { Stopped, Loading, Buffering, Playing, Paused, Failed }

    public interface IMediaPlayer
    {
        Task Play();
        Task Pause();
        Task Stop();
    }
}

namespace MediaManager.Media
{
    public class MediaItemEventArgs : EventArgs
    {
        public MediaItemEventArgs(string url) { Url = url; }
        public string Url { get; }
    }

    public class MediaItemFailedEventArgs : MediaItemEventArgs
    {
        public MediaItemFailedEventArgs(string url, string message) : base(url) { Message = message; }
        public string Message { get; }
    }
}

namespace MediaManager.Playback
{
    public class PositionChangedEventArgs : EventArgs
    {
        public PositionChangedEventArgs(TimeSpan position) { Position = position; }
        public TimeSpan Position { get; }
    }
}

namespace MediaManager
{
    using MediaManager.Media;
    using MediaManager.Playback;
    using MediaManager.Player;

    public static class CrossMediaManager
    {
        public static MediaManagerImplementation Current { get; } = new MediaManagerImplementation();
    }

    public static class MediaManagerExtensions
    {
        // Android's MainActivity calls Init(Current, this): nothing to set up here.
        public static void Init(this MediaManagerImplementation mediaManager, object activity) { }
    }

    public class MediaManagerImplementation : IMediaPlayer
    {
        public string CurrentUrl { get; private set; }
        public MediaPlayerState State { get; private set; } = MediaPlayerState.Stopped;
        public TimeSpan Position { get; private set; }
        /// <summary>
        /// Duration is never assigned, so it stays zero, while the 1.x plugin reads it from the
        /// media once loaded.
        /// </summary>
        public TimeSpan Duration { get; private set; }

        public IMediaPlayer MediaPlayer => this;
        public List<string> Queue { get; } = new List<string>();

        public event EventHandler<MediaItemEventArgs> MediaItemFinished;
#pragma warning disable CS0067 // nothing fails to play, and no position moves, on this device
        public event EventHandler<MediaItemFailedEventArgs> MediaItemFailed;
        public event EventHandler<PositionChangedEventArgs> PositionChanged;
#pragma warning restore CS0067

        public Task Play(string uri)
        {
            CurrentUrl = uri;
            Position = TimeSpan.Zero;
            Queue.Add(uri);
            return Play();
        }

        public Task Play()
        {
            State = CurrentUrl == null ? MediaPlayerState.Stopped : MediaPlayerState.Playing;
            return Task.CompletedTask;
        }

        public Task Pause()
        {
            if (State == MediaPlayerState.Playing)
                State = MediaPlayerState.Paused;
            return Task.CompletedTask;
        }

        public Task Stop()
        {
            State = MediaPlayerState.Stopped;
            Position = TimeSpan.Zero;
            return Task.CompletedTask;
        }

        // The device ends the item being played, as if it had played to its end.
        public void Finish()
        {
            if (CurrentUrl == null)
                return;
            State = MediaPlayerState.Stopped;
            MediaItemFinished?.Invoke(this, new MediaItemEventArgs(CurrentUrl));
        }
    }
}
