/*
 * Displays one enemy squad as layered part images tinted by renderColor, with an "x" count, and
 * shows the enemy tooltip on hover. ButtonCreator fills it during a battle roll and later reads
 * its dwarf and enemyAmount.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;

public class UIEnemy : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public Dwarf dwarf;

    public int id;

    private Image[] spriteImages;

    private TooltipDwarf tooltip;

    private TMP_Text enemyCounter;

    public Color renderColor;

    public int enemyAmount;

    private void Awake()
    {
        enemyCounter = GetComponentInChildren<TMP_Text>();
        tooltip = GameObject.Find("TooltipEnemy").GetComponent<TooltipDwarf>();

        spriteImages = GetComponentsInChildren<Image>();
        // White is the default tint; ButtonCreator sets black before its UpdateDwarf call, so
        // rolled enemies draw black.
        renderColor = Color.white;

        // With enemyAmount still 0, this shows "x0" and makes every image clear.
        UpdateDwarf(null);
    }

    void Start()
    {

    }

    public void UpdateDwarf(Dwarf dwarf)
    {
        this.dwarf = dwarf;
        // The text uses the current enemyAmount, so the amount must be set before this is called.
        enemyCounter.text = "x" + enemyAmount;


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
        // Parts are found by name substring, so WeaponMainhand images also match Mainhand. The
        // WeaponMainhand check comes later and decides what those images keep.
        if (spriteImage.ToString().Contains(name))
        {
            if (dwarf.GetSpriteFromName(name) != null)
            {
                // Parts the dwarf has use renderColor, and missing parts become clear.
                spriteImage.color = renderColor;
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

        tooltip.gameObject.SetActive(false);
    }
}
