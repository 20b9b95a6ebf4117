using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The results (scene 4) after a battle, the autosave and going on.
public class ResultsTests
{
    /// <summary>
    /// Reassigned whenever a test starts the game again.
    /// </summary>
    private Play play;

    // A new clan of that mode marches to war ("To War" counts a desertion) and ends its battle.
    private string Results(string mode, Action<MainManager> seed = null)
    {
        play = new Play(0);
        play.Run("click " + mode);
        // The mode click does not leave the camp, so this counts the desertion that "To War" would
        // add.
        SaveDataManager.Instance.DeserterCounter(1);
        return EndBattle(seed);
    }

    // Ends the battle as BattleManager.BattleOver leaves it: 30 gold bounty, 5 exp, 1:15, the dwarves' battle stats
    // (damage dealt 10, 20, 30...) and a helmet and a spear as loot; `seed` sets the rest. Returns what the results
    // print when they open.
    private string EndBattle(Action<MainManager> seed = null)
    {
        MainManager main = MainManager.Instance;
        Dictionary<int, Dictionary<string, int>> stats = new Dictionary<int, Dictionary<string, int>>();
        foreach (Dwarf dwarf in main.playerDwarfs)
        {
            // The damage dealt is 10, 20 and 30 for ids 0 to 2: 60 in all.
            stats[dwarf.id] = new Dictionary<string, int>
            {
                { "kills", 1 }, { "damageDealt", 10 * (dwarf.id + 1) }, { "damageReceived", 4 }, { "healDone", 0 }
            };
        }
        main.gold += 30;
        // 75 seconds prints as 1:15.
        main.lastBattleTime = 75;
        main.SetLastBattleExp(5);
        main.SetBattleStats(stats);
        main.SetLoot(new List<Item> { ItemDatabase.Instance.GetItemBase(5), ItemDatabase.Instance.GetItemBase(35) });
        seed?.Invoke(main);
        // The results scene loads directly, with all battle state already set.
        SceneManager.LoadScene(4);
        string printed = play.Run("wait 0.1");
        Assert.Equal(0, Engine.Exceptions);
        return printed;
    }

    [Fact]
    public void ResultsShowExperienceFallenRevivedArtifactsBarsTooltipAndDeserted()
    {
        string printed = Results("Glory", main =>
        {
            // The first dwarf fell holding two Phoenix Feathers and drank the Bock Beer, the third fell.
            main.playerDwarfs[0].items["Artifact1"] = ArtifactDatabase.Instance.GetArtifact("Phoenix Feather");
            main.playerDwarfs[0].items["Artifact2"] = ArtifactDatabase.Instance.GetArtifact("Phoenix Feather");
            main.battleStats[0].Add("bockBeerUsed", 1);
            main.SetPlayerDwarfHasFallen(0);
            main.SetPlayerDwarfHasFallen(2);
            SaveDataManager.Instance.DeserterCounter(1);   // a battle left by quitting before
        });

        Assert.Contains("[BattlesWon] Time: 1:15 - Battles Won:  1", printed);
        Assert.Contains("[DesertedBattles] DESERTED BATTLES: 1", printed);
        Assert.Contains("[HintText] HINT: The game autosaves after every battle.", printed);
        Assert.DoesNotContain("GAME OVER", printed);

        // The survivor levelled up; the fallen and the revived gained nothing.
        List<Dwarf> dwarfs = MainManager.Instance.playerDwarfs;
        Assert.Equal(new[] { 1, 2, 1 }, dwarfs.Select(dwarf => dwarf.level));
        Assert.True(dwarfs[0].wasRevived);
        // One revive uses up one feather.
        Assert.Null(dwarfs[0].items["Artifact1"]);
        Assert.Equal("Phoenix Feather", dwarfs[0].items["Artifact2"].title);

        DwarfItem[] panels = UnityEngine.Object.FindObjectsOfType<DwarfItem>();
        Assert.Equal(new[] { "strong_beer", "phoenix_feather" }, new[] { panels[0].artifactImage1.sprite.name, panels[0].artifactImage2.sprite.name });
        // Panel colours follow the dwarves in order: revived, standing, fallen.
        Assert.Equal(new[] { Color.green, Color.white, Color.red }, panels.Select(panel => panel.renderColor));
        // Bars of each dwarf's share of the damage dealt (60 in all).
        Assert.Equal(new[] { 1 / 6f, 2 / 6f, 3 / 6f }, panels.Select(panel => panel.transform.parent.Find("damageDealtBar/Bar").localScale.x));

        printed = play.Run("hover DwarfPanel(Clone)");
        Assert.Contains("[TooltipStatsText] " + dwarfs[0].name + " (Revived)", printed);
        // The revived dwarf gained no experience.
        Assert.Contains("Damage Dealt: 10\nDamage Received: 4\nHealing Done: 0\nKills: 1\n\nLevel: 1 (+0)\nExp: 0/5", printed);
        // "#2" picks the second object of that name.
        Assert.Contains("[TooltipStatsText] " + dwarfs[1].name, play.Run("hover DwarfPanel(Clone)#2"));
        play.Run("leave DwarfPanel(Clone)");
        Assert.False(Player.Find("Canvas").transform.Find("TooltipStats").gameObject.activeSelf);

        // The autosave stored the run under "progress".
        Assert.True(PlayerPrefs.HasKey("progress"));
        play.Run("key Escape");
        Assert.True(SceneManager.GetSceneByBuildIndex(6).isLoaded);
    }

    [Fact]
    public void LootShowsItsValueAndSellTurnsItIntoGold()
    {
        string printed = Results("Glory");
        MainManager main = MainManager.Instance;
        // Each item's third is truncated before summing. Costs of 10 and 11 give 3 + 3 = 6, not 7.
        int value = main.loot.Sum(item => ItemDatabase.Instance.GetItemTotalCost(item) / 3);
        Assert.Contains("[LootValue] VALUE: " + value, printed);

        printed = play.Run("hover LootItem(Clone)");
        Assert.Contains("Sell for: " + ItemDatabase.Instance.GetItemTotalCost(main.loot[0]) / 3, printed);

        int gold = main.gold;
        printed = play.Run("click Sell");
        Assert.Contains("[LootValue] VALUE: 0", printed);
        Assert.Equal(gold + value, main.gold);
        Assert.Empty(main.loot);
    }

    [Theory]
    [InlineData("Glory", 3)]
    [InlineData("Death", 2)]
    public void OkAfterAWonBattleGoesToTheCampOneBattleFurtherWithTheLoot(string mode, int dwarfs)
    {
        GoldCounter firstCamp = null;
        Results(mode, main =>
        {
            // Captured in the first camp, before the results scene loads.
            firstCamp = UnityEngine.Object.FindObjectsOfType<GoldCounter>().Single();
            main.SetPlayerDwarfHasFallen(2);
        });
        MainManager main = MainManager.Instance;
        List<Item> loot = new List<Item>(main.loot);

        string printed = play.Run("click OK", "wait 0.1");
        Assert.True(SceneManager.GetSceneByBuildIndex(3).isLoaded);
        Assert.Contains("[BattlesWon] Battles won: 1", printed);
        Assert.Equal(2, main.level);
        // The loot moves into the clan's inventory.
        Assert.Equal(loot, main.playerItems);
        Assert.Empty(main.loot);
        // The fallen stands up again in "Glory" mode and is gone for good in "Death" mode.
        Assert.Equal(dwarfs, main.playerDwarfs.Count);
        Assert.DoesNotContain(main.playerDwarfs, dwarf => dwarf.hasFallen);

        // Closing the inventory updates the new camp's counter only: the first camp's went with its scene.
        play.Run("key D", "wait 0.1", "key D", "wait 0.1");
        // 150 is the starting gold. The old counter never saw the 30 bounty.
        Assert.Equal("Gold: 150", firstCamp.goldText.text);
    }

    [Fact]
    public void ALostRunShowsGameOverKeepsTheHighscoreAndOkStartsOver()
    {
        Results("Glory", main =>
        {
            // Level 4 means three battles won, which becomes the highscore.
            main.level = 4;
            main.playerDwarfs.ForEach(dwarf => main.SetPlayerDwarfHasFallen(dwarf.id));
        });
        string screen = play.Run("screen");
        Assert.Contains("[GameOver] GAME OVER", screen);
        Assert.Contains("Battles Won:  3", screen);
        Assert.DoesNotContain("[LootValue]", screen);
        Assert.Equal(3, PlayerPrefs.GetInt("highscoreGlory", 0));
        // A game over deletes the saved run.
        Assert.False(PlayerPrefs.HasKey("progress"));

        play.Run("click OK", "wait 0.1");
        Assert.True(SceneManager.GetSceneByBuildIndex(0).isLoaded);
        MainManager main = MainManager.Instance;
        // A fresh run: level 1, 150 gold and three dwarves.
        Assert.Equal(new[] { 1, 150, 3 }, new[] { main.level, main.gold, main.playerDwarfs.Count });
        Assert.DoesNotContain(main.playerDwarfs, dwarf => dwarf.hasFallen);
    }

    // What the camp shows of the run, and the run itself.
    private static string Camp(string printed)
    {
        MainManager main = MainManager.Instance;
        IEnumerable<string> lines = printed.Split('\n').Where(line => line.StartsWith("[Gold]") || line.StartsWith("[BattlesWon]") || line.StartsWith("[DwarfCount]") || line.StartsWith("[InventoryCount]"));
        IEnumerable<string> dwarfs = main.playerDwarfs.Select(dwarf => $"{dwarf.id} {dwarf.name} {dwarf.position} {dwarf.level} {dwarf.exp} {string.Join(",", dwarf.stats)} {string.Join(",", dwarf.items.Values.Select(Describe))}");
        return string.Join("\n", lines.Concat(new[] { $"{main.level} {main.gold} {SaveDataManager.Instance.GetModeForClan()}" }).Concat(dwarfs).Concat(main.playerItems.Select(Describe)));
    }

    private static string Describe(Item item)
    {
        // The icon check shows whether the sprite survives a load.
        return item == null ? "-" : $"{item.title} {item.rarity} {string.Join(",", item.stats)} {item.icon != null}";
    }

    // Chooses a battle in the camp (rerolling, free while none is offered) and clicks "To War".
    private void MarchToWar()
    {
        ButtonCreator battle;
        // Rerolls until a battle option is offered.
        while ((battle = UnityEngine.Object.FindObjectsOfType<ButtonCreator>().FirstOrDefault(option => option.eventNumber == 0)) == null)
        {
            play.Run("click RerollButton");
        }
        play.Run("click " + battle.name, "wait 0.1", "click ToWar", "wait 0.1");
        Assert.True(SceneManager.GetSceneByBuildIndex(1).isLoaded);
    }

    [Fact]
    public void ContinueRestoresTheSavedRunAndABattleLeftByQuittingCountsAsDeserted()
    {
        Results("Death", main =>
        {
            main.playerDwarfs[1].GiveItem(new Item(ItemDatabase.Instance.GetItemBase(5)));
            main.playerItems.Add(new Item(ItemDatabase.Instance.GetItemBase(35)));
        });
        string camp = Camp(play.Run("click OK", "wait 0.1"));

        // Start again and continue: the same camp and run.
        play = new Play(0, keepSaves: true);
        Assert.Equal(camp, Camp(play.Run("click Continue", "wait 0.1")));
        // The four counter lines keep the comparison from passing on empty output.
        Assert.Equal(4, camp.Split('\n').Count(line => line.StartsWith("[")));

        // March to war and quit during the battle: the next results count it.
        MarchToWar();
        // Starting again while the battle is open quits it. keepSaves keeps the saved run.
        play = new Play(0, keepSaves: true);
        play.Run("click Continue", "wait 0.1");
        MarchToWar();
        Assert.Contains("[DesertedBattles] DESERTED BATTLES: 1", EndBattle());
    }
}
