// Scene 2 of the game (the inventory, loaded over the camp), built in code for the stand-in: the objects, names and
// inspector references its scripts look up.
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class InventoryScene
{
    public static void Build()
    {
        Transform canvas = Ui.Object("InventoryCanvas", null).transform;
        // ButtonsInventory sits on the root object itself, so the ToWar button below can call its
        // UnloadScene.
        ButtonsInventory buttons = canvas.gameObject.AddComponent<ButtonsInventory>();
        Ui.Text("Headline (TMP)", canvas);
        // The button gets no label of its own. The first text found on it or its children is
        // renamed, so it can be looked up as ToWarText (TMP).
        Ui.Button("ToWar", canvas, "", buttons.UnloadScene).GetComponentInChildren<TMP_Text>().name = "ToWarText (TMP)";

        Transform inventoryPanel = Ui.Object("InventoryPanel", canvas).transform;
        inventoryPanel.gameObject.AddComponent<UIInventory>();
        // Twenty slots, ItemSlot0 to ItemSlot19, all beneath the panel that carries UIInventory.
        for (int i = 0; i < 20; i++)
        {
            ItemSlot("ItemSlot" + i, inventoryPanel);
        }

        Transform characterPanel = Ui.Object("CharacterPanel", canvas).transform;
        characterPanel.gameObject.AddComponent<UIInventoryDwarf>();
        // Ten dwarf slots, DwarfSlot0 to DwarfSlot9. Each holds a picture, two artifact images and
        // a Details button that opens that slot.
        for (int i = 0; i < 10; i++)
        {
            UIDwarf slot = Ui.Object("DwarfSlot" + i, characterPanel).AddComponent<UIDwarf>();
            Picture(slot.transform);
            // The two artifact places get slotID 1 and 2 and keep a reference back to the slot
            // they belong to.
            for (int id = 1; id <= 2; id++)
            {
                UIArtifact artifact = Ui.Image("Artifact" + id, slot.transform).gameObject.AddComponent<UIArtifact>();
                artifact.slotID = id;
                artifact.dwarfSlot = slot;
            }
            Ui.Button("DetailsButton", slot.transform, "Details", slot.OpenDetails);
        }

        // What the pointer carries: an item slot for an item, and for a dwarf a UIDwarf named
        // HeldDwarf with its own picture.
        ItemSlot("SelectedItem", canvas).gameObject.AddComponent<ItemFollowMouse>();
        GameObject selectedDwarf = Ui.Object("SelectedDwarf", canvas);
        selectedDwarf.AddComponent<ItemFollowMouse>();
        Picture(Ui.Object("HeldDwarf", selectedDwarf.transform).AddComponent<UIDwarf>().transform);
        Ui.Image("SellArea", canvas).gameObject.AddComponent<SellArea>();

        Details(canvas);
        Tooltip<TooltipItem>("Tooltip", canvas);
        Tooltip<TooltipDwarf>("TooltipDwarf", canvas);
        Tooltip<TooltipBaseStats>("TooltipBaseStats", canvas);
    }

    // An item slot: the border Image with the UIItem and the icon child.
    private static UIItem ItemSlot(string name, Transform parent)
    {
        UIItem slot = Ui.Image(name, parent).gameObject.AddComponent<UIItem>();
        slot.spriteImage = Ui.Image("Icon", slot.transform);
        return slot;
    }

    // The picture of a dwarf.
    private static DetailsDwarfBase Picture(Transform parent)
    {
        GameObject picture = Ui.Object("Picture", parent);
        Ui.DwarfParts(picture.transform);
        return picture.AddComponent<DetailsDwarfBase>();
    }

    // The details view of a dwarf, with its pages, items and the rename window.
    private static void Details(Transform canvas)
    {
        GameObject view = Ui.Object("Details", canvas);
        DetailsScript details = view.AddComponent<DetailsScript>();
        // The details view has its own picture and six single-item places: main hand, helmet,
        // shoulders, off hand and two artifacts.
        details.dwarfNameTMP = Ui.Text("DwarfName", view.transform);
        details.statTitleTMP = Ui.Text("StatTitle", view.transform);
        details.statTextTMP = Ui.Text("StatText", view.transform);
        details.ultimateTextTMP = Ui.Text("UltimateText", view.transform);
        details.detailsDwarfBase = Picture(view.transform);
        details.detailsMainHand = Ui.Image("ItemMainHand", view.transform).gameObject.AddComponent<DetailsSingleItem>();
        details.detailsHelmet = Ui.Image("ItemHelmet", view.transform).gameObject.AddComponent<DetailsSingleItem>();
        details.detailsShoulders = Ui.Image("ItemShoulders", view.transform).gameObject.AddComponent<DetailsSingleItem>();
        details.detailsOffHand = Ui.Image("ItemOffHand", view.transform).gameObject.AddComponent<DetailsSingleItem>();
        details.detailsArtifact1 = Ui.Image("ItemArtifact1", view.transform).gameObject.AddComponent<DetailsSingleItem>();
        details.detailsArtifact2 = Ui.Image("ItemArtifact2", view.transform).gameObject.AddComponent<DetailsSingleItem>();
        Ui.Button("InfoPrev", view.transform, "<", details.InfoPrev);
        Ui.Button("InfoNext", view.transform, ">", details.InfoNext);

        GameObject nameWindow = Ui.Object("NewNameWindow", view.transform);
        // Confirming typed text hands it to ReadStringNameInput. OK and Cancel each call their
        // method on the details script and then hide the window.
        Ui.Object("NameInput", nameWindow.transform).AddComponent<InputField>().onEndEdit = details.ReadStringNameInput;
        Ui.Button("OK", nameWindow.transform, "OK", () => { details.NewNameOK(); nameWindow.SetActive(false); });
        Button cancel = Ui.Button("Cancel", nameWindow.transform, "Cancel", () => { details.NewNameCancel(); nameWindow.SetActive(false); });
        // Closing the view first clicks Cancel in code, so a rename still open is cancelled and
        // its window hidden before the view goes.
        Ui.Button("Close", view.transform, "X", () => { cancel.onClick.Invoke(); view.SetActive(false); });
        // Hidden only after its children are built. Rename shows it again before OpenNewNameWindow
        // runs, and until then NameInput, OK and Cancel are not active.
        nameWindow.SetActive(false);
        Ui.Button("Rename", view.transform, "Rename", () => { nameWindow.SetActive(true); details.OpenNewNameWindow(); });
    }

    // A tooltip with its text child.
    private static void Tooltip<T>(string name, Transform canvas) where T : Component
    {
        // Unlike the camp's tooltips, these are plain objects with no Image and no
        // TooltipFollowMouse; T is the tooltip script.
        GameObject tooltip = Ui.Object(name, canvas);
        tooltip.AddComponent<T>();
        Ui.Text(name + "Text", tooltip.transform);
    }
}
