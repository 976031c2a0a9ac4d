/*
 * Draws a translucent grey band, HEIGHT − 300 tall and vertically centred, a full screen width
 * left of view until CurtainX slides it in.
 */
using System.Drawing;

class Result_Curtain : IDraw
{
    public static int CurtainX = 0;
    public SolidBrush CurtainSB = new SolidBrush(Color.FromArgb(150, 100, 100, 100));
    public void draw(Graphics g)
    {

        //カーテン
        g.FillRectangle(CurtainSB, (Program.WIDTH * -1) + CurtainX, Program.HEIGHT / 2 - ((Program.HEIGHT - 300) / 2), Program.WIDTH, (Program.HEIGHT - 300));
    }
}
