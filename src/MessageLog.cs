/*
 * Draws the battle's command window from static state that KeyAction changes. It shows three
 * command rows with the mark at mMark_Y, then the skill list with its mark at mSkillIdx once a
 * skill is being chosen. While a target is picked, it adds a mark beside the enemy at
 * KeyAction.EnemyArrayNumber. Every list uses the same 45 px row step from 393.
 */
using System.Drawing;

/// <summary>
/// The command window at the bottom of the battle screen: Attack, Defense and Escape, the skill
/// list while mSkillChoice, and the mark at the chosen enemy while mEnemyChoice.
/// </summary>
class MessageLog : IDraw
{
    public const int Line = 45;
    public static string[] Command = { "攻撃", "防御", "逃げる" };

    public static bool mAttack = true;
    public static bool mDefense = false;
    public static bool mEscape = false;
    public static bool mSkillChoice = false;
    public static bool mEnemyChoice = false;

    /// <summary>
    /// The marks are strings that can be emptied to hide them: eight ticks into a battle, mMark is
    /// empty.
    /// </summary>
    public static string mMark = "▶";
    public static string mMark_SkillChoice = "▶";
    public static string mMark_EnemyChoice = "▶";
    public static int mMark_Y = 393;

    /// <summary>
    /// Unlike the flags, the skill index belongs to the instance and is reached through
    /// Battle.mMessageLog.
    /// </summary>
    public int mSkillIdx = 0;

    private Font f18 = new Font("Yu Gothic UI", 18);
    private SolidBrush sbWhite = new SolidBrush(Color.White);

    public void draw(Graphics g)
    {
        MenuCommand.Window(g, 20, 378, 200, 150);
        for (int i = 0; i < Command.Length; i++)
        {
            g.DrawString(Command[i], f18, sbWhite, 70, 393 + Line * i);
        }
        g.DrawString(mMark, f18, sbWhite, 35, mMark_Y);

        if (mSkillChoice)
        {
            MenuCommand.Window(g, 240, 378, 300, 150);
            for (int i = 0; i < SkillList.SkillNumberList.Length; i++)
            {
                g.DrawString(SkillList.SkillNumberList[i].Name, f18, sbWhite, 290, 393 + Line * i);
                g.DrawString("MP" + SkillList.SkillNumberList[i].MP, f18, sbWhite, 450, 393 + Line * i);
            }
            g.DrawString(mMark_SkillChoice, f18, sbWhite, 255, 393 + Line * mSkillIdx);
        }

        if (mEnemyChoice)
        {
            Character enemy = Battle.mEnemy[KeyAction.EnemyArrayNumber];
            // The mark sits 35 px left of the enemy and 45 px below its top.
            g.DrawString(mMark_EnemyChoice, f18, sbWhite, enemy.X - 35, enemy.Y + 45);
        }
    }
}
