/*
 * Shows one loot item in a UI slot: its icon, plus a border tinted by its rarity colour. It opens
 * the shared "Tooltip" item tooltip while the pointer is over a filled slot. Passing null to
 * UpdateItem blanks the slot.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UILootItem : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public Item item;
    public Image spriteImage;
    private Image borderImage;
    private TooltipItem tooltip;

    private void Awake()
    {
        borderImage = GetComponent<Image>();
        tooltip = GameObject.Find("Tooltip").GetComponent<TooltipItem>();

        // Each slot starts blank until UpdateItem is called with an item.
        UpdateItem(null);
    }

    public void UpdateItem(Item item)
    {
        this.item = item;

        if (this.item != null)
        {
            // White is set again here because an empty slot turns the image clear, and the icon
            // would stay invisible otherwise.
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

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Empty slots show no tooltip, but leaving any slot still hides it.
        if (item != null)
        {
            tooltip.GenerateTooltip(item);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        tooltip.gameObject.SetActive(false);
    }
}
