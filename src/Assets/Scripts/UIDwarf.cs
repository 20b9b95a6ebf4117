using UnityEngine;
using UnityEngine.EventSystems;

// A battle position of the clan in the inventory; also the dwarf held under the pointer ("SelectedDwarf").
public class UIDwarf : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
{
    public Dwarf dwarf;
    public int position;

    // The picture of the dwarf and its artifact slots.
    private DetailsDwarfBase picture;
    private UIArtifact[] artifactSlots;

    private UIItem selectedItem;
    private UIDwarf selectedDwarf;
    private UIInventory uIInventory;
    private UIInventoryDwarf uIInventoryDwarf;
    private TooltipDwarf tooltip;
    private DetailsScript details;

    // On first startup.
    void Awake()
    {
        picture = GetComponentInChildren<DetailsDwarfBase>();
        artifactSlots = GetComponentsInChildren<UIArtifact>();
        selectedItem = GameObject.Find("SelectedItem").GetComponent<UIItem>();
        selectedDwarf = GameObject.Find("SelectedDwarf").GetComponentInChildren<UIDwarf>();
        uIInventory = GameObject.Find("InventoryPanel").GetComponent<UIInventory>();
        uIInventoryDwarf = GameObject.Find("CharacterPanel").GetComponent<UIInventoryDwarf>();
        tooltip = transform.root.Find("TooltipDwarf").GetComponent<TooltipDwarf>(); // the inventory's own, not the camp's
        details = GameObject.Find("Details").GetComponent<DetailsScript>();
    }

    public void UpdateDwarf(Dwarf dwarf)
    {
        this.dwarf = dwarf;
        picture.UpdateDwarf(dwarf);
        foreach (UIArtifact artifactSlot in artifactSlots)
        {
            artifactSlot.UpdateItem(dwarf == null ? null : dwarf.items["Artifact" + artifactSlot.slotID]);
        }
    }

    // Equips the held item, swaps the held dwarf to this position or takes this dwarf.
    public void OnPointerClick(PointerEventData eventData)
    {
        if (selectedItem.item != null)
        {
            if (dwarf == null || selectedItem.item.type == "Artifact")
            {
                return;
            }
            Item item = selectedItem.item;
            // What comes off must fit in the inventory, where the held item leaves a place (as SellArea refuses).
            if (MainManager.Instance.playerItems.Count - 1 + new Dwarf(dwarf).GiveItem(new Item(item)).Count > 20)
            {
                Debug.Log("Not enough inventory space!");
                return;
            }
            SoundManager.Instance.PlaySound("equip", true);
            MainManager.Instance.playerItems.Remove(item);
            selectedItem.UpdateItem(null);
            foreach (Item unequippedItem in dwarf.GiveItem(item))
            {
                MainManager.Instance.playerItems.Add(unequippedItem);
                uIInventory.AddNewItem(unequippedItem);
            }
            UpdateDwarf(dwarf);
        }
        else if (selectedDwarf.dwarf != null)
        {
            if (dwarf != null)
            {
                dwarf.position = selectedDwarf.dwarf.position;
            }
            selectedDwarf.dwarf.position = position;
            selectedDwarf.UpdateDwarf(null);
            uIInventoryDwarf.UpdateAll();
        }
        else if (dwarf != null)
        {
            selectedDwarf.UpdateDwarf(dwarf);
        }
    }

    // Opens the details view on this dwarf.
    public void OpenDetails()
    {
        if (dwarf != null)
        {
            details.gameObject.SetActive(true);
            details.UpdateDetails(dwarf);
        }
    }

    // Shows the tooltip on hover, compared with the held item.
    public void OnPointerEnter(PointerEventData eventData)
    {
        if (dwarf != null)
        {
            tooltip.GenerateTooltip(dwarf);
        }
    }

    // Hides the tooltip when the mouse is gone.
    public void OnPointerExit(PointerEventData eventData)
    {
        tooltip.gameObject.SetActive(false);
    }
}
