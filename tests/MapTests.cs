/*
 * Walks the hero through the town and the field with key presses and timer ticks. It checks tile
 * and pixel positions, scrolling, blocking, map changes, poison and the spring, the menu and
 * encounters. Town leaves the title and fixes Map's draws at 5, so no step meets an enemy. A Step
 * is one press plus the 12 ticks a walking step takes. Tiles are 30 px, so tile 16 stands at x
 * 480.
 */
using System.Drawing;
using Xunit;

public class MapTests
{
    // From the title into the town, with no encounter on any step.
    static Program Town()
    {
        Program game = Game.Start();
        Game.Press(Game.Enter);
        Map.r = new FixedRandom(5);
        return game;
    }

    [Fact]
    public void ArrowsWalkTheHeroAndScrollTheViewNearTheEdge()
    {
        Town();
        Game.Press(Game.Right);
        Assert.True(Map.CharaWalk);
        // The tile position moves on the press, from 15 to 16, and the pixel position follows over
        // the next ticks.
        Assert.Equal(16, Map.Chara_x);
        Game.Tick(4);
        // Four ticks in, CharaX lies between the old 450 and the new 480.
        Assert.InRange(Map.CharaX, 451, 479);
        Assert.NotEqual(7, MapChara.CharaDirection);
        Game.Tick(8);
        Assert.False(Map.CharaWalk);
        Assert.Equal(480, Map.CharaX);
        Assert.Equal(7, MapChara.CharaDirection);

        // Nine more steps to tile 24 scroll the view one tile right.
        Game.Step(Game.Right, 9);
        Assert.Equal(24, Map.Chara_x);
        Assert.Equal(1, MapImage.Map_x);
        Game.Step(Game.Down, 5);
        Assert.Equal(14, Map.Chara_y);
        Assert.Equal(1, MapImage.Map_y);

        // After Shift, steps are quicker: the Left step ends within five ticks, at 23 * 30 = 690.
        Game.Press(Game.Shift);
        Game.Press(Game.Left);
        Game.Tick(5);
        Assert.False(Map.CharaWalk);
        Assert.Equal(23 * 30, Map.CharaX);
        Game.Press(Game.Shift);
        Assert.Equal(3, MapEvent.CharaSpeed);
    }

    [Theory]
    [InlineData(10, 1, Game.Up)]     // the town's wall on the ground layer
    [InlineData(6, 6, Game.Up)]      // a house on the object layer
    [InlineData(0, 10, Game.Left)]   // the window's edge
    public void BlockedStepsLeaveTheHeroWhereHeStands(int x, int y, int key)
    {
        Town();
        // Both the tile and the pixel position are set, at 30 px per tile.
        Map.Chara_x = x;
        Map.Chara_y = y;
        Map.CharaX = x * 30;
        Map.CharaY = y * 30;
        Game.Step(key);
        Assert.Equal(x, Map.Chara_x);
        Assert.Equal(y, Map.Chara_y);
        // A blocked step leaves the view unscrolled.
        Assert.Equal(0, MapImage.Map_x);
        Assert.Equal(0, MapImage.Map_y);
    }

    [Fact]
    public void TheExitLeadsToTheFieldsBottomRowAndTheWayBackToTheTownsRowOne()
    {
        Town();
        // Ten steps up from row 10 leave the town by its exit. The field opens with the hero on
        // row 19 and the view scrolled 10 rows down.
        Game.Step(Game.Up, 10);
        Assert.Equal(1, Map.MapIdx);
        Assert.Equal(19, Map.Chara_y);
        Assert.Equal(10, MapImage.Map_y);
        Assert.Equal(15, Map.Chara_x);

        // One step up and one step back down onto the field's exit return the hero to the town's
        // row 1.
        Game.Step(Game.Up);
        Game.Step(Game.Down);
        Assert.Equal(0, Map.MapIdx);
        Assert.Equal(1, Map.Chara_y);
        Assert.Equal(0, MapImage.Map_y);
        Assert.Equal(15, Map.Chara_x);

        // From an exit on row 5 the field needs no scroll, and the hero still stands on its bottom row.
        MapResource.Map[0][5, 15] = 11;
        // Four steps down from row 1 reach the new exit on row 5, and the field still places the
        // hero on row 19, at 570 px.
        Game.Step(Game.Down, 4);
        Assert.Equal(1, Map.MapIdx);
        Assert.Equal(19, Map.Chara_y);
        Assert.Equal(19 * 30, Map.CharaY);
    }

    [Fact]
    public void PoisonShortensAndRecoloursTheBarAndTheSpringFillsIt()
    {
        Program game = Town();
        // A 900 by 600 shot taken at full HP, compared pixel by pixel below.
        Bitmap full = Game.Paint(game, 900, 600);
        Game.Step(Game.Down, 2);
        Game.Step(Game.Left, 3);
        Assert.Equal(80, Map.HP);
        Game.Step(Game.Up);
        Game.Step(Game.Down);
        Game.Step(Game.Up);
        Game.Step(Game.Down);
        // Each poison step takes 10 HP, so these four bring 80 down to 40.
        Assert.Equal(40, Map.HP);
        Bitmap hurt = Game.Paint(game, 900, 600);
        // A pixel near the bar's start and one further right both change, which matches a bar that
        // is recoloured and shortened.
        Assert.NotEqual(full.GetPixel(110, 25), hurt.GetPixel(110, 25));
        Assert.NotEqual(full.GetPixel(300, 25), hurt.GetPixel(300, 25));

        Game.Step(Game.Right, 6);
        // Six steps right reach the spring, which refills HP to 100 and restores the bar's far
        // pixel.
        Assert.Equal(100, Map.HP);
        Assert.Equal(full.GetPixel(300, 25), Game.Paint(game, 900, 600).GetPixel(300, 25));
    }

    [Fact]
    public void AtZeroHpTheGameReturnsToTheTitleHalfASecondLater()
    {
        Town();
        Map.HP = 20;
        Game.Step(Game.Down, 2);
        Game.Step(Game.Left, 2);
        Game.Press(Game.Left);
        Assert.Equal(0, Map.HP);
        // At 50 ms a tick, the title returns on the 11th tick after HP reaches 0, with HP reset to
        // 100.
        Game.Tick(10);
        Assert.False(Program.TitleScene);
        Game.Tick();
        Assert.True(Program.TitleScene);
        Assert.False(Program.MapScene);
        Assert.Equal(100, Map.HP);
    }

    [Fact]
    public void SpaceOpensTheMenuWhoseCursorStopsAtTheEnds()
    {
        Town();
        Game.Press(Game.Space);
        Assert.True(Program.MapMenuScene);
        // The menu has two entries, so the second Down leaves ComIdx at 1.
        Game.Press(Game.Down);
        Game.Press(Game.Down);
        Assert.Equal(1, Map.mMenuCom.ComIdx);
        Game.Press(Game.Up);
        Game.Press(Game.Up);
        Assert.Equal(0, Map.mMenuCom.ComIdx);

        Game.Press(Game.Enter);
        Assert.True(Map.mMenuCom.ComList[0].Choose);
        // While an entry is open, Down does not move the cursor.
        Game.Press(Game.Down);
        Assert.Equal(0, Map.mMenuCom.ComIdx);
        Game.Press(Game.Enter);
        Assert.False(Map.mMenuCom.ComList[0].Choose);

        Game.Press(Game.Down);
        // Space closes the menu and puts the cursor back to 0, and the next Up walks the hero from
        // row 10 to row 9.
        Game.Press(Game.Space);
        Assert.False(Program.MapMenuScene);
        Assert.Equal(0, Map.mMenuCom.ComIdx);
        Game.Step(Game.Up);
        Assert.Equal(9, Map.Chara_y);
    }

    [Fact]
    public void FieldStepsMeetEnemiesAndTownStepsDoNot()
    {
        Town();
        // Offset 0 makes each encounter roll succeed, yet a town step still meets nothing.
        Map.r = new FixedRandom(0);
        Game.Step(Game.Up);
        Assert.False(Map.MeetEnemy);

        Game.Step(Game.Up, 9);
        Assert.Equal(1, Map.MapIdx);
        Game.Press(Game.Up);
        Assert.True(Map.MeetEnemy);
        // After the press, one tick lights the flash and ten more open the battle, the 11 ticks
        // that BattleTests waits.
        Game.Tick();
        Assert.True(MapEvent.MeetEnemy_FlashLit);
        Game.Tick(9);
        Assert.False(Program.BattleScene);
        Game.Tick();
        Assert.True(Program.BattleScene);
        Assert.False(Program.MapScene);
    }
}
