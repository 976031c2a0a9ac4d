/// <summary>
/// The player's skills: a name, the MP it costs, the power added to the player's attack, and All
/// when it hits every living enemy.
/// </summary>
class SkillList
{
    public string Name;
    public int MP;
    public int Power;
    public bool All;
    // null: one of Program.BattleAttackVoiceMP at random
    public MediaMP Voice;

    public SkillList(string name, int mp, int power, bool all, MediaMP voice)
    {
        Name = name;
        MP = mp;
        Power = power;
        All = all;
        Voice = voice;
    }

    public static SkillList[] SkillNumberList = {
        new SkillList("通常攻撃", 0, 0, false, null)
       ,new SkillList("旋風斬", 10, 0, true, null)
       ,new SkillList("奥義", 30, 40, false, Program.BattleMysteryVoiceMP)
    };
}
