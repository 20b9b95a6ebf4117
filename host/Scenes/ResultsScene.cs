// Scene 4 of the game (the results of a battle), built in code for the stand-in: the objects, names and inspector
// references its scripts look up.
using UnityEngine;
using UnityEngine.UI;

public static class ResultsScene
{
    public static void Build()
    {
        GameObject canvas = Ui.Object("Canvas", null, 1920, 1080);
        UIManager uiManager = canvas.AddComponent<UIManager>();
        ButtonsResultScene buttons = canvas.AddComponent<ButtonsResultScene>();

        Ui.Text("BattlesWon", canvas.transform);
        // Shown by UIManager when the run is lost.
        Ui.Text("GameOver", canvas.transform, "GAME OVER").enabled = false;
        Ui.Text("DesertedBattles", canvas.transform);

        LayoutCreator layout = Ui.Object("DwarfLayout", canvas.transform).AddComponent<LayoutCreator>();
        layout.dwarfPanelPrefab = DwarfPanelPrefab();

        // The loot part, hidden by UIManager when the run is lost.
        uiManager.lootLayout = Ui.Object("Loot", canvas.transform);
        LootLayoutCreator loot = Ui.Object("LootLayout", uiManager.lootLayout.transform).AddComponent<LootLayoutCreator>();
        loot.LootItemPrefab = LootItemPrefab();
        loot.lootValueText = Ui.Text("LootValue", uiManager.lootLayout.transform);
        Ui.Button("Sell", uiManager.lootLayout.transform, "Sell", loot.SellButton);

        Ui.Text("TooltipStatsText", Ui.Object("TooltipStats", canvas.transform).AddComponent<TooltipStats>().transform);
        Ui.Text("TooltipText", Ui.Object("Tooltip", canvas.transform).AddComponent<TooltipItem>().transform);
        Ui.Text("HintText", Ui.Object("HintPanel", canvas.transform).AddComponent<HintPanel>().transform);
        Ui.Button("OK", canvas.transform, "OK", buttons.OkButton);
    }

    // A dwarf's panel: its picture, two artifact images and its stat bars.
    private static GameObject DwarfPanelPrefab()
    {
        GameObject prefab = Engine.NewPrefab("DwarfPanel");
        DwarfItem dwarfItem = Ui.Object("Dwarf", prefab.transform).AddComponent<DwarfItem>();
        prefab.AddComponent<DwarfPanel>().dwarfItem = dwarfItem;
        Ui.DwarfParts(dwarfItem.transform);
        dwarfItem.artifactImage1 = Ui.Image("Artifact1", dwarfItem.transform);
        dwarfItem.artifactImage2 = Ui.Image("Artifact2", dwarfItem.transform);
        // Shown by DwarfItem for the artifacts used in the battle.
        dwarfItem.artifactImage1.gameObject.SetActive(false);
        dwarfItem.artifactImage2.gameObject.SetActive(false);

        foreach (string stat in new[] { "damageDealt", "damageReceived" })
        {
            StatBar statBar = Ui.Object(stat + "Bar", prefab.transform).AddComponent<StatBar>();
            statBar.dwarfItem = dwarfItem;
            statBar.statToDisplay = stat;
            GameObject bar = Ui.Object("Bar", statBar.transform);
            Ui.Object("BarSprite", bar.transform).AddComponent<SpriteRenderer>();
        }
        return prefab;
    }

    // A loot slot: its border image and the item's icon.
    private static GameObject LootItemPrefab()
    {
        GameObject prefab = Engine.NewPrefab("LootItem");
        prefab.AddComponent<Image>();
        UILootItem lootItem = prefab.AddComponent<UILootItem>();
        lootItem.spriteImage = Ui.Image("Icon", prefab.transform);
        return prefab;
    }
}
