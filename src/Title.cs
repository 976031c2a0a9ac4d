/*
 * Paints the title screen. A press of key 0 in Program.mDownKey, the Enter key in the tests,
 * leaves the title for the map, stopping the title track and looping the current map's track.
 */
using System.Drawing;

class Title
{
    private Font[] f = {
        new Font("Yu Gothic UI", 48)
       ,new Font("Yu Gothic UI", 18)};

    private SolidBrush sbBack = new SolidBrush(Color.FromArgb(20, 30, 70));
    private SolidBrush sbWhite = new SolidBrush(Color.White);
    private StringFormat center = new StringFormat { Alignment = StringAlignment.Center };

    //タイトル中のキー入力　Enterでマップへ
    public void KeyDown()
    {
        if (Program.mDownKey[0] == 1)
        {
            Program.TitleScene = false;
            Program.MapScene = true;
            Program.TitleMP.StopMP();
            Program.MapMP[Map.MapIdx].LoopPlayMP();
        }
    }

    public void Paint(Graphics g)
    {
        g.FillRectangle(sbBack, 0, 0, Program.WIDTH, Program.HEIGHT);
        // With StringAlignment.Center the x gives the text's middle, so both lines are centred on
        // the window.
        g.DrawString("RPG", f[0], sbWhite, Program.WIDTH / 2, 180, center);
        g.DrawString("Press Enter", f[1], sbWhite, Program.WIDTH / 2, 400, center);
    }
}
