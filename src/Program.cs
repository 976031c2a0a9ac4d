/*
 * Hosts the game in a WinForms window: a 50 ms timer drives everything, key events update press
 * counters, and paints go through a fixed 900×600 off-screen bitmap scaled to the window. Static
 * scene flags pick which of the title, map, battle and result objects is updated each tick and
 * which are drawn. Several can be drawn at once, so the result overlay sits over the still-drawn
 * battle. Sounds are MediaMP objects held in static fields and used by the other classes. While
 * map HP is at or below zero, ProgramTimer's death countdown replaces the normal update.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

class Program : Form {

    // コンストラクタ
    public Program() {

        ClientSize = new Size(WIDTH, HEIGHT);
        DoubleBuffered = true;

        // 50 ms gives 20 ticks per second; the counters in the battle and result code count these
        // ticks.
        tm.Interval = 50;
        tm.Tick += new EventHandler(timer);
        tm.Start();

        //タイトルBGM再生
        TitleMP.LoopPlayMP();

        Console.WriteLine(EnemyDamageMP._uri);
    }
    //一定時間ごとに呼ばれるメソッド
    private void timer(object sender, EventArgs e) {

        //通知チェック
        Console.WriteLine(tickCount);
        if (tickCount == 20)
        {
            Console.WriteLine("1秒");
            tickCount = 0;
        }

        //通知チェック　おわり
        tickCount++;

        // Once map HP drops to 0 or below, DeathFlag latches the death state: the map music is
        // stopped only on the first such tick, and onTimer is skipped until ProgramTimer clears
        // the flag.
        if ((Map.HP <= 0 || ProgramTimer.DeathFlag))
        {
            if (!ProgramTimer.DeathFlag)
            {
                ProgramTimer.DeathFlag = true;
                MapMP[Map.MapIdx].StopMP();
            }
            ProgramTimer.Timer_Tick();
            Invalidate();
        } else {
            onTimer();
            //画面更新
            Invalidate();
        }
    }

    //キー入力
    protected override void OnKeyDown(KeyEventArgs e) {

        // Each press adds 1 and key auto-repeat keeps adding, so a value of 1 marks a press not
        // yet seen by a tick. Index 0 Return, 1 Up, 2 Left, 3 Down, 4 Right, 5 Space, 6 Shift.
        if (Keys.Equals(e.KeyCode, Keys.Return))
        {
            mDownKey[0]++;
        }

        if (Keys.Equals(e.KeyCode, Keys.Up))
        {
            mDownKey[1]++;
        }

        if (Keys.Equals(e.KeyCode, Keys.Left))
        {
            mDownKey[2]++;
        }

        if (Keys.Equals(e.KeyCode, Keys.Down))
        {
            mDownKey[3]++;
        }

        if (Keys.Equals(e.KeyCode, Keys.Right))
        {
            mDownKey[4]++;
        }

        if (Keys.Equals(e.KeyCode, Keys.Space))
        {
            mDownKey[5]++;
        }

        if (Keys.Equals(e.KeyCode, Keys.ShiftKey))
        {
            mDownKey[6]++;
        }
    }

    //キーを離した時に呼ばれる
    protected override void OnKeyUp(KeyEventArgs e) {

        //入力文字無効化
        if (Keys.Equals(e.KeyCode, Keys.Return))
        {
            // Releasing a key returns its counter to 0, so the next press counts as fresh again.
            mDownKey[0] = 0;
        }

        if (Keys.Equals(e.KeyCode, Keys.Up))
        {
            mDownKey[1] = 0;
        }

        if (Keys.Equals(e.KeyCode, Keys.Left))
        {
            mDownKey[2] = 0;
        }

        if (Keys.Equals(e.KeyCode, Keys.Down))
        {
            mDownKey[3] = 0;
        }

        if (Keys.Equals(e.KeyCode, Keys.Right))
        {
            mDownKey[4] = 0;
        }

        if (Keys.Equals(e.KeyCode, Keys.Space))
        {
            mDownKey[5] = 0;
        }

        if (Keys.Equals(e.KeyCode, Keys.ShiftKey))
        {
            mDownKey[6] = 0;
        }
    }

    //再描画
    protected override void OnPaint(PaintEventArgs e) {
        //mScreenに書いてから、画面にDrawImageで描く
        Graphics g = Graphics.FromImage(mScreen);

        //このゲームに必要なものを全部書く

        if (Map.HP <= 0)
        {
            // While dead nothing is drawn, so the form shows no new frame until HP is restored.
            g.Dispose();
            return;
        }

        // Scenes are painted onto the white background in this order, so the result overlay ends
        // up above the battle.
        g.FillRectangle(sbWhite, 0, 0, WIDTH, HEIGHT);

        if (TitleScene)
        {
            mTitle.Paint(g);
        }

        if (MapScene)
        {
            mMap.Paint(g);
        }

        if (BattleScene || BattleDrawing)
        {
            mBattle.Paint(g);
        }

        if (ResultScene)
        {
            mResult.Paint(g);
        }
        g.Dispose();

        // The largest scale that fits both axes keeps the 3:2 aspect and centres the image; e.g. a
        // 1800×900 client gives scale 1.5 and a 1350×900 image at x 225, y 0.
        float scale = Math.Min((float)ClientSize.Width / WIDTH, (float)ClientSize.Height / HEIGHT);
        e.Graphics.DrawImage(mScreen,
                             (ClientSize.Width / 2 - WIDTH * scale / 2),  // 左上X座標
                             (ClientSize.Height / 2 - HEIGHT * scale / 2),// 左上Y座標
                             (WIDTH * scale),                  // 幅
                             (HEIGHT * scale));                // 高さ
    }

    ///<summary>
    ///サイズが変わった際の処理
    ///</summary>
    protected override void OnSizeChanged(EventArgs e) {
        Invalidate();
    }

    public void onTimer() {
        //シーンごとに処理をわける

        if (TitleScene)
        {
            // While the title is showing, map HP and the player's HP and MP are refilled every
            // tick, so a new game starts at full strength.
            mTitle.KeyDown();

            //タイトルにもどったら主人公のHPを最大に戻して、そのあと残りHPをここで渡す
            Map.HP = Player_MHP;
            Battle.mPlayer.mHP = Player_MHP;
            Battle.mPlayer.mMP = Battle.mPlayer.mMMP;

        } else if (MapScene || RepetitionMove)
        {
            Map.KeyDown();

        } else if (BattleScene)
        {
            // BattleScene is checked before ResultScene: during the 40-tick end countdown both are
            // set, and the battle events must keep running for BattleEND to fire.
            mBattle.KeyDown();

        } else if (ResultScene)
        {
            mResult.TimerEvent();
        }

        // Held keys move past 1 after their first tick, so the ==1 checks react once per press;
        // released keys stay at 0.
        for (int i = 0; i < mDownKey.Length; i++)
        {
            if (mDownKey[i] > 0)
            {
                mDownKey[i]++;
            }
        }

        Invalidate();
    }




    //メインメソッド
    public static void Main() {
        Application.Run(new Program());
    }

    //インスタンス
    public Title mTitle = new Title();
    /// <summary>
    /// Constructing Battle here sets the static Battle.mPlayer that onTimer's title branch uses
    /// from the first tick.
    /// </summary>
    public Battle mBattle = new Battle();
    public Map mMap = new Map();
    public Result mResult = new Result();
    public MapResource mMapRes = new MapResource();

    public static MediaMP[] MapMP = new MediaMP[] {
        new MediaMP("music\\Town_BGM.mp3", 0.3)                    // [0]マップ１
        , new MediaMP("music\\天翔る飛空艇.mp3", 0.09)           // [１]マップ２
    };

    public static MediaMP TitleMP = new MediaMP("music\\～傷だらけの再開～.mp3", 0.15);
    public static MediaMP EndTitleMP = new MediaMP("music\\EndTitle.mp3", 0.1);

    public static MediaMP MeetEnemyMP = new MediaMP("music\\MeetEnemy.mp3", 0.2);

    public static MediaMP[] BattleAttackVoiceMP = {
        new MediaMP("music\\「とう！」.mp3", 0.25)
       ,new MediaMP("music\\「甘い！」.mp3", 0.25)
       ,new MediaMP("music\\「くらえ！」.mp3", 0.25)
    };

    public static MediaMP BattleStartVoiceMP = new MediaMP("music\\「さあ、行くぞ！」.mp3", 0.3);
    public static MediaMP BattleMysteryVoiceMP = new MediaMP("music\\「受けてみろ！奥義！」.mp3", 0.3);
    public static MediaMP BattleWinVoiceMP = new MediaMP("music\\「やった！」.mp3", 0.3);
    public static MediaMP BattleEscapeVoiceMP = new MediaMP("music\\「これは強敵だな…！」.mp3", 0.3);
    public static MediaMP BattleMP = new MediaMP("music\\音速ゴキブリとの戦い.mp3", 0.07);

    //SE
    public static MediaMP WindowOpenMP = new MediaMP("music\\Open_Window.mp3", 0.15);
    public static MediaMP WindowCloseMP = new MediaMP("music\\Close_Window.mp3", 0.15);
    public static MediaMP WindowMoveMP = new MediaMP("music\\Move_Window.mp3", 0.11);

    public static MediaMP EnemyDamageMP = new MediaMP("music\\damage02.mp3", 0.12);
    public static MediaMP EnemyAttackMP = new MediaMP("music\\enemy-attack.mp3", 0.12);
    public static MediaMP DeathMP = new MediaMP("music\\teki-syoumetsu.mp3", 0.1);
    public static MediaMP EscapeMP = new MediaMP("music\\tousou-01.mp3", 0.1);
    public static MediaMP ExplosionMP = new MediaMP("music\\Explosion.mp3", 0.1);

    public static MediaMP HealMP = new MediaMP("music\\kaifuku.mp3", 0.1);
    public static MediaMP PoisonMP = new MediaMP("music\\poison.mp3", 0.1);

    public static MediaMP FootstepMP = new MediaMP("music\\Footstep.mp3", 0.1);

    private SolidBrush sbWhite = new SolidBrush(Color.White);

    public static Timer tm = new Timer();
    public static int WIDTH = 900;
    public static int HEIGHT = 600;
    public static int Player_MHP = 100;
    public static int Player_HP = 100;

    /// <summary>
    /// Relies on WIDTH and HEIGHT being set first; static fields are initialized in textual order.
    /// </summary>
    public static Bitmap mScreen = new Bitmap(WIDTH, HEIGHT);

    //どのシーン名なのか条件分岐で使用
    public static bool TitleScene = true;
    public static bool MapScene = false;
    public static bool MapMenuScene = false;
    public static bool BattleScene = false;
    public static bool BattleDrawing = false;
    public static bool ResultScene = false;

    //キー入力に関するフィールド
    public static bool KeyDown_Now = false;
    public static bool RepetitionMove = false;
    /// <summary>
    /// Per-key press counters: 0 released, 1 just pressed, higher held.
    /// </summary>
    public static int[] mDownKey = new int[7];

    //テスト　通知システム
    int tickCount = 0;
}
