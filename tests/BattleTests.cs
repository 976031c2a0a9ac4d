/*
 * Plays battles through the real timer and key handling. Battle starts a game, leaves the title,
 * fixes every random draw and forces an encounter; the tests then press keys, count 50 ms ticks
 * and check the state of Battle, MessageLog, Character and the result. The fixed draws make the
 * damage exact: the player's hits take 20, and kind 0 enemies start at 60 HP.
 */
using System.Linq;
using Xunit;

public class BattleTests
{
    // Starts a battle as the map does, through Map.MeetEnemy, with count enemies of one kind,
    // attacks without spread and enemy hits of attack + offset - 3 (0: a miss).
    static void Battle(int count, int kind = 0, int enemyRoll = 3)
    {
        Game.Start();
        Game.Press(Game.Enter);
        MapEvent.r = new FixedRandom(count - 1);
        EnemyGenerate.r = new FixedRandom(kind);
        // Next(-2, 3) with offset 2 returns 0, so the player's hits have no spread.
        KeyAction.r = new FixedRandom(2);
        BattleEvent.r = new FixedRandom(enemyRoll);
        Map.MeetEnemy = true;
        // The encounter flash takes 11 ticks before the battle scene opens.
        Game.Tick(11);
        Assert.True(Program.BattleScene);
    }

    // Attack, the skill at skillIdx, then the enemy at enemyIdx where the skill asks for one.
    static void Attack(int skillIdx = 0, int enemyIdx = 0)
    {
        Game.Press(Game.Enter);
        for (int i = 0; i < skillIdx; i++) Game.Press(Game.Down);
        Game.Press(Game.Enter);
        for (int i = 0; i < enemyIdx; i++) Game.Press(Game.Down);
        // A refused skill leaves no enemy list open, so the third Enter is skipped.
        if (MessageLog.mEnemyChoice) Game.Press(Game.Enter);
    }

    // The battle's last 2 s, then Enter on the result.
    static void LeaveResult()
    {
        Game.Tick(42);
        Assert.False(Program.BattleScene);
        Game.Press(Game.Enter);
        Assert.False(Program.ResultScene);
    }

    [Fact]
    public void OpensWithEnemiesBarsAndTheBlinkingMarkOnAttack()
    {
        Battle(3);
        Assert.Equal(3, global::Battle.mEnemy.Length);
        Assert.Equal(4, global::Battle.mHPBar.Length);
        Assert.All(global::Battle.mEnemy, e => Assert.Contains(e, global::Battle.mBattleDraw));
        Assert.All(global::Battle.mHPBar, b => Assert.Contains(b, global::Battle.mBattleDraw));
        Assert.True(MessageLog.mAttack);
        Assert.Equal(393, MessageLog.mMark_Y);
        // Eight ticks in, the blinking mark is in its blank phase.
        Game.Tick(8);
        Assert.Equal("", MessageLog.mMark);
    }

    [Fact]
    public void TheMarkStopsAtTheEndsAndAnAttackHitsTheChosenEnemy()
    {
        Battle(2);
        // Three Downs from Attack stop at Escape, the last row, at 393 + 2 * 45 = 483.
        for (int i = 0; i < 3; i++) Game.Press(Game.Down);
        Assert.True(MessageLog.mEscape);
        Assert.Equal(393 + 2 * MessageLog.Line, MessageLog.mMark_Y);
        for (int i = 0; i < 3; i++) Game.Press(Game.Up);
        Assert.True(MessageLog.mAttack);
        Assert.Equal(393, MessageLog.mMark_Y);

        // Two Downs with two enemies stop at index 1, so enemy 1 takes the 20 hit, going from 60
        // to 40, while enemy 0 keeps 60.
        Attack(0, 2);
        Assert.Equal(60, global::Battle.mEnemy[0].mHP);
        Assert.Equal(40, global::Battle.mEnemy[1].mHP);
        Assert.False(global::Battle.PlayerTurn);
        Assert.False(MessageLog.mSkillChoice || MessageLog.mEnemyChoice);
        Game.Tick(3);
        // Three ticks after the move, the player is at x 260 and enemy 1's picture is hidden.
        Assert.Equal(260, global::Battle.mPlayer.X);
        Assert.Equal(0, global::Battle.mEnemy[1].Image_S);
    }

    [Fact]
    public void ADefeatedEnemyFlashesOutAndAnAllSkillHitsEveryLivingEnemy()
    {
        Battle(3);
        global::Battle.mEnemy[1].mHP = 10;
        // A 20 hit on 10 HP is clamped to 0 by Damage.
        Attack(0, 1);
        Assert.Equal(0, global::Battle.mEnemy[1].mHP);
        Game.Tick(20);
        Assert.Equal(0, global::Battle.mEnemy[1].Image_S);
        Assert.Equal(0, global::Battle.mHPBar[2].Image_S);
        Assert.Equal(1, global::Battle.mEnemy[0].Image_S);

        Game.Tick(20);
        Assert.True(global::Battle.PlayerTurn);
        // The all-enemy skill skips the defeated enemy 1: enemies 0 and 2 go from 60 to 40, and
        // its 10 MP cost leaves the player 90.
        Attack(1);
        Assert.Equal(new[] { 0, 2 }, KeyAction.DamageEnemyArrayNumber);
        Assert.Equal(40, global::Battle.mEnemy[0].mHP);
        Assert.Equal(40, global::Battle.mEnemy[2].mHP);
        Assert.Equal(90, global::Battle.mPlayer.mMP);
    }

    [Fact]
    public void ASkillBeyondTheMpLeftIsRefused()
    {
        Battle(1);
        global::Battle.mPlayer.mMP = 20;
        // The third skill costs 30, more than the 20 left, so Enter is refused and the skill list
        // stays open.
        Attack(2);
        Assert.True(MessageLog.mSkillChoice);
        Assert.False(MessageLog.mEnemyChoice);
        Assert.True(global::Battle.PlayerTurn);
        Assert.Equal(20, global::Battle.mPlayer.mMP);
    }

    [Theory]
    [InlineData(3, 80)]   // a hit for the enemy's attack of 20
    [InlineData(0, 100)]  // a miss
    public void TheEnemyStrikesBackAfterTheMoveAndTheTurnReturns(int enemyRoll, int hp)
    {
        Battle(1, 0, enemyRoll);
        Attack();
        // The counterattack lands on the 29th tick after the attack.
        Game.Tick(28);
        Assert.Equal(100, global::Battle.mPlayer.mHP);
        Game.Tick();
        Assert.Equal(hp, global::Battle.mPlayer.mHP);
        Assert.False(global::Battle.PlayerTurn);
        // Twenty ticks later the turn returns with the command mark blinking again.
        Game.Tick(20);
        Assert.True(global::Battle.PlayerTurn);
        Assert.Equal(1, global::Battle.mPlayer.Image_S);
        Assert.True(BattleEvent.MarkAnime_Flashing);
    }

    [Fact]
    public void DefenseHalvesAHitAndHpStopsAtZero()
    {
        Battle(1);
        // Down then Enter chooses Defense, which passes the turn without attacking.
        Game.Press(Game.Down);
        Game.Press(Game.Enter);
        Assert.False(global::Battle.PlayerTurn);
        Game.Tick(29);
        // Damage halves the enemy's 20 to 10 while Defense is chosen.
        Assert.Equal(90, global::Battle.mPlayer.mHP);

        // Math.Max clamps the 500 hit at 0, and a player at 0 HP loses.
        global::Battle.mPlayer.Damage(500);
        Assert.Equal(0, global::Battle.mPlayer.mHP);
        Assert.True(Result_Word.Lose);
    }

    [Fact]
    public void TheBattleIsWonOnlyWhenEveryEnemyIsDown()
    {
        Battle(2);
        // Downing the first enemy does not win, because the check still sees the second one alive.
        global::Battle.mEnemy[0].Damage(100);
        Assert.False(Result_Word.Win);
        global::Battle.mEnemy[1].Damage(100);
        Assert.True(Result_Word.Win);
        Assert.True(BattleEvent.BattleOver);
    }

    [Fact]
    public void AWinReturnsToTheMapWithTheHpLeft()
    {
        Battle(1);
        global::Battle.mPlayer.mHP = 70;
        global::Battle.mEnemy[0].mHP = 20;
        // The 20 hit takes the last enemy's 20 HP and wins at once.
        Attack();
        Assert.True(Result_Word.Win);
        Game.Tick();
        Assert.True(Program.ResultScene);
        // After 41 + 60 ticks the curtain reaches 900, and Enter then returns to the map with the
        // 70 HP the battle left.
        Game.Tick(41 + 60);
        Assert.Equal(900, Result_Curtain.CurtainX);
        Game.Press(Game.Enter);
        Assert.True(Program.MapScene);
        Assert.Equal(70, Map.HP);
    }

    [Fact]
    public void AnExplosionLosesTheBattleAndEnterGoesToTheTitle()
    {
        // Kind 3 explodes: its 30 HP survives the 20 hit, and 29 ticks later the player is at 0
        // HP.
        Battle(1, 3);
        Attack();
        Game.Tick(29);
        Assert.Equal(0, global::Battle.mPlayer.mHP);
        Assert.True(Result_Word.Lose);
        LeaveResult();
        Assert.True(Program.TitleScene);
        Assert.False(Program.MapScene);
    }

    [Fact]
    public void EscapeReturnsToTheMap()
    {
        Battle(1);
        // Two Downs select Escape.
        Game.Press(Game.Down);
        Game.Press(Game.Down);
        Game.Press(Game.Enter);
        Assert.True(Result_Word.Escape);
        LeaveResult();
        Assert.True(Program.MapScene);
    }

    [Fact]
    public void TheNextBattleStartsFreshAfterALoss()
    {
        Battle(1);
        global::Battle.mPlayer.mHP = 20;
        Attack();
        // The enemy's 20 hit ends the player's 20 HP, and the result's curtain has started moving.
        Game.Tick(29 + 42 + 41);
        Assert.True(Result_Curtain.CurtainX > 0);
        Game.Press(Game.Enter);
        // The first Enter leaves the result for the title, and the second leaves the title for the
        // map.
        Game.Press(Game.Enter);
        Assert.True(Program.MapScene);

        Map.MeetEnemy = true;
        Game.Tick(11);
        Assert.True(Program.BattleScene);
        Assert.True(global::Battle.PlayerTurn);
        // Ten ticks into the new battle, the player is shown and enemy 0 stands at its starting x
        // of 480.
        Game.Tick(10);
        Assert.Equal(1, global::Battle.mPlayer.Image_S);
        Assert.Equal(480, global::Battle.mEnemy[0].X);
        Game.Press(Game.Down);
        Game.Press(Game.Down);
        Game.Press(Game.Enter);
        Game.Tick();
        Assert.True(Program.ResultScene);
        // Escaping reaches a result whose curtain starts again from 0.
        Assert.Equal(0, Result_Curtain.CurtainX);
    }
}
