/*
 * Checks the game's first screen: its 900 by 600 size, its scaling on resize, and that only Enter
 * leaves the title, for the town at tile 15, 10 with 100 HP.
 */
using System.Drawing;
using Xunit;

public class TitleTests
{
    [Fact]
    public void StartsOnTheTitleAndScalesItKeepingTheAspectRatio()
    {
        Program game = Game.Start();
        Assert.Equal(new Size(900, 600), game.ClientSize);
        Assert.True(Program.TitleScene);

        // Scaled by 1.5 to fill the 900 px height, the picture is 1350 px wide, so x 200 stays
        // unpainted while x 240 shows the title's background.
        game.ClientSize = new Size(1800, 900);
        Bitmap shot = Game.Paint(game, 1800, 900);
        Assert.Equal(Color.FromArgb(20, 30, 70).ToArgb(), shot.GetPixel(240, 20).ToArgb());
        Assert.Equal(0, shot.GetPixel(200, 20).A);
    }

    [Fact]
    public void EnterShowsTheTownWithTheHeroAtFullHp()
    {
        Game.Start();
        Game.Press(Game.Down);
        Game.Press(Game.Space);
        Assert.True(Program.TitleScene);

        Game.Press(Game.Enter);
        Assert.False(Program.TitleScene);
        Assert.True(Program.MapScene);
        Assert.Equal(0, Map.MapIdx);
        Assert.Equal(15, Map.Chara_x);
        Assert.Equal(10, Map.Chara_y);
        Assert.Equal(100, Map.HP);
        Assert.Equal(100, Map.MHP);
    }
}
