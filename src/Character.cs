/*
 * Holds a battler's HP, MP, attack and place, and draws its picture with the shared explosion
 * picture over it. Damage applies a hit, refreshes the matching bar in Battle.mHPBar, restarts the
 * flash count and decides whether the battle ends. The player is told apart from the enemies by
 * reference, and enemy i's bar is read at index i + 1.
 */
using System;
using System.Drawing;
using System.Linq;

/// <summary>
/// The player or an enemy in battle, drawn from the picture named after it (name + ".png").
/// </summary>
class Character : IDraw
{
    /// <summary>
    /// One explosion picture shared by every character, drawn at that character's size while
    /// mExplosionImage is set.
    /// </summary>
    private static Bitmap mExplosion_BM = new Bitmap("Explosion.png");

    public int mHP, mMHP;
    public int mMP, mMMP;
    public int mAtk;
    public int X, Y;
    // 1 表示　0 非表示
    public int Image_S = 1;
    public bool mExplosion;
    public bool mExplosionImage = false;

    private Bitmap mImage;
    private int mWidth, mHeight;

    public Character(string name, int mp, int death, int mhp, int mmp, int atk, int x, int y, int width, int height, bool explosion)
    {
        mImage = new Bitmap(name + ".png");
        mMHP = mhp;
        mHP = mhp;
        mMMP = mmp;
        mMP = mmp;
        mAtk = atk;
        X = x;
        Y = y;
        mWidth = width;
        mHeight = height;
        mExplosion = explosion;
    }

    // HPを減らしてHPバーを更新し、点滅を始める。勝ち負けもここで決まる
    public void Damage(int damage)
    {
        bool player = this == Battle.mPlayer;
        if (player && MessageLog.mDefense)
        {
            // Integer halving while the Defense command is chosen: a hit of 25 becomes 12.
            damage /= 2;
        }
        // HP stops at 0, so a hit of 500 on 100 HP leaves 0.
        mHP = Math.Max(mHP - damage, 0);

        if (player)
        {
            Battle.mHPBar[0].BarHPupdate(mHP, mMP);
            BattleEvent.PlayerFlashNumber = 0;
            if (mHP == 0)
            {
                Result_Word.Lose = true;
                BattleEvent.BattleOver = true;
            }
        }
        else
        {
            Battle.mHPBar[Array.IndexOf(Battle.mEnemy, this) + 1].BarHPupdate(mHP, mMP);
            BattleEvent.EnemyFlashNumber = 0;
            // The win needs every enemy at 0 HP, whether it fell to this hit or earlier.
            if (Battle.mEnemy.All(e => e.mHP == 0))
            {
                Result_Word.Win = true;
                BattleEvent.BattleOver = true;
            }
        }
    }

    public void draw(Graphics g)
    {
        if (Image_S == 1)
        {
            g.DrawImage(mImage, X, Y, mWidth, mHeight);
        }
        if (mExplosionImage)
        {
            g.DrawImage(mExplosion_BM, X, Y, mWidth, mHeight);
        }
    }
}
