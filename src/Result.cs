/*
 * Runs the result screen after a battle. TimerEvent counts ticks to time the result voice and the
 * sliding curtain, and ends the screen through ResultEvent when Enter is pressed. Paint draws the
 * text, then the curtain over it.
 */
using System;
using System.Drawing;
using System.Collections.Generic;

class Result
{
    //インスタンス
    private Result_Word mResult_Word = new Result_Word();
    private Result_Curtain mResult_Curtain = new Result_Curtain();

    //リスト
    public static List<IDraw> mResultDraw = new List<IDraw>();

    bool END = false;
    int tickCount = 0;

    public Result()
    {
        mResultDraw.Add(mResult_Word);
        mResultDraw.Add(mResult_Curtain);
    }


    //各動きはここに入れるようにする
    public void TimerEvent()
    {

        if (Program.mDownKey[0] == 1 && !(Program.BattleScene))
        {
            END = true;
        }

        // Tick 20 is one second in: a win plays the win voice, while a loss or escape shares the
        // other voice.
        if (tickCount == 20 && Result_Word.Win)
        {
            Program.BattleWinVoiceMP.PlayMP();
        }
        else if (tickCount == 20 && (Result_Word.Lose || Result_Word.Escape))
        {
            Program.BattleEscapeVoiceMP.PlayMP();
        }

        // From tick 40 the curtain moves 45 px per tick, reaching 900 and full cover after 20
        // ticks.
        if (tickCount >= 40)
        {
            Console.WriteLine("右行ったよ！");
            if (Result_Curtain.CurtainX < Program.WIDTH)
            {
                Result_Curtain.CurtainX += 45;
            }
        }

        tickCount++;

        if (END)
        {
            ResultEvent.ResultEND();
            tickCount = 0;
            END = false;
        }
    }

    public void Paint(Graphics g)
    {
        foreach (IDraw j in mResultDraw)
        {
            j.draw(g);
        }
    }
}
