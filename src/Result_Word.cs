/*
 * Draws the battle outcome text chosen by the static Win, Lose and Escape flags, except on the
 * title. Each draw also stops the mark from blinking and pins the main mark to ▶.
 */
using System.Drawing;

class Result_Word : IDraw
{
    //Winが勝った時、Loseが負けた時の画面になる
    public static bool Win = false;
    public static bool Lose = false;
    public static bool Escape = false;

    //フォント
    private Font[] f = {
        new Font("Yu Gothic UI", 36)
       ,new Font("Yu Gothic UI", 64)};

    //色
    private SolidBrush sbBlack = new SolidBrush(Color.Black);

    public void draw(Graphics g)
    {
        if (!(Program.TitleScene))
        {
            // If several flags are set, Win takes priority over Lose, and Lose over Escape.
            if (Win)
            {
                g.DrawString("Win!", f[1], sbBlack, 350, 200);
                BattleEvent.MarkAnime_Flashing = false;
                MessageLog.mMark = "▶";
            }
            else if (Lose)
            {
                g.DrawString("Lose", f[1], sbBlack, 350, 200);
                BattleEvent.MarkAnime_Flashing = false;
                MessageLog.mMark = "▶";
            }
            else if (Escape)
            {
                g.DrawString("あなたは逃げました。", f[0], sbBlack, 120, 50);
                BattleEvent.MarkAnime_Flashing = false;
                MessageLog.mMark = "▶";
            }
        }
    }
}
