// Stand-in for WPF's sound device, System.Windows.Media.MediaPlayer (PresentationCore), which does
// not exist under Mono. It keeps only what src/MediaMP.cs uses and plays no sound, so MediaEnded
// never fires: no media ever runs to its end.
using System;

namespace System.Windows.Media
{
    class MediaPlayer
    {
        public double Volume { get; set; }
        public TimeSpan Position { get; set; }

#pragma warning disable 67
        public event EventHandler MediaEnded;
#pragma warning restore 67

        public void Open(Uri source)
        {
            Position = TimeSpan.Zero;
        }

        public void Play()
        {
        }

        public void Stop()
        {
            Position = TimeSpan.Zero;
        }
    }
}
