/*
 * Shows one dwarf in the UI by tinting and swapping the child Image components that make up its
 * portrait, and shows up to two icons for artifacts listed in battleStats. UpdateDwarf stores the
 * dwarf, picks a tint from its fallen and revived flags, runs every child image through
 * CheckSprite once per body-part name, and then calls CheckArtifactUsage. battleStats must be
 * assigned before UpdateDwarf for the artifact icons to change.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;


public class DwarfItem : MonoBehaviour
{
    public Dwarf dwarf;
    public Image artifactImage1;
    public Image artifactImage2;
    public int id;
    private Image[] spriteImages;

    public Color renderColor;
    public Dictionary<string, int> battleStats;

    private void Awake()
    {
        spriteImages = GetComponentsInChildren<Image>();
        renderColor = Color.white;

        // With no dwarf every child image is made clear, so an empty slot shows nothing.
        UpdateDwarf(null);
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    public void UpdateDwarf(Dwarf dwarf)
    {
        this.dwarf = dwarf;
        renderColor = Color.white;

        foreach (Image spriteImage in spriteImages)
        {
            if (this.dwarf == null)
            {
                spriteImage.color = Color.clear;
            }
            else
            {
                if (this.dwarf.hasFallen)
                {
                    renderColor = Color.red;
                }

                // This is checked after the fallen flag, so a dwarf that is both fallen and
                // revived is tinted green.
                if (this.dwarf.wasRevived)
                {
                    renderColor = Color.green;
                }

                // An image whose name matches none of these keeps its sprite and color, except
                // RecruitCost images, which CheckSprite turns white.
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

        CheckArtifactUsage();
    }

    private void CheckArtifactUsage()
    {

        if (battleStats == null)
        {
            return;
        }

        List<Sprite> artifactSprites = new List<Sprite>();
        artifactImage1.gameObject.SetActive(false);
        artifactImage2.gameObject.SetActive(false);

        // Icons fill the slots in this order, so with all three keys present the feather icon is
        // not shown.
        if (battleStats.ContainsKey("bockBeerUsed"))
        {
            artifactSprites.Add(Resources.Load<Sprite>("Sprites/Items/strong_beer"));
        }

        if (battleStats.ContainsKey("wardingAmuletUsed"))
        {
            artifactSprites.Add(Resources.Load<Sprite>("Sprites/Items/amulet_warding"));
        }

        if (battleStats.ContainsKey("phoenixFeatherUsed"))
        {
            artifactSprites.Add(Resources.Load<Sprite>("Sprites/Items/phoenix_feather"));
        }

        if (artifactSprites.Count > 0)
        {
            artifactImage1.gameObject.SetActive(true);
            artifactImage1.sprite = artifactSprites[0];
        }
        
        if (artifactSprites.Count > 1)
        {
            artifactImage2.gameObject.SetActive(true);
            artifactImage2.sprite = artifactSprites[1];
        }
    }

    private void CheckSprite(Image spriteImage, string name)
    {
        // A Unity object's ToString includes its GameObject name, so this is a substring match on
        // that name; "WeaponOffhand" also contains "Offhand", so that image is matched twice and
        // the later call wins.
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
}
