/*
 * Displays the item offered by a buy or artifact roll, with its icon, rarity border and total
 * cost. The item tooltip shows while the pointer is over it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;

//Basically copied from statupgradebutton, excludes some buttons to stats that is no longer in this game's scope
public class UIBuy : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public Item item;
    private TooltipItem tooltip;

    public Image borderImage;
    public Image spriteImage;
    private TMP_Text itemCost;

    void Awake()
    {
        itemCost = GetComponentInChildren<TMP_Text>();
        tooltip = GameObject.Find("Tooltip").GetComponent<TooltipItem>();
        // Starts with the border and icon clear until ButtonCreator supplies an item.
        UpdateItem(null);
    }

    public void UpdateItem(Item item)
    {
        this.item = item;
        
        if (this.item != null)
        {
            spriteImage.color = Color.white;
            // The shown price is the same total cost that ButtonClick later deducts.
            itemCost.text = ItemDatabase.Instance.GetItemTotalCost(item).ToString();
            spriteImage.sprite = this.item.icon;

            borderImage.color = ItemDatabase.Instance.GetRarityColor(item);
        }
        else
        {
            borderImage.color = Color.clear;
            spriteImage.color = Color.clear;
        }
    }


    /// <summary>
    /// Used for the free artifact choice, and must come after UpdateItem, which sets the price
    /// text.
    /// </summary>
    public void ChangeItemCostText(string newText)
    {
        itemCost.text = newText;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (item != null)
        {
            tooltip.GenerateTooltip(item);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {

        tooltip.gameObject.SetActive(false);
    }

    /// <summary>
    /// When a reroll swaps the item under a cursor that hasn't moved, pointer-enter doesn't run
    /// again. This method tests the mouse against the rect directly and rebuilds the tooltip, and
    /// an inactive button skips it.
    /// </summary>
    public void CheckHover()
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        // refresh the tooltip if the mouse is hovering over this button
        RectTransform rect = gameObject.GetComponent<RectTransform>();
        Vector2 localMousePosition = rect.InverseTransformPoint(Input.mousePosition);

        if (rect.rect.Contains(localMousePosition))
        {
            if (item != null)
            {
                tooltip.GenerateTooltip(item);
            }
        }
    }
}
