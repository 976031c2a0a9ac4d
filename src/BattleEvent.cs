/*
 * Runs the battle's timed events off the 50 ms timer. BattleEvents is called once per tick and
 * keeps one counter per event, firing the matching BattleEvent step when that counter hits its
 * limit; BattleEvent holds the static flags each step flips. Battle.EndTurn, set when the player's
 * HP reaches 0, freezes these events. Moves and flashes take pairs of calls, one out and one back,
 * so each call depends on the flag left by the previous one. A finished battle is handed to the
 * result screen after a fixed delay.
 */
using System;

class BattleEvent_Management
{
    //↓命名間違ってる　意味は予め設定したカウント
    public static int MarkAnime_Count = 0;
    public static int EnemyAttack_Count = 0;
    public static int EnemyAttack_MoveCount = 0;
    public static int EnemyFlash_Count = 0;
    public static int PlayerAttack_MoveCount = 0;
    public static int PlayerFlash_Count = 0;
    public static int BattleEND_Count = 0;

    public static void BattleEvents()
    {
        //マークの点滅
        if (BattleEvent.MarkAnime_Flashing && !(Battle.EndTurn))
        {

            // The counter runs 1 to 7, then fires and restarts at 1, so after the first toggle the
            // mark blinks every 7 ticks (350 ms).
            if (MarkAnime_Count == 7)
            {
                BattleEvent.MarkFlash();
                MarkAnime_Count = 0;
            }
            MarkAnime_Count++;
        }


        //敵の攻撃した時の処理
        if (!(Battle.PlayerTurn || Battle.EndTurn))
        {
            // On the enemy's turn this fires every 28 ticks, about 1.4 s, so the enemy acts after
            // a pause.
            if (EnemyAttack_Count == 28)
            {
                BattleEvent.EnemyAttack_Attack();
                EnemyAttack_Count = 0;
            }

            EnemyAttack_Count++;
        }

        if (BattleEvent.EnemyAttackAnime && !(Battle.EndTurn))
        {
            // Fires every 2 ticks; the first call lunges the enemy out and the next brings it
            // back, which clears the flag that enables this block.
            if (EnemyAttack_MoveCount == 2)
            {
                BattleEvent.EnemyAttack_Move();
                EnemyAttack_MoveCount = 0;
            }
            EnemyAttack_MoveCount++;
        }

        //プレイヤータイマーの処理
        if (Battle.PlayerAttack && !(Battle.EndTurn))
        {
            if (PlayerAttack_MoveCount == 2)
            {
                BattleEvent.PlayerAttack_Move();
                PlayerAttack_MoveCount = 0;
            }
            PlayerAttack_MoveCount++;
        }

        //敵がダメージうけた時の点滅のカウント
        if (BattleEvent.EnemyFlashNumber <= 2 && !(Battle.EndTurn))
        {
            if (EnemyFlash_Count == 2)
            {
                BattleEvent.EnemyFlash_Flash();
                EnemyFlash_Count = 0;
            }
            EnemyFlash_Count++;
        }

        if (BattleEvent.PlayerFlashNumber < 2 && !(Battle.EndTurn))
        {
            if (PlayerFlash_Count == 2)
            {
                BattleEvent.PlayerFlash_Flash();
                PlayerFlash_Count = 0;
            }
            PlayerFlash_Count++;
        }

        //勝ったとき、逃げきれた時、負けたとき
        if (BattleEvent.BattleOver)
        {
            // The result overlay appears at once, but BattleEND, which leaves BattleScene, waits
            // 40 ticks (2 s); until then onTimer keeps calling Battle.KeyDown, so this countdown
            // keeps running.
            if(BattleEND_Count == 0)
            {
                Program.ResultScene = true;
            }
            if (BattleEND_Count == 40)
            {
                BattleEvent.BattleEND();
                BattleEND_Count = 0;
            }
            else
            {
                BattleEND_Count++;
            }
        }

    }
}

class BattleEvent
{
    //変数
    public static Random r = new Random();

    //↓数回に渡るイベント(行うためにはbool)を変数の名前をつける
    //変数（choice）で管理　▶
    public static bool MarkAnime_Flashing = true;
    public static string MarkAnime_Mark = "▶";

    //プレイヤーの攻撃した時に突っ込むイベント
    public static bool PlayerAttackAnime = false;
    public static bool PlayerFlashAnime = false;

    //敵の攻撃の時のイベント
    public static bool EnemyAttackAnime = false;
    public static bool EnemyFlashAnime = false;

    //勝ち負けの
    public static bool BattleOver = false;

    public static bool death = false;

    //点滅カウント
    public static int EnemyFlashNumber = 3;
    public static int PlayerFlashNumber = 3;

    //条件
    public static void MarkFlash()
    {
        //マークの表示と非表示を切り替える
        if (MarkAnime_Mark == "▶")
        {
            MarkAnime_Mark = "";
        }
        else
        {
            MarkAnime_Mark = "▶";
        }

        //選択中の画面に応じて点滅させるマークを変える
        if (!(MessageLog.mSkillChoice || MessageLog.mEnemyChoice))
        {
            MessageLog.mMark = MarkAnime_Mark;
        }
        else if (MessageLog.mSkillChoice && !(MessageLog.mEnemyChoice))
        {
            MessageLog.mMark_SkillChoice = MarkAnime_Mark;
        }
        else if (MessageLog.mEnemyChoice)
        {
            MessageLog.mMark_EnemyChoice = MarkAnime_Mark;
        }
    }

    public static void EnemyAttack_Attack()
    {
        if (Battle.mEnemy[KeyAction.EnemyArrayNumber].mHP > 0)
        {
            EnemyAttack_AttackProgram();
        }
        else //警告やられた時に敵が攻撃するのを防ぐ
        {
            Battle.PlayerTurn = true;
            MarkAnime_Flashing = true;
        }



        // Player HP of exactly 0 sets EndTurn, which halts the timed animations in BattleEvents.
        if (Battle.mPlayer.mHP == 0)
        {
            Battle.EndTurn = true;
        }
    }

    public static void EnemyAttack_AttackProgram()
    {

        int Damage = 0;
        if (!(Battle.mEnemy[KeyAction.EnemyArrayNumber].mExplosion))
        {
            EnemyAttack_Move();
            // Next(-3, 5) yields -3 to 4; -3 (one chance in eight) is a miss for 0, and other
            // rolls add to mAtk, e.g. mAtk 10 with a roll of 4 deals 14.
            Damage = r.Next(-3, 5);
            if (Damage != -3)
            {
                Damage += Battle.mEnemy[KeyAction.EnemyArrayNumber].mAtk;
            }
            else
            {
                Damage = 0;
            }
        }
        else
        {
            Program.ExplosionMP.PlayMP();
            // Clearing mExplosion makes the 500-damage blast happen only once; mExplosionImage
            // stays set until PlayerFlash_Flash clears it for enemy 0.
            Damage = 500;
            Battle.mEnemy[KeyAction.EnemyArrayNumber].mExplosion = false;
            Battle.mEnemy[KeyAction.EnemyArrayNumber].mExplosionImage = true;
        }

        Battle.mPlayer.Damage(Damage);
    }

    public static void EnemyAttack_Move()
    {

        // Out step: shift 80 left and 30 down toward the player; the back step undoes exactly
        // that, so the enemy ends where it started.
        if (!(EnemyAttackAnime) && !(Battle.mEnemy[KeyAction.EnemyArrayNumber].mExplosion))
        {
            Battle.mEnemy[KeyAction.EnemyArrayNumber].X -= 80;
            Battle.mEnemy[KeyAction.EnemyArrayNumber].Y += 30;
            EnemyAttackAnime = true;
        }
        else if (EnemyAttackAnime)
        {
            Battle.mEnemy[KeyAction.EnemyArrayNumber].X += 80;
            Battle.mEnemy[KeyAction.EnemyArrayNumber].Y -= 30;
            EnemyAttackAnime = false;
        }
    }

    public static void PlayerAttack_Move()
    {
        // Lunges 80 right and 30 up toward the enemies, then on the next call returns and clears
        // Battle.PlayerAttack so BattleEvents stops calling.
        if (!PlayerAttackAnime)
        {
            Battle.mPlayer.X += 80;
            Battle.mPlayer.Y -= 30;
            PlayerAttackAnime = true;
        }
        else if (PlayerAttackAnime)
        {
            Battle.mPlayer.X -= 80;
            Battle.mPlayer.Y += 30;
            Battle.PlayerAttack = false;
            PlayerAttackAnime = false;
        }
    }

    public static void EnemyFlash_Flash()
    {
        // After two full blinks nothing more happens unless a target died, which earns one more
        // hide step.
        if (EnemyFlashNumber >= 2 && !death)
        {
            return;
        }

        int Flash;

        // Each call flips visibility; two calls make one blink: hide, then show and count.
        if (EnemyFlashAnime)
        {
            EnemyFlashAnime = false;
            Flash = 1; // 表示
        }
        else
        {
            EnemyFlashAnime = true;
            Flash = 0;  // 非表示
        }

        if (SkillList.SkillNumberList[Battle.mMessageLog.mSkillIdx].All)
        {
            // Multi-target skills blink every damaged enemy; on the extra step only enemies at 0
            // HP are touched, so survivors stay visible.
            for (int i = 0; i < KeyAction.DamageEnemyArrayNumber.Count; i++)
            {
                if (EnemyFlashNumber < 2 || Battle.mEnemy[KeyAction.DamageEnemyArrayNumber[i]].mHP == 0)    // 回数が０～１回
                {
                    // 点滅アニメーション
                    Battle.mEnemy[KeyAction.DamageEnemyArrayNumber[i]].Image_S = Flash;

                    // 最後にHPバーを表示（HPゼロの際に表示の反転を回避）
                    if (EnemyFlashNumber == 2)
                    {
                        Battle.mHPBar[KeyAction.DamageEnemyArrayNumber[i] + 1].Image_S = Flash;
                    }

                    // 死亡判定
                    if (Battle.mEnemy[KeyAction.DamageEnemyArrayNumber[i]].mHP == 0)
                    {
                        death = true;   // 死亡フラグ
                    }
                }
            }
        }

        else
        {
            // 点滅アニメーション
            Battle.mEnemy[KeyAction.EnemyArrayNumber].Image_S = Flash;

            // 最後にHPバーを表示（HPゼロの際に表示の反転を回避）
            if (EnemyFlashNumber == 2)
            {
                Battle.mHPBar[KeyAction.EnemyArrayNumber + 1].Image_S = Flash;
            }

            // 死亡判定
            if (Battle.mEnemy[KeyAction.EnemyArrayNumber].mHP == 0)
            {
                death = true;   // 死亡フラグ
            }
        }

        // 回数を１増加
        if ((Flash == 1) || (death && EnemyFlashNumber == 2))
        {
            EnemyFlashNumber++;
        }

        // 死亡した場合に３回目が呼ばれないように
        if (death && EnemyFlashNumber == 3)
        {
            Program.DeathMP.PlayMP();
            EnemyFlashAnime = false;
            death = false;
        }
    }

    public static void PlayerFlash_Flash()
    {
        // Two calls per blink: hide, then show and count; at the second count the turn returns to
        // the player and the mark resumes blinking.
        if (!PlayerFlashAnime && PlayerFlashNumber < 2)
        {
            Battle.mPlayer.Image_S = 0;
            PlayerFlashAnime = true;
        }
        else if (PlayerFlashAnime && PlayerFlashNumber < 2)
        {
            Battle.mPlayer.Image_S = 1;
            PlayerFlashAnime = false;
            PlayerFlashNumber++;

            if (PlayerFlashNumber == 2)
            {
                Battle.PlayerTurn = true;
                Battle.mEnemy[0].mExplosionImage = false;
                MarkAnime_Flashing = true;
            }
        }
    }

    public static void BattleEND()
    {
        Program.BattleMP.StopMP();
        Battle.EndTurn = false;
        // A loss ends the battle inside the enemy's turn, its lunge and the player's flash; the next
        // battle opens on the player's turn with its enemies in place.
        Battle.PlayerTurn = true;
        // Setting the player flash count to 2 stops that block in BattleEvents.
        PlayerFlashNumber = 2;
        EnemyAttackAnime = false;
        Program.BattleScene = false;
        // BattleDrawing keeps the battle drawn beneath the result overlay after BattleScene turns
        // off, and clearing BattleOver ends the 40-tick countdown.
        Program.BattleDrawing = true;

        BattleOver = false;
    }
}
