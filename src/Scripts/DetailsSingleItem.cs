using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

// Script for an item icon in the details modal. Can show tooltips.
public class DetailsSingleItem : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    // The image of the kind of item.
    public Image borderImage;
    public Item item;
    private Image spriteImage;
    private string itemString;
    private TooltipItem tooltip;

    // On first startup.
    void Awake()
    {
        spriteImage = GetComponent<Image>();
        tooltip = GameObject.Find("Tooltip").GetComponent<TooltipItem>();
        UpdateItem(null);
    }

    // Updates the item and its icon.
    public void UpdateItem(Item item)
    {
        this.item = item;
        if(this.item != null)
        {
            spriteImage.color = Color.white;
            spriteImage.sprite = this.item.icon;
            float width = spriteImage.sprite.bounds.size.x;
            float height = spriteImage.sprite.bounds.size.y;
            spriteImage.rectTransform.sizeDelta = new Vector2(width * 100, height * 100);
            if(borderImage != null)
            {
                borderImage.color = ItemDatabase.Instance.GetRarityColor(this.item);
            }
        }
        else
        {
            spriteImage.color = Color.clear;
            if(borderImage != null)
            {
                borderImage.color = Color.grey;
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
