/*
 * Wraps one sound file in a WPF MediaPlayer. The file is opened up front at zero volume, and each
 * play call first restores the stored volume, so nothing is heard before a play.
 */
using System;
using System.Windows.Media;
using System.Windows.Forms;

class MediaMP
{
    public Uri _uri;
    private double _vol;
    private MediaPlayer m = new MediaPlayer();


    // mp3ファイルのアドレスを受ける
    public MediaMP(string uri, double vol)
    {
        _uri = new Uri("file:///" + Application.StartupPath + "/" + uri);
        _vol = vol;

        m.Volume = 0;
        m.Open(_uri);
    }

    public void PlayMP()
    {
        // Rewinding first makes every call restart the clip from the beginning, cutting off a play
        // still in progress.
        m.Volume = _vol;
        m.Position = TimeSpan.Zero;
        m.Play();

        Console.WriteLine("Playしたよ！");
    }

    public void LoopPlayMP()
    {
        Console.WriteLine("RoopPlayMP ST");
        m.MediaEnded += (sender, ea)
        => {
            MediaPlayer n = (MediaPlayer)sender;
            n.Position = TimeSpan.Zero;
            n.Play();
        };
        m.Volume = _vol;
        m.Play();
        Console.WriteLine("RoopPlayしたよ！");
    }

    public void PauseMP()
    {

    }

    public void StopMP()
    {
        m.Stop();
        Console.WriteLine("Stopしたよ！");
    }
}
