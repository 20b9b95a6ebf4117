using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

// An item slot of the inventory; also the item held under the pointer ("SelectedItem").
public class UIItem : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
{
    public Item item;
    public Image spriteImage;
    private Image borderImage;

    // To get the item/dwarf selected and the tooltip for hover.
    private UIItem selectedItem;
    private UIDwarf selectedDwarf;
    private TooltipItem tooltip;

    // On first startup.
    void Awake()
    {
        borderImage = GetComponent<Image>();
        selectedItem = GameObject.Find("SelectedItem").GetComponent<UIItem>();
        selectedDwarf = GameObject.Find("SelectedDwarf").GetComponentInChildren<UIDwarf>();
        tooltip = GameObject.Find("Tooltip").GetComponent<TooltipItem>();
        UpdateItem(null);
    }

    // Shows the icon and the rarity of the item, or nothing.
    public void UpdateItem(Item item)
    {
        this.item = item;
        if (this.item != null)
        {
            spriteImage.color = Color.white;
            spriteImage.sprite = this.item.icon;
            borderImage.color = ItemDatabase.Instance.GetRarityColor(this.item);
        }
        else
        {
            spriteImage.color = Color.clear;
            borderImage.color = Color.clear;
        }
    }

    // Takes the item of this slot; an item already held goes into its place.
    public void OnPointerClick(PointerEventData eventData)
    {
        if (selectedDwarf.dwarf != null)
        {
            return;
        }
        Item heldItem = selectedItem.item;
        selectedItem.UpdateItem(item);
        UpdateItem(heldItem);
    }

    // Shows the tooltip on hover if the item is valid.
    public void OnPointerEnter(PointerEventData eventData)
    {
        if (item != null)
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
