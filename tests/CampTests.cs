/*
 * Each test starts from the main menu in a new Play, since xUnit builds a new class instance for
 * every test, and Dispose then checks that no script threw. Camp starts a Glory clan; Offer
 * rerolls with refilled gold until one of the three options carries the wanted event; Option and
 * Offered read an option's ButtonCreator and the object it offers. The tests click, press keys or
 * hover by object name and compare MainManager's gold, items and dwarves against the printed
 * screen text.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The main menu (scene 0), the camp (scene 3) and the guide (scene 6) as the start builds them.
public class CampTests : System.IDisposable
{
    /// <summary>
    /// The eventNumber values a camp option can carry.
    /// </summary>
    private const int Battle = 0, Buy = 1, Recruit = 2, Choose = 3;

    private readonly Play play = new Play();
    private MainManager Main => MainManager.Instance;

    // No script may throw while the menu and the camp are played.
    public void Dispose()
    {
        // xUnit calls this after every test, so every test also requires a zero exception count.
        Assert.Equal(0, UnityEngine.Engine.Exceptions);
    }

    /// <summary>
    /// The three camp options are named Option1 to Option3.
    /// </summary>
    private static ButtonCreator Option(int i) => Player.Find("Option" + i).GetComponent<ButtonCreator>();

    // A new Glory clan in the camp.
    private string Camp()
    {
        return play.Run("click Glory", "wait 0.1");
    }

    // Rerolls with gold enough until an option offers that event; returns the option's number.
    private int Offer(int eventNumber)
    {
        // Up to 500 rerolls; gold is refilled to 1000 before each one, so the reroll cost never
        // blocks a roll.
        for (int roll = 0; roll < 500; roll++)
        {
            for (int i = 1; i <= 3; i++)
            {
                if (Option(i).eventNumber == eventNumber) return i;
            }
            Main.gold = 1000;
            play.Run("key R");
        }
        throw new System.Exception("never offered " + eventNumber);
    }

    // What an option offers, by identity: rerolling makes new ones.
    private static object Offered(int i)
    {
        ButtonCreator option = Option(i);
        // A battle gives its first enemy squad, a recruit its dwarf, and any other event (buy or
        // choose) its item.
        if (option.eventNumber == Battle) return option.uIEnemys[0];
        return option.eventNumber == Recruit ? option.uIRecruit.dwarf : option.uIBuy.item;
    }

    [Fact]
    public void NewClanOpensTheCampWithAFreshRun()
    {
        // The patch notes are already on screen before any click.
        Assert.Contains("[PatchNotesText] *V0.5.2 Update*", play.Screen.ToString());
        Main.gold = 3;
        // Leftover gold and an item set before the new clan, so the check below shows that the new
        // run resets them.
        Main.playerItems.Add(ItemDatabase.Instance.GetItem("Copper Helmet"));

        string printed = play.Run("click Death", "wait 0.1");

        Assert.True(SceneManager.GetSceneByBuildIndex(3).isLoaded);
        Assert.Equal("Death", SaveDataManager.Instance.GetModeForClan());
        // Level 1, 150 gold and an empty inventory, none of the leftovers.
        Assert.Equal((1, 150, 0), (Main.level, Main.gold, Main.playerItems.Count));
        Assert.Equal(new[] { 0, 1, 2 }, Main.playerDwarfs.Select(d => d.id));
        Assert.Contains("[Gold] Gold: 150", printed);
        Assert.Contains("[DwarfCount] Dwarves: 3/10", printed);
    }

    [Fact]
    public void ContinueWithoutASavedRunStaysInTheMenu()
    {
        play.Run("click Continue", "wait 0.1");
        Assert.True(SceneManager.GetSceneByBuildIndex(0).isLoaded);
    }

    [Fact]
    public void TheCampShowsTheRunAndWhatEachOptionOffers()
    {
        string printed = Camp();

        Assert.Contains("[InventoryCount] Inventory: 0/20", printed);
        Assert.Contains("[BattlesWon] Battles won: 0", printed);
        bool battle = false;
        for (int i = 1; i <= 3; i++)
        {
            ButtonCreator option = Option(i);
            if (option.eventNumber == Battle)
            {
                battle = true;
                Assert.Contains("[Option" + i + "Text] Battle", printed);
                // Bounty sums bounty × enemyAmount over the squads, and EXP sums the amounts; for
                // example, squads of 2 and 1 orcs give EXP 3.
                Assert.Contains("[Bounty" + i + "] Bounty: " + option.uIEnemys.Sum(e => e.dwarf.bounty * e.enemyAmount)
                    + " - EXP: " + option.uIEnemys.Sum(e => e.enemyAmount), printed);
                Assert.All(option.uIEnemys, e => Assert.Contains("[OrcCount" + i + "] x" + e.enemyAmount, printed));
            }
            if (option.eventNumber == Buy)
            {
                Assert.Contains("[Option" + i + "Text] Buy", printed);
                Assert.Contains("[ItemCost" + i + "] " + ItemDatabase.Instance.GetItemTotalCost(option.uIBuy.item), printed);
            }
            if (option.eventNumber == Recruit)
            {
                Assert.Contains("[Option" + i + "Text] Recruit", printed);
                Assert.Contains("[RecruitCostText" + i + "] 125", printed);
            }
        }
        // A reroll costs 15 while any option is a battle, and nothing otherwise.
        Assert.Contains("[RerollCost] Reroll Cost: " + (battle ? 15 : 0), printed);
    }

    [Fact]
    public void BuyingPaysTheCostAndAddsTheItem()
    {
        Camp();
        int i = Offer(Buy);
        Main.gold = 1000;
        Item item = Option(i).uIBuy.item;
        int cost = ItemDatabase.Instance.GetItemTotalCost(item);

        string printed = play.Run("click Option" + i);

        Assert.Equal(1000 - cost, Main.gold);
        Assert.Equal(item.title, Main.playerItems.Single().title);
        Assert.Contains("[Gold] Gold: " + (1000 - cost), printed);
        Assert.Contains("[InventoryCount] Inventory: 1/20", printed);
    }

    [Fact]
    public void BuyingWithoutTheGoldOrWithAFullInventoryChangesNothing()
    {
        Camp();
        int i = Offer(Buy);
        Item item = Option(i).uIBuy.item;
        // One gold short of the item's cost.
        Main.gold = ItemDatabase.Instance.GetItemTotalCost(item) - 1;
        // An empty result means the click printed nothing, so nothing on screen changed.
        Assert.Equal("", play.Run("click Option" + i));
        Assert.Empty(Main.playerItems);

        Main.gold = 1000;
        // Twenty items fill the inventory to the 20 the counter shows as its limit.
        for (int n = 0; n < 20; n++) Main.playerItems.Add(ItemDatabase.Instance.GetItem("Copper Helmet"));
        play.Run("click Option" + i);
        Assert.Equal((1000, 20), (Main.gold, Main.playerItems.Count));
        // A refused purchase leaves the same item on offer.
        Assert.Same(item, Option(i).uIBuy.item);
    }

    [Fact]
    public void RecruitingPaysAndTheDwarfJoinsWithANewId()
    {
        Camp();
        int i = Offer(Recruit);
        Main.gold = 1000;
        Dwarf recruit = Option(i).uIRecruit.dwarf;

        string printed = play.Run("click Option" + i);

        Assert.Equal(1000 - 125, Main.gold);
        Assert.Same(recruit, Main.playerDwarfs.Last());
        // Takes the next id after the starting dwarves 0, 1 and 2.
        Assert.Equal(3, recruit.id);
        Assert.Contains("[DwarfCount] Dwarves: 4/10", printed);
    }

    [Fact]
    public void NoRecruitWithoutTheGoldNorAnEleventhDwarf()
    {
        Camp();
        int i = Offer(Recruit);
        // One gold short of the 125 a recruit costs.
        Main.gold = 124;
        play.Run("click Option" + i);
        Assert.Equal((124, 3), (Main.gold, Main.playerDwarfs.Count));

        while (Main.playerDwarfs.Count < 10) Main.playerDwarfs.Add(ButtonCreator.CreateDwarf());
        Main.gold = 1000;
        play.Run("click Option" + i);
        Assert.Equal((1000, 10), (Main.gold, Main.playerDwarfs.Count));
    }

    [Fact]
    public void RerollingPaysAndRollsAllThreeOptions()
    {
        Camp();
        Offer(Battle);
        Main.gold = 100;
        object[] before = { Offered(1), Offered(2), Offered(3) };

        string printed = play.Run("click RerollButton");

        // 100 minus the 15 reroll cost.
        Assert.Equal(85, Main.gold);
        Assert.Contains("[Gold] Gold: 85", printed);
        // Every option now holds a newly made object, even if its event stayed the same.
        for (int i = 1; i <= 3; i++) Assert.NotSame(before[i - 1], Offered(i));
    }

    [Fact]
    public void RerollingWithoutTheGoldChangesNothingAndWithoutBattlesIsFree()
    {
        Camp();
        Offer(Battle);
        // One gold short of the 15 a reroll costs while a battle is offered.
        Main.gold = 14;
        object offered = Offered(1);
        Assert.Equal("", play.Run("key R"));
        Assert.Same(offered, Offered(1));

        // Rerolls until no option is a battle, which makes the reroll free.
        while (Enumerable.Range(1, 3).Any(i => Option(i).eventNumber == Battle))
        {
            Main.gold = 1000;
            play.Run("key R");
        }
        Assert.Contains("Reroll Cost: 0", play.Run("screen"));
        // With no gold at all, the free reroll still replaces the offer.
        Main.gold = 0;
        offered = Offered(1);
        play.Run("key R");
        Assert.NotSame(offered, Offered(1));
    }

    [Fact]
    public void AfterAnEliteBattleEachOptionOffersAFreeArtifact()
    {
        Camp();
        Main.level = 11;
        Main.gold = 1000;
        // Reloads the camp with the level set to 11 so that it rebuilds its options.
        SceneManager.LoadScene(3);
        string printed = play.Run("wait 0.1");

        Assert.All(new[] { 1, 2, 3 }, i => Assert.Equal(Choose, Option(i).eventNumber));
        Assert.Contains("[ItemCost1] FREE", printed);
        Assert.Contains("[RerollCost] Reroll Cost: 250", printed);

        // A reroll here costs 250 and raises the next one to 500, taking gold from 1000 to 750.
        Assert.Contains("[RerollCost] Reroll Cost: 500", play.Run("key R"));
        Assert.Equal(750, Main.gold);

        Item artifact = Option(2).uIBuy.item;
        play.Run("click Option2");
        Assert.Equal("Artifact", Main.playerItems.Single().type);
        Assert.Equal(artifact.title, Main.playerItems.Single().title);
        // Taking the artifact costs nothing, so the gold stays at 750.
        Assert.Equal(750, Main.gold);
        Assert.All(new[] { 1, 2, 3 }, i => Assert.NotEqual(Choose, Option(i).eventNumber));
    }

    [Fact]
    public void ChoosingABattleSetsTheOrcsAndOpensTheInventory()
    {
        Camp();
        int i = Offer(Battle);
        // Kept before the click so the orcs can be compared with the squads that were offered.
        List<UIEnemy> squads = Option(i).uIEnemys;

        play.Run("click Option" + i, "wait 0.1");

        Assert.True(Main.battleChosen);
        Assert.True(SceneManager.GetSceneByBuildIndex(2).isLoaded);
        Assert.Equal(squads.Sum(s => s.enemyAmount), Main.enemyOrcs.Count);
        Assert.Equal(Enumerable.Range(0, Main.enemyOrcs.Count), Main.enemyOrcs.Select(o => o.position));
        Assert.Equal(Enumerable.Range(0, Main.enemyOrcs.Count), Main.enemyOrcs.Select(o => o.id));
        Assert.Equal(squads[0].dwarf.name, Main.enemyOrcs[0].name);
        // Every orc's rolled Weight lies between 100 and 250.
        Assert.All(Main.enemyOrcs, o => Assert.InRange(o.stats["Weight"], 100, 250));

        play.Run("key D", "wait 0.1");
        // Once a battle is chosen, D no longer closes the inventory, unlike in the key test below,
        // where it does.
        Assert.True(SceneManager.GetSceneByBuildIndex(2).isLoaded);
    }

    [Fact]
    public void HoveringAnItemARecruitOrAnOrcShowsItsTooltip()
    {
        Camp();
        int i = Offer(Buy);
        Assert.Contains("[TooltipText] " + Option(i).uIBuy.item.title, play.Run("hover Item" + i));
        play.Run("leave Item" + i, "hover Gold");
        // Leaving the item and hovering Gold leaves no Tooltip object.
        Assert.Null(GameObject.Find("Tooltip"));

        i = Offer(Battle);
        Dwarf orc = Option(i).uIEnemys[0].dwarf;
        // Hovers the orc made as a child of the battle option.
        string printed = play.Run("hover Option" + i + "/Orc" + i + "(Clone)");
        Assert.Contains("[TooltipEnemyText] " + orc.name + "\nBounty: " + orc.bounty, printed);

        i = Offer(Recruit);
        Assert.Contains("[TooltipDwarfText] " + Option(i).uIRecruit.dwarf.name + " - LVL 1", play.Run("hover Recruit" + i));

        // A dwarf's tooltip in the inventory, opened over the recruit's, compares with the item held.
        Main.playerItems.Add(ItemDatabase.Instance.GetItemBase(5));   // Copper Helmet, +4 Stamina
        // Clicking the first item slot selects the helmet, and hovering the first dwarf then shows
        // its Stamina with the helmet's +4 beside it.
        printed = play.Run("key D", "wait 0.1", "click ItemSlot0", "hover DwarfSlot0");
        Assert.Contains("Stamina: " + DwarfHelpers.Instance.GetTotalStats(Main.playerDwarfs[0])["Stamina"] + "  +4", printed);
    }

    [Fact]
    public void KeysOpenTheInventoryAndTheGuideAndExitQuits()
    {
        Camp();
        play.Run("key D", "wait 0.1");
        Assert.True(SceneManager.GetSceneByBuildIndex(2).isLoaded);
        Main.userIsTyping = true;
        // While userIsTyping is set, D is ignored and the inventory stays open.
        play.Run("key D", "wait 0.1");
        Assert.True(SceneManager.GetSceneByBuildIndex(2).isLoaded);
        Main.userIsTyping = false;
        play.Run("key D", "wait 0.1");
        Assert.False(SceneManager.GetSceneByBuildIndex(2).isLoaded);

        Assert.Contains("[Guide] Guide:", play.Run("key Escape", "wait 0.1"));
        // While the guide is open, D does not open the inventory.
        play.Run("key D", "wait 0.1");
        Assert.False(SceneManager.GetSceneByBuildIndex(2).isLoaded);
        play.Run("click CloseGuide", "wait 0.1");
        Assert.False(SceneManager.GetSceneByBuildIndex(6).isLoaded);

        play.Run("click Exit");
        Assert.True(play.Player.quit);
    }
}
