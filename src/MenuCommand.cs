/*
 * Draws the map menu window with one row per ComList entry and a ▶ at ComIdx. While an entry's
 * Choose is set, it also draws that entry's status panel or skill panel beside the menu. Window is
 * shared with MessageLog, which draws the battle's command windows through it.
 */
using System;
using System.Drawing;

/// <summary>
/// The map menu, drawn while Program.MapMenuScene; Map.KeyDown moves ComIdx and opens and closes
/// the entries.
/// </summary>
class MenuCommand : IDraw
{
    public CommandList[] ComList = {
        new CommandList("ステータス", false)
       ,new CommandList("スキル", false)
    };
    public int ComIdx = 0;

    private Font f14 = new Font("Yu Gothic UI", 14);
    /// <summary>
    /// An alpha of 220 out of 255 lets the map show faintly through the window.
    /// </summary>
    private static SolidBrush sbWindow = new SolidBrush(Color.FromArgb(220, 20, 30, 80));
    private static Pen pWhite = new Pen(Color.White, 2);
    private SolidBrush sbWhite = new SolidBrush(Color.White);

    public void draw(Graphics g)
    {
        // The height grows 35 px per entry: two entries give 30 + 70 = 100.
        Window(g, 30, 70, 180, 30 + 35 * ComList.Length);
        for (int i = 0; i < ComList.Length; i++)
        {
            g.DrawString(ComList[i].Word, f14, sbWhite, 70, 85 + 35 * i);
        }
        g.DrawString("▶", f14, sbWhite, 45, 85 + 35 * ComIdx);

        if (ComList[0].Choose)
        {
            Window(g, 230, 70, 260, 65);
            g.DrawString("HP " + Map.HP + " / " + Map.MHP, f14, sbWhite, 250, 85);
        }
        if (ComList[1].Choose)
        {
            Window(g, 230, 70, 260, 30 + 35 * SkillList.SkillNumberList.Length);
            for (int i = 0; i < SkillList.SkillNumberList.Length; i++)
            {
                g.DrawString(SkillList.SkillNumberList[i].Name, f14, sbWhite, 250, 85 + 35 * i);
                g.DrawString("MP " + SkillList.SkillNumberList[i].MP, f14, sbWhite, 400, 85 + 35 * i);
            }
        }
    }

    // The window frame of the map menu and of the battle's command window.
    public static void Window(Graphics g, int x, int y, int width, int height)
    {
        // The outline is drawn after the fill, so the 2 px border stays on top.
        g.FillRectangle(sbWindow, x, y, width, height);
        g.DrawRectangle(pWhite, x, y, width, height);
    }
}
