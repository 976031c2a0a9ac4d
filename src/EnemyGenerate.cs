using System;

/// <summary>
/// Fills Battle.mEnemy with count enemies of random kinds, side by side right of the player, and
/// Battle.mHPBar with count + 1 bars, enemy i's at i + 1; MapEvent.BattleStart sets bar 0.
/// </summary>
class EnemyGenerate
{
    public static Random r = new Random();

    // 名前, 最大HP, 爆発
    private static string[] Name = { "スライム", "ゴブリン", "コウモリ", "ボム" };
    private static int[] MHP = { 60, 80, 50, 30 };
    private static bool[] Explosion = { false, false, false, true };

    public EnemyGenerate(int count)
    {
        Battle.mEnemy = new Character[count];
        Battle.mHPBar = new HPBar[count + 1];
        for (int i = 0; i < count; i++)
        {
            int kind = r.Next(Name.Length);
            int x = 480 + 130 * i;
            Battle.mEnemy[i] = new Character(Name[kind], 0, 0, MHP[kind], 0, 20, x, 200, 120, 120, Explosion[kind]);
            Battle.mHPBar[i + 1] = new HPBar(x, 180, MHP[kind], MHP[kind], 0, 0);
        }
    }
}
