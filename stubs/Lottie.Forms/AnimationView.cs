// Stand-in for the Lottie.Forms package (not served here): only the members the app calls.
// No frames are drawn: playing raises OnPlayAnimation, and an animation played a set number of
// times ends right after (OnFinishedAnimation); a repeating one plays on.
using System;
using Xamarin.Forms;

namespace Lottie.Forms
{
    public enum RepeatMode { Restart = 1, Reverse = 2 }

    public class AnimationView : View
    {
        // The animation: a file name (e.g. "upcscan.json") or its JSON text.
        public object Animation { get; set; }
        public bool AutoPlay { get; set; } = true;
        public RepeatMode RepeatMode { get; set; } = RepeatMode.Restart;
        // How many times the animation plays again after the first time; -1 repeats forever.
        public int RepeatCount { get; set; }
        public float Speed { get; set; } = 1;
        public float Progress { get; set; }
        public float MaxProgress { get; set; } = 1;
        public bool IsAnimating { get; private set; }

        public event EventHandler OnPlayAnimation;
        public event EventHandler OnFinishedAnimation;

        public void PlayAnimation()
        {
            IsAnimating = true;
            OnPlayAnimation?.Invoke(this, EventArgs.Empty);
            if (RepeatCount < 0)
                return;
            Device.BeginInvokeOnMainThread(() =>
            {
                IsAnimating = false;
                Progress = MaxProgress;
                OnFinishedAnimation?.Invoke(this, EventArgs.Empty);
            });
        }
    }
}
