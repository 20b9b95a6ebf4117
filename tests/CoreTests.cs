/*
 * Checks, through the singletons that a fresh Play start creates, how a dwarf's stats add up, how
 * the recruit chance depends on clan size, which levels bring elites or artifact events, when a
 * lost battle ends the run, and how enemy picks scale with the level. Each test begins with new
 * Play(), which deletes the save folder and nulls every manager Instance before starting scene 0,
 * so no state carries over between tests.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The rules of the run and of a dwarf's numbers, through the managers the start creates.
public class CoreTests
{
    /// <summary>
    /// Builds a level-1 dwarf with fixed base stats, so the totals below can be worked out by hand.
    /// </summary>
    private static Dwarf NewDwarf(int id)
    {
        return new Dwarf(id, 1, "Test", new Dictionary<string, int>
        {
            { "Stamina", 20 }, { "Wisdom", 5 }, { "Intelligence", 6 }, { "Strength", 7 }, { "Dexterity", 8 }, { "Speed", 10 }, { "Weight", 100 }
        });
    }

    [Fact]
    public void TotalStatsAddItemsAndArtifactsGiveMaxHpAndBaseAttack()
    {
        new Play();
        Dwarf dwarf = NewDwarf(0);
        dwarf.GiveItem(new Item(ItemDatabase.Instance.GetItemBase(35)));   // Recruit Spear, off-hand, 1-2
        dwarf.GiveItem(new Item(ItemDatabase.Instance.GetItemBase(5)));    // Copper Helmet, +4 Stamina, +3 Speed, +50 Weight
        Item ore = ArtifactDatabase.Instance.GetArtifact("Tungsten Ore");
        dwarf.items["Artifact1"] = ore;

        Dictionary<string, int> total = DwarfHelpers.Instance.GetTotalStats(dwarf);
        // 20 base Stamina plus the helmet's 4 gives 24.
        Assert.Equal(24, total["Stamina"]);
        // Speed is 10 base plus the helmet's 3, giving 13, then scaled by the ore's percentage
        // with integer division; Weight likewise starts from 100 plus 50, giving 150.
        Assert.Equal(13 * (100 + ore.specialStats["speedPerc"]) / 100, total["Speed"]);
        Assert.Equal(150 * (100 + ore.specialStats["weightPerc"]) / 100, total["Weight"]);
        Assert.Equal(new[] { 1, 2, 100 }, new[] { total["AttackMin"], total["AttackMax"], total["AttackSpeed"] });
        // 240 is the expected max HP at 24 total Stamina; the base attack below expects 25 and 26,
        // which are the spear's 1 and 2 each raised by 24.
        Assert.Equal(240, DwarfHelpers.Instance.GetMaxHP(dwarf));
        // A knight's main attribute is Stamina.
        Assert.Equal(new List<int> { 25, 26 }, DwarfHelpers.Instance.GetBaseAttack(dwarf));
    }

    [Fact]
    public void RecruitChanceRisesFromFiveDwarvesAndStaysSmallAtTen()
    {
        new Play();
        MainManager main = MainManager.Instance;
        // The starting clan gives 0.15, five dwarves raise it to 0.25, and ten drop it to 0.05.
        Assert.Equal(0.15f, main.GetRecruitChance());
        while (main.playerDwarfs.Count < 5) main.playerDwarfs.Add(NewDwarf(main.GetDwarfID()));
        Assert.Equal(0.25f, main.GetRecruitChance());
        while (main.playerDwarfs.Count < 10) main.playerDwarfs.Add(NewDwarf(main.GetDwarfID()));
        Assert.Equal(0.05f, main.GetRecruitChance());
    }

    /// <summary>
    /// Each boundary is tested from both sides: levels 10 and 85 expect an elite and no artifact
    /// event, while 11 and 86 expect an artifact event and elite level 0.
    /// </summary>
    [Theory]
    [InlineData(10, 1, false)]
    [InlineData(11, 0, true)]
    [InlineData(75, 0, false)]
    [InlineData(85, 8, false)]
    [InlineData(86, 0, true)]
    public void EliteAndArtifactLevels(int level, int eliteLevel, bool artifactEvent)
    {
        new Play();
        MainManager.Instance.level = level;
        Assert.Equal(eliteLevel, MainManager.Instance.GetEliteLevel());
        Assert.Equal(artifactEvent, MainManager.Instance.IsArtifactEvent());
    }

    [Theory]
    [InlineData("Glory")]
    [InlineData("Death")]
    public void ALostBattleWithARevivedDwarfEndsTheRunOnlyInGloryMode(string mode)
    {
        new Play();
        SaveDataManager.Instance.SetModeForClan(mode);
        MainManager main = MainManager.Instance;

        // All fall, one is revived by a Phoenix Feather: lost, but the run goes on only in "Death" mode.
        main.playerDwarfs.ForEach(dwarf => dwarf.hasFallen = true);
        main.playerDwarfs[0].items["Artifact1"] = ArtifactDatabase.Instance.GetArtifact("Phoenix Feather");
        main.playerDwarfs[0].Revive();
        Assert.False(main.CheckBattleSuccess());
        Assert.Equal(mode == "Glory", main.isGameOver());
        Assert.Equal(mode == "Death", main.BattleClear());
        // Neither mode advances the level here: it stays at 1 after BattleClear.
        Assert.Equal(1, main.level);
    }

    [Fact]
    public void OrcsAndSquadsGrowWithTheLevel()
    {
        new Play();
        EnemyDatabase enemies = EnemyDatabase.Instance;
        // The orc pick is random, so 50 draws are checked, and no level-1 draw may be a Buckler
        // Orc.
        for (int i = 0; i < 50; i++)
        {
            Dwarf orc = enemies.GetRandomOrcForLevel(1);
            Assert.Equal(Dwarf.Race.Orc, orc.race);
            Assert.NotEqual("Buckler Orc", orc.name);
            // A first battle holds one orc; squads of a kind grow from level 2, kinds up to three from level 3.
            Assert.Equal(new[] { 1, 1 }, new[] { enemies.GetNumUniqueEnemies(1, 0), enemies.GetMaxSquadNum(1, 0, orc.id) });
            Assert.InRange(enemies.GetNumUniqueEnemies(2, 0), 1, 2);
            Assert.InRange(enemies.GetNumUniqueEnemies(30, 3), 2, 3);
        }
        // A level-40 orc must have more Stamina than a level-1 orc.
        Assert.True(enemies.GetRandomOrcForLevel(40).stats["Stamina"] > enemies.GetRandomOrcForLevel(1).stats["Stamina"]);
        Dwarf elite = enemies.GetEliteOrcForLevel(30);
        Assert.Equal(1, enemies.GetMaxSquadNum(30, 3, elite.id));
        Dwarf shaman = enemies.GetShamanOrcForLevel(30);
        Assert.Contains(shaman.getUltimate(), new[] { "Thunderstorm", "Phoenix" });
    }
}
