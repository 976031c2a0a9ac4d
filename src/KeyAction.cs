/*
 * Turns Enter, Up and Down into battle moves by reading MessageLog's static flags, which stack
 * like open lists: a target is picked while mEnemyChoice, a skill while mSkillChoice, and a
 * command otherwise. Attack spends MP, hits each target through Character.Damage and then hands
 * the turn over by clearing Battle.PlayerTurn.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The player's keys in battle: Enter, Up and Down act on whichever list is open, the commands,
/// the skills or the enemies.
/// </summary>
class KeyAction
{
    public static Random r = new Random();

    // 選んだ敵（反撃する敵でもある）と、最後の攻撃が当たった敵
    public static int EnemyArrayNumber = 0;
    public static List<int> DamageEnemyArrayNumber = new List<int>();

    public void EnterAct()
    {
        SkillList skill = SkillList.SkillNumberList[Battle.mMessageLog.mSkillIdx];

        // This branch is tested first because the skill list's flag stays set while an enemy is
        // picked, and mAttack stays set under both lists.
        if (MessageLog.mEnemyChoice)
        {
            Attack(skill, new List<int> { EnemyArrayNumber });
        }
        else if (MessageLog.mSkillChoice)
        {
            // A skill that costs more than the MP left does nothing, and the skill list stays
            // open.
            if (skill.MP > Battle.mPlayer.mMP)
            {
                return;
            }
            if (skill.All)
            {
                Attack(skill, Enumerable.Range(0, Battle.mEnemy.Length).Where(i => Battle.mEnemy[i].mHP > 0).ToList());
            }
            else
            {
                // If the enemy remembered from the last pick is down, the mark starts on the first
                // living one.
                if (Battle.mEnemy[EnemyArrayNumber].mHP == 0)
                {
                    EnemyArrayNumber = Array.FindIndex(Battle.mEnemy, e => e.mHP > 0);
                }
                MessageLog.mEnemyChoice = true;
                MessageLog.mMark_SkillChoice = MessageLog.mMark_EnemyChoice = "▶";
            }
        }
        else if (MessageLog.mAttack)
        {
            MessageLog.mSkillChoice = true;
            MessageLog.mMark = MessageLog.mMark_SkillChoice = "▶";
        }
        else if (MessageLog.mDefense)
        {
            PassTurn();
        }
        else if (MessageLog.mEscape)
        {
            Program.EscapeMP.PlayMP();
            Result_Word.Escape = true;
            BattleEvent.BattleOver = true;
        }
    }

    public void UpAct()
    {
        Move(-1);
    }

    public void DownAct()
    {
        Move(1);
    }

    // 開いているリストの中でマークを動かす　端で止まる
    private void Move(int step)
    {
        if (MessageLog.mEnemyChoice)
        {
            // Dead enemies are skipped and the walk stops at either end: with enemy 1 of 0..2
            // down, Down from 0 lands on 2, and Down from 2 stays put.
            for (int i = EnemyArrayNumber + step; i >= 0 && i < Battle.mEnemy.Length; i += step)
            {
                if (Battle.mEnemy[i].mHP > 0)
                {
                    EnemyArrayNumber = i;
                    break;
                }
            }
        }
        else if (MessageLog.mSkillChoice)
        {
            int idx = Battle.mMessageLog.mSkillIdx + step;
            if (idx >= 0 && idx < SkillList.SkillNumberList.Length)
            {
                Battle.mMessageLog.mSkillIdx = idx;
            }
        }
        else
        {
            // The command row comes from whichever flag is set; Down from Escape gives 3, which is
            // outside Command, so nothing moves.
            int idx = (MessageLog.mAttack ? 0 : MessageLog.mDefense ? 1 : 2) + step;
            if (idx >= 0 && idx < MessageLog.Command.Length)
            {
                MessageLog.mAttack = idx == 0;
                MessageLog.mDefense = idx == 1;
                MessageLog.mEscape = idx == 2;
                // Rows are 45 px apart starting at 393, so Escape's mark sits at 483.
                MessageLog.mMark_Y = 393 + MessageLog.Line * idx;
            }
        }
    }

    private void Attack(SkillList skill, List<int> targets)
    {
        Battle.mPlayer.mMP -= skill.MP;
        Battle.mHPBar[0].BarHPupdate(Battle.mPlayer.mHP, Battle.mPlayer.mMP);

        Battle.PlayerAttack = true;
        (skill.Voice ?? Program.BattleAttackVoiceMP[r.Next(Program.BattleAttackVoiceMP.Length)]).PlayMP();

        DamageEnemyArrayNumber = targets;
        foreach (int i in targets)
        {
            // Next(-2, 3) excludes 3, so each hit is the attack plus the skill's power plus a
            // value from -2 to 2.
            Battle.mEnemy[i].Damage(Battle.mPlayer.mAtk + skill.Power + r.Next(-2, 3));
        }

        // Both lists close before the turn passes, so the next turn opens on the command window
        // with Attack still chosen.
        MessageLog.mSkillChoice = false;
        MessageLog.mEnemyChoice = false;
        PassTurn();
    }

    private void PassTurn()
    {
        Battle.PlayerTurn = false;
        BattleEvent.MarkAnime_Flashing = false;
    }
}
