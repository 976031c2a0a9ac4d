/*
 * Holds the battle's shared state in static fields and drives it once per timer tick. KeyDown
 * first advances the animation and turn events. Then, only on the player's turn and before any
 * result, it turns fresh key presses into KeyAction's menu actions. Paint draws the registered
 * parts in list order, so later entries cover earlier ones.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

class Battle
{
    //インスタンス
    private Title mTitle = new Title();
    private BackImage mBackImage = new BackImage();
    private KeyAction mKeyAction = new KeyAction();
    private Random r = new Random();

    //敵と主人公
    public static Character mPlayer;
    public static Character[] mEnemy;

    /// <summary>
    /// Index 0 is the player's bar and enemy i uses index i + 1, as the flash and reset code index
    /// them.
    /// </summary>
    public static HPBar[] mHPBar;

    //メッセージリストと描画用リスト
    public static MessageLog mMessageLog = new MessageLog();
    public static List<IDraw> mBattleDraw = new List<IDraw>();

    //ターン
    public static bool PlayerTurn = true;
    public static bool EndTurn = false;
    public static bool PlayerAttack = false;

    //Actionを一塊にする
    private Action mAct_Enter;
    private Action mAct_Up;
    private Action mAct_Down;

    public Battle()
    {
        //主人公
        mPlayer = new Character(
            "プレイヤー", // 名前
            3, // MP消費
            1, // 死亡旗
            Program.Player_MHP, // 最大HP
            100, // 最大MP
            20, // 攻撃
            180, // X座標
            170, // Y座標
            128, // 画像幅
            192, // 画像高さ
            false // 爆発画像
        );

        mAct_Enter = mKeyAction.EnterAct;
        mAct_Up = mKeyAction.UpAct;
        mAct_Down = mKeyAction.DownAct;

        // Order matters: background at index 0 and player at index 1 are drawn first, and the
        // result cleanup removes a range starting at index 2.
        mBattleDraw.Add(mBackImage);
        mBattleDraw.Add(mPlayer);
        mBattleDraw.Add(mMessageLog);
    }

    //バトル中のキー入力
    public void KeyDown()
    {

        BattleEvent_Management.BattleEvents();

        if (Program.BattleScene)
        {
            if (Result_Word.Escape || Result_Word.Win || Result_Word.Lose || !(PlayerTurn))
            {
                return;
            }

            // A value of exactly 1 means the key went down since the last tick; onTimer bumps held
            // keys past 1, so holding a key fires once.
            if (Program.mDownKey[0] == 1)
            {
                Program.WindowOpenMP.PlayMP();
                mAct_Enter();
            }

            if (Program.mDownKey[1] == 1)
            {
                Program.WindowMoveMP.PlayMP();
                mAct_Up();
                // Restarting the blink counter delays the next mark toggle by a full interval
                // after the cursor moves.
                BattleEvent_Management.MarkAnime_Count = 0;
            }

            if (Program.mDownKey[3] == 1)
            {
                Program.WindowMoveMP.PlayMP();
                mAct_Down();
                BattleEvent_Management.MarkAnime_Count = 0;
            }
        }
    }

    public void Paint(Graphics g)
    {
        foreach (IDraw j in mBattleDraw)
        {
            j.draw(g);
        }
    }
}
