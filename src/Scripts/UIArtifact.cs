using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

// The slots for artifacts. Works without a dwarf though to move selected items around.
public class UIArtifact : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
{
    // Slot ID and the storage of the item.
    public UIDwarf dwarfSlot;
    public int slotID;
    public Item item;
    private Image spriteImage;

    // To get the item/dwarf selected and the tooltip for hover.
    private UIItem selectedItem;
    private UIDwarf selectedDwarf;
    private TooltipItem tooltip;

    // On first startup.
    void Awake()
    {
        spriteImage = GetComponent<Image>();
        selectedItem = GameObject.Find("SelectedItem").GetComponent<UIItem>();
        selectedDwarf = GameObject.Find("SelectedDwarf").GetComponentInChildren<UIDwarf>();
        tooltip = GameObject.Find("Tooltip").GetComponent<TooltipItem>();
        UpdateItem(null);
    }

    // Used to update the current item of this slot.
    public void UpdateItem(Item item)
    {
        this.item = item;
        if(this.item != null && dwarfSlot.dwarf != null)
        {
            spriteImage.color = Color.white;
            spriteImage.sprite = this.item.icon;
            float width = spriteImage.sprite.bounds.size.x;
            float height = spriteImage.sprite.bounds.size.y;
            spriteImage.rectTransform.sizeDelta = new Vector2(width * 100, height * 100);
        }
        else
        {
            spriteImage.color = Color.clear;
        }
    }

    // Handles clicks that are directed towards this item slot.
    public void OnPointerClick(PointerEventData eventData)
    {
        if(selectedDwarf.dwarf != null)
        {
            return;
        }
        if(dwarfSlot.dwarf == null)
        {
            return;
        }
        if(selectedItem.item != null && selectedItem.item.type != "Artifact")
        {
            return;
        }

        SoundManager.Instance.PlaySound("equip", true);
        if(this.item != null)
        {
            if(selectedItem.item != null)
            {
                // An item was selected.
                Item searchItem = MainManager.Instance.playerItems.Find(item => item == selectedItem.item);
                MainManager.Instance.playerItems.Remove(selectedItem.item);
                selectedItem.UpdateItem(this.item);
                MainManager.Instance.playerItems.Add(this.item);
                UpdateItem(searchItem);
                dwarfSlot.dwarf.items["Artifact" + slotID] = searchItem;
            }
            else
            {
                // No item was selected take out this item and place it in the inventory.
                selectedItem.UpdateItem(this.item);
                MainManager.Instance.playerItems.Add(this.item);
                dwarfSlot.dwarf.items["Artifact" + slotID] = null;
                UpdateItem(null);
            }
        }
        else
        {
            if(selectedItem.item != null)
            {
                // Slot was empty put the selected item on it.
                UpdateItem(selectedItem.item);
                dwarfSlot.dwarf.items["Artifact" + slotID] = selectedItem.item;
                MainManager.Instance.playerItems.Remove(selectedItem.item);
                selectedItem.UpdateItem(null);
            }
        }
    }

    // Shows the tooltip on hover if the item is valid.
    public void OnPointerEnter(PointerEventData eventData)
    {
        if(item != null)
        {
            tooltip.GenerateTooltip(item);
        }
    }

    // Hides the tooltip when the mouse is gone.
    public void OnPointerExit(PointerEventData eventData)
    {
        tooltip.gameObject.SetActive(false);
    }
}
