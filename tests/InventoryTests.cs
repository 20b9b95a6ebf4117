/*
 * Drives the inventory scene with mouse and key commands sent to the Player that Play creates,
 * then checks the clan's items, dwarves and gold. Xunit builds a new instance for each test, so
 * the play field restarts the game at the camp every time. Dispose runs after each test and fails
 * it if any script threw.
 */
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using Xunit;

// The inventory (scene 2) as the start builds it, opened from the camp with D and played by clicks.
public class InventoryTests : System.IDisposable
{
    /// <summary>
    /// Scene 3 is the camp, and key D opens the inventory from there.
    /// </summary>
    private readonly Play play = new Play(3);
    private MainManager Main => MainManager.Instance;

    // Puts the items into the clan's inventory and opens it over the camp.
    private void Open(params Item[] items)
    {
        Main.playerItems.AddRange(items);
        // The wait lets the inventory scene load before the test clicks into it.
        play.Run("key D", "wait 0.1");
    }

    // No script may throw while the inventory is played.
    public void Dispose()
    {
        Assert.Equal(0, UnityEngine.Engine.Exceptions);
    }

    private static Item Get(string title) => ItemDatabase.Instance.GetItem(title);

    [Fact]
    public void EquippingAnotherProfessionsWeaponReturnsTheOldGear()
    {
        Item bow = Get("Wooden Bow");
        Open(bow);
        Dwarf dwarf = Main.playerDwarfs[0];
        Item spear = dwarf.items["WeaponOffhand"];

        // Clicking an item selects it and clicking a dwarf slot equips it; the hover afterwards
        // shows what now fills the first item slot.
        string printed = play.Run("click ItemSlot0", "click DwarfSlot0", "hover ItemSlot0");

        Assert.Same(bow, dwarf.items["WeaponMainhand"]);
        Assert.Null(dwarf.items["WeaponOffhand"]);
        // The bow makes the knight an archer, so the off-hand spear comes off and becomes the only
        // item in the inventory, while the bow has moved onto the dwarf.
        Assert.Equal(new List<Item> { spear }, Main.playerItems);
        Assert.Contains("[TooltipText] Recruit Spear", printed);
        Assert.Contains("Archer", play.Run("hover DwarfSlot0"));
    }

    [Fact]
    public void EquippingIsRefusedWhenWhatComesOffWouldNotFit()
    {
        List<Item> items = new List<Item> { Get("Warblade") };
        // Nineteen helmets after the Warblade make 20 items in the inventory.
        for (int i = 0; i < 19; i++)
        {
            items.Add(Get("Copper Helmet"));
        }
        Dwarf dwarf = Main.playerDwarfs[0];
        dwarf.GiveItem(Get("Wooden Shield"));
        Open(items.ToArray());

        // The two-handed sword would send back the knight's spear and shield: 21 items.
        play.Run("click ItemSlot0", "click DwarfSlot0");
        Assert.Equal("Wooden Shield", dwarf.items["Shield"].title);
        Assert.Equal(items, Main.playerItems);
        // The refusal leaves the dwarf's gear and the inventory unchanged, and the Warblade stays
        // selected.
        Assert.Same(items[0], Player.Find("SelectedItem").GetComponent<UIItem>().item);
    }

    [Fact]
    public void ArtifactsGoIntoBothSlotsSwapAndComeBackOut()
    {
        Item feather = ArtifactDatabase.Instance.GetArtifact("Phoenix Feather");
        Item ore = ArtifactDatabase.Instance.GetArtifact("Gold Ore");
        Open(feather, ore);
        Dwarf dwarf = Main.playerDwarfs[0];

        play.Run("click ItemSlot0", "click DwarfSlot0/Artifact1");
        Assert.Same(feather, dwarf.items["Artifact1"]);
        Assert.Null(dwarf.items["Artifact2"]);

        // After these clicks the ore is in Artifact1, the feather in Artifact2 and the inventory
        // is empty, so the feather pushed out of Artifact1 is carried to Artifact2 rather than
        // back to the inventory.
        play.Run("click ItemSlot1", "click DwarfSlot0/Artifact1", "click DwarfSlot0/Artifact2");
        Assert.Same(ore, dwarf.items["Artifact1"]);
        Assert.Same(feather, dwarf.items["Artifact2"]);
        Assert.Empty(Main.playerItems);

        // Clicking a filled artifact slot and then an item slot moves the artifact back into the
        // inventory.
        string printed = play.Run("click DwarfSlot0/Artifact1", "click ItemSlot0", "hover ItemSlot0");
        Assert.Null(dwarf.items["Artifact1"]);
        Assert.Equal(new List<Item> { ore }, Main.playerItems);
        Assert.Contains("[TooltipText] Gold Ore", printed);
    }

    [Fact]
    public void ArtifactSlotsTakeOnlyArtifactsAndDwarfSlotsNone()
    {
        Item helmet = Get("Copper Helmet");
        Item feather = ArtifactDatabase.Instance.GetArtifact("Phoenix Feather");
        Open(helmet, feather);
        Dwarf dwarf = Main.playerDwarfs[0];

        // A helmet offered to an artifact slot and an artifact offered to the dwarf itself are
        // both refused, and the inventory keeps its order.
        play.Run("click ItemSlot0", "click DwarfSlot0/Artifact1", "click ItemSlot1", "click DwarfSlot0");

        Assert.Null(dwarf.items["Artifact1"]);
        Assert.DoesNotContain(feather, dwarf.items.Values);
        Assert.Equal(new List<Item> { helmet, feather }, Main.playerItems);
    }

    [Fact]
    public void TakingADwarfToAnotherSlotSwapsPositions()
    {
        Open();
        Dwarf first = Main.playerDwarfs[0];
        Dwarf third = Main.playerDwarfs[2];

        // Clicking one dwarf and then another dwarf's slot swaps their positions; the hover checks
        // that the moved dwarf now shows in slot 2.
        play.Run("click DwarfSlot0", "click DwarfSlot2");
        Assert.Equal(2, first.position);
        Assert.Equal(0, third.position);
        Assert.Contains(first.name + " - LVL", play.Run("hover DwarfSlot2"));

        // A move to an empty slot, here 7, only moves the dwarf.
        play.Run("click DwarfSlot2", "click DwarfSlot7");
        Assert.Equal(7, first.position);
    }

    [Fact]
    public void ARecruitWithoutPositionTakesTheFirstFreeSlot()
    {
        // Moving the second dwarf to 4 frees slot 1, the lowest free slot; the copy gets id 3 so
        // it differs from the starting ids 0 to 2.
        Main.playerDwarfs[1].position = 4;
        Dwarf recruit = new Dwarf(Main.playerDwarfs[0]) { id = 3 };
        recruit.position = -1;
        Main.playerDwarfs.Add(recruit);

        Open();

        Assert.Equal(1, recruit.position);
    }

    [Fact]
    public void SellingAnItemPaysAThirdOfItsCost()
    {
        Item bow = Get("Wooden Bow");
        Open(bow);
        int gold = Main.gold;

        play.Run("click ItemSlot0", "click SellArea");

        // Integer division rounds the third down.
        Assert.Equal(gold + ItemDatabase.Instance.GetItemTotalCost(bow) / 3, Main.gold);
        Assert.Empty(Main.playerItems);
    }

    [Fact]
    public void RetiringADwarfReturnsItsItemsAndSharesItsExperience()
    {
        Open();
        Dwarf retired = Main.playerDwarfs[0];
        retired.exp = 4;

        // The retired dwarf's 4 experience is split between the two dwarves left, 2 each, and its
        // two equipped items go to the inventory.
        play.Run("click DwarfSlot0", "click SellArea");

        Assert.DoesNotContain(retired, Main.playerDwarfs);
        Assert.Equal(2, Main.playerItems.Count);
        Assert.All(Main.playerDwarfs, dwarf => Assert.Equal(2, dwarf.exp));
    }

    [Fact]
    public void RetiringIsRefusedForTheLastDwarfOrWithoutRoomForItsItems()
    {
        List<Item> items = new List<Item>();
        // 19 items plus the retiree's two would make 21, so the retirement is refused.
        for (int i = 0; i < 19; i++)
        {
            items.Add(Get("Copper Helmet"));
        }
        Open(items.ToArray());

        play.Run("click DwarfSlot0", "click SellArea");
        Assert.Equal(3, Main.playerDwarfs.Count);
        Assert.Equal(19, Main.playerItems.Count);

        Main.playerItems.Clear();
        Main.playerDwarfs.RemoveRange(1, 2);
        // With the items cleared and one dwarf left, retiring is still refused, because the last
        // dwarf must stay.
        play.Run("click SellArea");
        Assert.Single(Main.playerDwarfs);
    }

    [Fact]
    public void DetailsShowEveryPageAndRenameTakesOnlyAValidName()
    {
        Open();
        Dwarf dwarf = Main.playerDwarfs[1];

        string printed = play.Run("click DwarfSlot1/DetailsButton", "hover Details/Picture");
        Assert.Contains("[DwarfName] " + dwarf.name, printed);
        Assert.Contains("[StatTitle] Main Stats", printed);
        Assert.Contains("[UltimateText] No ultimate available.", printed);
        Assert.Contains("[TooltipBaseStatsText] Stats: Base Growth Items Artifact", printed);
        // Stepping through the details pages prints each page's title in turn.
        printed = play.Run("click InfoNext", "click InfoNext", "click InfoNext", "click InfoNext", "click InfoPrev");
        Assert.Contains("[StatTitle] Secondary Stats", printed);
        Assert.Contains("[StatTitle] Battle Stats", printed);
        Assert.Contains("[StatText] This dwarf has no passive effects.", printed);
        Assert.Contains("[StatTitle] Main Stats", printed);

        // Both refused names in this test contain a digit, and the accepted one has none.
        play.Run("click Rename", "type NameInput Olaf the 2nd", "click NewNameWindow/OK");
        Assert.NotEqual("Olaf the 2nd", dwarf.name);
        play.Run("click Rename", "type NameInput Olaf the Stout");
        // userIsTyping stays true while the name window is open and is cleared once OK or Close
        // ends the rename.
        Assert.True(Main.userIsTyping);
        Assert.Contains("[DwarfName] Olaf the Stout", play.Run("click NewNameWindow/OK"));
        Assert.Equal("Olaf the Stout", dwarf.name);
        Assert.False(Main.userIsTyping);

        // A refused name leaves another dwarf as it was; Close ends a rename as Cancel does.
        play.Run("click Close", "click DwarfSlot2/DetailsButton", "click Rename", "type NameInput Bob1", "click NewNameWindow/OK");
        Assert.NotEqual("Olaf the Stout", Main.playerDwarfs[2].name);
        play.Run("click Rename", "click Close");
        Assert.False(Main.userIsTyping);
    }

    [Fact]
    public void BackReturnsToTheCampAndToWarCountsADeserterAndOpensTheBattle()
    {
        Open();
        // With no battle chosen the button reads Back and leads from the inventory to the camp,
        // scene 3.
        Assert.Contains("[ToWarText (TMP)] Back", play.Screen.ToString());
        play.Run("click ToWar");
        Assert.False(SceneManager.GetSceneByBuildIndex(2).isLoaded);
        Assert.True(SceneManager.GetSceneByBuildIndex(3).isLoaded);

        Main.battleChosen = true;
        // DeserterCounter(0) is expected to read the count without changing it, since the later
        // call must see exactly one more; once a battle is chosen, To War opens the battle scene
        // and clears battleChosen.
        int deserted = SaveDataManager.Instance.DeserterCounter(0);
        Open();
        Assert.Contains("[Headline (TMP)] Prepare For Battle", play.Screen.ToString());
        play.Run("click ToWar");
        Assert.True(SceneManager.GetSceneByBuildIndex(1).isLoaded);
        Assert.Equal(deserted + 1, SaveDataManager.Instance.DeserterCounter(0));
        Assert.False(Main.battleChosen);
    }
}
