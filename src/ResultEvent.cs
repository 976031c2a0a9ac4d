/// <summary>
/// Leaves the result screen. A win or escape resumes the current map's looping music, returns to
/// the map and carries the player's remaining HP into Map.HP and the status bar, while a loss
/// returns to the title. Then the player and each enemy are refilled, enemy MP and explosions
/// cleared, bars updated (0 player, i + 1 enemy i), battle entries removed from the draw list
/// starting at index 2, and the menu reset to attack.
/// </summary>
class ResultEvent
{
    public static void ResultEND()
    {
        Program.ResultScene = false;
        Program.BattleDrawing = false;
        if (Result_Word.Win || Result_Word.Escape)
        {
            Program.MapMP[Map.MapIdx].LoopPlayMP();
            Program.MapScene = true;
            Result_Word.Win = false;
            Result_Word.Escape = false;

            Map.HP = Battle.mPlayer.mHP;
            StatusBar.Update(Map.HP);
        }
        else
        {
            Program.TitleScene = true;
            Result_Word.Lose = false;
        }

        Battle.mPlayer.mHP = Battle.mPlayer.mMHP;
        Battle.mPlayer.mMP = Battle.mPlayer.mMMP;

        for (int i = 0; i < Battle.mEnemy.Length; i++)
        {
            Battle.mEnemy[i].mHP = Battle.mEnemy[i].mMHP;
            Battle.mEnemy[i].mMP = 0;
            Battle.mEnemy[i].mExplosion = false;
            Battle.mHPBar[i + 1].BarHPupdate(Battle.mEnemy[i].mHP, Battle.mEnemy[i].mMP);
        }

        Battle.mHPBar[0].BarHPupdate(Battle.mPlayer.mHP, Battle.mPlayer.mMP);

        Battle.mBattleDraw.RemoveRange(2, Battle.mEnemy.Length + Battle.mHPBar.Length);

        MessageLog.mAttack = true;
        MessageLog.mDefense = false;
        MessageLog.mEscape = false;
        MessageLog.mMark_Y = 393;
        // The next result screen's curtain starts out again.
        Result_Curtain.CurtainX = 0;
    }
}
