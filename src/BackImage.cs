/*
 * Draws one picture stretched over the whole window as the battle's backdrop.
 */
using System.Drawing;

// バトルの背景
class BackImage : IDraw
{
    private Bitmap mImage = new Bitmap("BackImage.png");

    public void draw(Graphics g)
    {
        g.DrawImage(mImage, 0, 0, Program.WIDTH, Program.HEIGHT);
    }
}
