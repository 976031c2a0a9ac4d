/// <summary>
/// Death countdown called every tick while DeathFlag is set: after ten counted ticks it returns to
/// the title, refills Map.HP and the status bar, and clears both.
/// </summary>
class ProgramTimer
{
    public static bool DeathFlag = false;
    public static int DeathLimit = 0;

    public static void Timer_Tick()
    {
        if (DeathLimit == 10)
        {
            Program.TitleScene = true;
            Program.MapScene = false;
            Program.BattleScene = false;
            Map.HP = Map.MHP;
            StatusBar.Update(Map.HP);
            DeathFlag = false;
            DeathLimit = 0;
        }

        if (DeathFlag)
        {
            DeathLimit++;
        }
    }
}
