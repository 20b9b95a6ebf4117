/*
 * Shows one dwarf as stacked part images and shows its base stats in the shared TooltipBaseStats
 * on hover. Passing null makes every image clear.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;

public class DetailsDwarfBase : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{

    public Dwarf dwarf;

    private Image[] spriteImages;

    private TooltipBaseStats tooltip;

    private void Awake()
    {
        // Cached once, since UpdateDwarf only recolors and re-sprites these existing images.
        spriteImages = GetComponentsInChildren<Image>();
        tooltip = GameObject.Find("TooltipBaseStats").GetComponent<TooltipBaseStats>();

        UpdateDwarf(null);
    }

    //This one is redundant on main scene since all are selectable, used like this
    //Uses create dwarf once, then Sets sprites active or inactive depending on if null
    //Good practice to reset source every time
    public void UpdateDwarf(Dwarf dwarf)
    {
        this.dwarf = dwarf;

        foreach (Image spriteImage in spriteImages)
        {
            if (this.dwarf == null)
            {
                spriteImage.color = Color.clear;
            }
            else
            {
                CheckSprite(spriteImage, "Offhand");
                CheckSprite(spriteImage, "WeaponOffhand");
                CheckSprite(spriteImage, "Body");
                CheckSprite(spriteImage, "Face");
                CheckSprite(spriteImage, "Helmet");
                CheckSprite(spriteImage, "Mainhand");
                CheckSprite(spriteImage, "WeaponMainhand");
                CheckSprite(spriteImage, "Shoulders");
                CheckSprite(spriteImage, "Shield");
            }
        }
    }

    private void CheckSprite(Image spriteImage, string name)
    {
        // Images are matched by a substring of their ToString text, which includes the object
        // name. An image named WeaponOffhand therefore also matches Offhand, but the WeaponOffhand
        // check runs later and its result is the one that stays.
        if (spriteImage.ToString().Contains(name))
        {
            // A part the dwarf lacks is made clear, so no sprite left from an earlier dwarf stays
            // visible.
            if (dwarf.GetSpriteFromName(name) != null)
            {
                spriteImage.color = Color.white;
                spriteImage.sprite = dwarf.GetSpriteFromName(name);
            }
            else
            {
                spriteImage.color = Color.clear;
            }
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

        // Hidden on every exit, whether or not enter opened it.
        tooltip.gameObject.SetActive(false);
    }
}
