using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The rules of the run and of a dwarf's numbers, through the managers the start creates.
public class CoreTests
{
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
        Assert.Equal(24, total["Stamina"]);
        Assert.Equal(13 * (100 + ore.specialStats["speedPerc"]) / 100, total["Speed"]);
        Assert.Equal(150 * (100 + ore.specialStats["weightPerc"]) / 100, total["Weight"]);
        Assert.Equal(new[] { 1, 2, 100 }, new[] { total["AttackMin"], total["AttackMax"], total["AttackSpeed"] });
        Assert.Equal(240, DwarfHelpers.Instance.GetMaxHP(dwarf));
        // A knight's main attribute is Stamina.
        Assert.Equal(new List<int> { 25, 26 }, DwarfHelpers.Instance.GetBaseAttack(dwarf));
        Assert.Equal(3, DwarfHelpers.Instance.GetNumItemsEquipped(dwarf));
    }

    [Fact]
    public void NewRunCostsAndGold()
    {
        new Play();
        MainManager main = MainManager.Instance;
        Assert.Equal(new[] { 1, 150, 3 }, new[] { main.level, main.gold, main.playerDwarfs.Count });
        Assert.Equal(new[] { 0, 1, 2 }, main.playerDwarfs.ConvertAll(dwarf => dwarf.id).ToArray());
        Assert.Equal(3, new HashSet<string>(main.playerDwarfs.ConvertAll(dwarf => dwarf.name)).Count);
        Assert.Equal(3, main.GetDwarfID());
        Assert.Equal(125, main.GetNewDwarfCost());
        Assert.Equal(0.15f, main.GetRecruitChance());

        Assert.False(main.ReduceGold(151));
        Assert.Equal(150, main.gold);
        Assert.True(main.ReduceGold(150));
        Assert.Equal(0, main.gold);
    }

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
    public void BattleEndInBothModes(string mode)
    {
        new Play();
        SaveDataManager.Instance.SetModeForClan(mode);
        MainManager main = MainManager.Instance;
        main.enemyOrcs.Add(NewDwarf(0));
        main.battleChosen = true;

        // One dwarf falls, the others win.
        main.SetPlayerDwarfHasFallen(1);
        Assert.True(main.CheckBattleSuccess());
        Assert.False(main.isGameOver());
        Assert.True(main.BattleClear());
        Assert.Equal(2, main.level);
        Assert.Equal(mode == "Death" ? 2 : 3, main.playerDwarfs.Count);
        Assert.True(main.playerDwarfs.TrueForAll(dwarf => !dwarf.hasFallen));
        Assert.Empty(main.enemyOrcs);
        Assert.False(main.battleChosen);

        // All fall, one is revived by a Phoenix Feather: lost, but the run goes on only in "Death" mode.
        main.playerDwarfs.ForEach(dwarf => dwarf.hasFallen = true);
        main.playerDwarfs[0].items["Artifact1"] = ArtifactDatabase.Instance.GetArtifact("Phoenix Feather");
        main.playerDwarfs[0].Revive();
        Assert.False(main.CheckBattleSuccess());
        Assert.Equal(mode == "Glory", main.isGameOver());
        Assert.Equal(mode == "Death", main.BattleClear());
        Assert.Equal(2, main.level);
    }

    [Fact]
    public void OrcsAndSquadsGrowWithTheLevel()
    {
        new Play();
        EnemyDatabase enemies = EnemyDatabase.Instance;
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
        Assert.True(enemies.GetRandomOrcForLevel(40).stats["Stamina"] > enemies.GetRandomOrcForLevel(1).stats["Stamina"]);
        Dwarf elite = enemies.GetEliteOrcForLevel(30);
        Assert.Equal(1, enemies.GetMaxSquadNum(30, 3, elite.id));
        Dwarf shaman = enemies.GetShamanOrcForLevel(30);
        Assert.Contains(shaman.getUltimate(), new[] { "Thunderstorm", "Phoenix" });

        Dictionary<string, int> stats = new Dictionary<string, int>(elite.stats);
        enemies.RollStats(stats);
        Assert.InRange(stats["Speed"], 5, 15);
        Assert.InRange(stats["Weight"], 100, 250);
    }

    [Fact]
    public void SavedRunLoadsBackAsItsResultsLeaveIt()
    {
        new Play();
        SaveDataManager.Instance.SetModeForClan("Death");
        MainManager main = MainManager.Instance;
        main.gold = 321;
        main.playerItems.Add(ItemDatabase.Instance.GetItem("Copper Helmet"));
        main.playerDwarfs[0].GiveItem(ItemDatabase.Instance.GetItem("Knight Helmet"));
        main.SetLoot(new List<Item> { ItemDatabase.Instance.GetItem("Steel Helmet") });
        main.SetPlayerDwarfHasFallen(2);
        Dictionary<string, int> stats = main.playerDwarfs[0].stats;
        SaveDataManager.Instance.SaveProgress();

        new Play(0, keepSaves: true);
        Assert.True(SaveDataManager.Instance.LoadProgress());
        main = MainManager.Instance;
        Assert.Equal("Death", SaveDataManager.Instance.GetModeForClan());
        Assert.Equal(new[] { 2, 321, 2 }, new[] { main.level, main.gold, main.playerDwarfs.Count });
        Assert.Equal(new[] { "Copper Helmet", "Steel Helmet" }, main.playerItems.ConvertAll(item => item.title).ToArray());
        Assert.Equal("Knight Helmet", main.playerDwarfs[0].items["Helmet"].title);
        Assert.NotNull(main.playerDwarfs[0].items["Helmet"].icon);
        Assert.Equal(stats, main.playerDwarfs[0].stats);

        // A lost run is not kept.
        main.playerDwarfs.ForEach(dwarf => dwarf.hasFallen = true);
        SaveDataManager.Instance.SaveProgress();
        new Play(0, keepSaves: true);
        Assert.False(SaveDataManager.Instance.LoadProgress());
    }
}
