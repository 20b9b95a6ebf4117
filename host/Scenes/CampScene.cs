// Scene 3 of the game (the camp), built in code for the stand-in: the objects, names and inspector references its
// scripts look up. Options are "Option1".."Option3"; their item, recruit and orc squads "Item1", "Recruit1",
// "Orc1(Clone)" (prefab "Orc1"), their texts numbered alike.
using UnityEngine;
using UnityEngine.UI;

public static class CampScene
{
    public static void Build()
    {
        // Every other object of the camp hangs beneath this canvas, which itself has no parent.
        Transform canvas = Ui.Object("Canvas", null).AddComponent<Canvas>().transform;

        GoldCounter goldCounter = Ui.Object("GoldCounter", canvas).AddComponent<GoldCounter>();
        goldCounter.goldText = Ui.Text("Gold", goldCounter.transform);
        goldCounter.inventoryText = Ui.Text("InventoryCount", goldCounter.transform);
        goldCounter.dwarfText = Ui.Text("DwarfCount", goldCounter.transform);
        goldCounter.battlesText = Ui.Text("BattlesWon", goldCounter.transform);

        RerollButton reroll = null;
        // The click handler is a lambda over the variable reroll, still null here. It reads the
        // variable only when clicked, and by then AddComponent has filled it in.
        reroll = Ui.Button("RerollButton", canvas, "Reroll", () => reroll.Reroll()).gameObject.AddComponent<RerollButton>();
        reroll.costText = Ui.Text("RerollCost", reroll.transform);
        reroll.goldCounter = goldCounter;

        // Collects the three option buttons so the reroll button can reach them; option i goes to
        // index i - 1.
        GameObject[] options = new GameObject[3];
        for (int i = 1; i <= 3; i++)
        {
            // Declared inside the loop, so each lambda captures its own variable: clicking Option2
            // calls the ButtonCreator added to Option2, not the last one made.
            ButtonCreator option = null;
            Button button = Ui.Button("Option" + i, canvas, "", () => option.ButtonClick());
            option = button.gameObject.AddComponent<ButtonCreator>();
            option.buttonImage = button.GetComponent<Image>();
            option.goldCounter = goldCounter;
            option.battleBountyText = Ui.Text("Bounty" + i, button.transform);
            option.characterPanel = Ui.Object("Squads" + i, button.transform).transform;
            // Each option gets its own prefab, Orc1 to Orc3, whose count text is numbered alike.
            option.characterPrefab = OrcPrefab(i);

            option.uIBuy = Ui.Image("Item" + i, button.transform).gameObject.AddComponent<UIBuy>();
            option.uIBuy.borderImage = option.uIBuy.GetComponent<Image>();
            option.uIBuy.spriteImage = Ui.Image("ItemIcon" + i, option.uIBuy.transform);
            Ui.Text("ItemCost" + i, option.uIBuy.transform);

            option.uIRecruit = Ui.Object("Recruit" + i, button.transform).AddComponent<UIRecruit>();
            Ui.DwarfParts(option.uIRecruit.transform);
            Ui.Text("RecruitCostText" + i, Ui.Image("RecruitCost" + i, option.uIRecruit.transform).transform);
            // With i from 1 to 3, the options sit at x = 300, 600 and 900.
            button.transform.position = new Vector3(300 * i, 0, 0); // apart, so that only the hovered option counts
            options[i - 1] = button.gameObject;
        }
        reroll.optionButton1 = options[0];
        reroll.optionButton2 = options[1];
        reroll.optionButton3 = options[2];

        // The CheckButton script sits on the parent "Buttons", and its two child buttons call its
        // methods.
        CheckButton checkButton = Ui.Object("Buttons", canvas).AddComponent<CheckButton>();
        Ui.Button("Dwarves", checkButton.transform, "Dwarves", checkButton.CheckDwarves);
        Ui.Button("Exit", checkButton.transform, "Exit", checkButton.Exit);

        Tooltip("Tooltip", canvas).AddComponent<TooltipItem>();
        Tooltip("TooltipDwarf", canvas).AddComponent<TooltipDwarf>();
        // The enemy tooltip uses the same script type as the dwarf tooltip; only the object name
        // and its text child differ.
        Tooltip("TooltipEnemy", canvas).AddComponent<TooltipDwarf>();
    }

    // An orc squad of an option: its looks and its "xN".
    static GameObject OrcPrefab(int option)
    {
        // A prefab, not a scene object: the option receives it as characterPrefab.
        GameObject orc = Engine.NewPrefab("Orc" + option);
        orc.AddComponent<UIEnemy>();
        Ui.DwarfParts(orc.transform);
        Ui.Text("OrcCount" + option, orc.transform);
        return orc;
    }

    static GameObject Tooltip(string name, Transform canvas)
    {
        // An image that follows the mouse, with a text child named after it; the caller adds the
        // tooltip script to what is returned.
        GameObject tooltip = Ui.Image(name, canvas).gameObject;
        tooltip.AddComponent<TooltipFollowMouse>();
        Ui.Text(name + "Text", tooltip.transform);
        return tooltip;
    }
}
