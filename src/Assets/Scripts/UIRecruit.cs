using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;

//It's so similar to UIEnemy that I doubt I could genericize it and spare the lines
//Though there could be a gain in editing efficiency by fusing something together

public class UIRecruit : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public Dwarf dwarf; //We create a new dwarf on roll, this is it

    public int id;

    private Image[] spriteImages;

    private TooltipDwarf tooltip; //Use the same as enemies

    private TMP_Text recruitCostText;   //Populated on updating dwarves

    public Color renderColor;

    public int recruitCost;

    private void Awake()
    {
        // All Images under the slot are gathered once; UpdateDwarf then picks each one's part by
        // its name.
        spriteImages = GetComponentsInChildren<Image>();
        tooltip = GameObject.Find("TooltipDwarf").GetComponent<TooltipDwarf>();
        renderColor = Color.white;
        recruitCostText = GetComponentInChildren<TMP_Text>();

        UpdateDwarf(null);
    }

    void Start()
    {

    }

    public void UpdateDwarf(Dwarf dwarf)    //Used when we create a new dwarf after re-roll
    {
        this.dwarf = dwarf;


        foreach (Image spriteImage in spriteImages)
        {
            if (this.dwarf == null)
            {
                spriteImage.color = Color.clear;
            }
            else    //We have to check each one since they have different names
            {
                // Names match as substrings, so an image named WeaponOffhand also matches Offhand.
                // The Weapon names are checked afterwards, so their sprite and color are the ones
                // that remain.
                CheckSprite(spriteImage, "Offhand");
                CheckSprite(spriteImage, "WeaponOffhand");
                CheckSprite(spriteImage, "Body");
                CheckSprite(spriteImage, "Face");
                CheckSprite(spriteImage, "Helmet");
                CheckSprite(spriteImage, "Mainhand");
                CheckSprite(spriteImage, "WeaponMainhand");
                CheckSprite(spriteImage, "Shoulders");
                CheckSprite(spriteImage, "Shield");

                // The cost is set only when there is a dwarf; a null dwarf keeps the old cost and
                // its text. The cost follows clan size at roll time: 125 with 3 dwarves.
                recruitCost = MainManager.Instance.GetNewDwarfCost();
                recruitCostText.text = recruitCost.ToString();
            }
        }
    }

    //Its either None (we don't have that item) so set its color value to 0 and it doesnt render
    //Or we had that item, set it to white for rendering.
    private void CheckSprite(Image spriteImage, string name)    
    {
        // Image.ToString gives the object's name followed by its type, so this tests the
        // GameObject name.
        if (spriteImage.ToString().Contains(name))
        {
            if (dwarf.GetSpriteFromName(name) != null)
            {
                spriteImage.color = renderColor;
                spriteImage.sprite = dwarf.GetSpriteFromName(name);
            }
            else
            {
                spriteImage.color = Color.clear;
            }
        }    
        else if (spriteImage.ToString().Contains("RecruitCost"))
        {
            spriteImage.color = Color.white;
        }
    }


    public void OnPointerEnter(PointerEventData eventData)
    {
        if (dwarf != null)
        {
            tooltip.GenerateTooltip(dwarf);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {

        tooltip.gameObject.SetActive(false);
    }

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
            if (dwarf != null)
            {
                tooltip.GenerateTooltip(dwarf);
            }
        }
    }
}
