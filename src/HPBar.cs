/*
 * Draws a grey track with a green HP fill and, below it, a blue MP fill, each as long as the
 * current value's share of its max. BarHPupdate only stores the values that draw reads.
 */
using System.Drawing;

/// <summary>
/// A character's HP bar, with its MP bar below it where the max MP is above 0.
/// </summary>
class HPBar : IDraw
{
    private const int Width = 120;
    private static SolidBrush sbBack = new SolidBrush(Color.FromArgb(60, 60, 60));
    private static SolidBrush sbHP = new SolidBrush(Color.FromArgb(120, 200, 50));
    private static SolidBrush sbMP = new SolidBrush(Color.FromArgb(60, 120, 230));

    // 1 表示　0 非表示
    public int Image_S = 1;

    private int X, Y;
    private int mMHP, mHP, mMMP, mMP;

    public HPBar(int x, int y, int mhp, int hp, int mmp, int mp)
    {
        X = x;
        Y = y;
        mMHP = mhp;
        mMMP = mmp;
        BarHPupdate(hp, mp);
    }

    public void BarHPupdate(int hp, int mp)
    {
        mHP = hp;
        mMP = mp;
    }

    public void draw(Graphics g)
    {
        if (Image_S != 1)
        {
            return;
        }
        g.FillRectangle(sbBack, X, Y, Width, 6);
        // Multiplying before dividing keeps the share in integers: 40 of 60 HP gives 120 * 40 / 60
        // = 80 px.
        g.FillRectangle(sbHP, X, Y, Width * mHP / mMHP, 6);
        if (mMMP > 0)
        {
            g.FillRectangle(sbBack, X, Y + 9, Width, 6);
            g.FillRectangle(sbMP, X, Y + 9, Width * mMP / mMMP, 6);
        }
    }
}
