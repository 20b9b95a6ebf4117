using System;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

// This script can generate the tooltip for an item and show it on screen.
public class TooltipItem : MonoBehaviour
{
    // The text field in the tooltip.
    private TMP_Text tooltipText;

    // On first startup.
    void Awake()
    {
        tooltipText = GetComponentInChildren<TMP_Text>();
    }

    // On first startup after Awake().
    void Start()
    {
        gameObject.SetActive(false);
    }

    // Generates the tooltip text, colors it regarding the rarity of the item, then
    // finally shows the tooltip.
    public void GenerateTooltip(Item item)
    {
        // String storage to generate the item information.
        // This piece is for the normal stat text (without attacks).
        string statText = "";
        int damageMin = 0;
        int damageMax = 0;
        int attackSpeed = 0;
        int manaCost = 100;
        if(item.stats.Count > 0)
        {
            foreach (KeyValuePair<string, int> entry in item.stats)
            {
                if (entry.Value > 0)
                {
                    if (!entry.Key.ToString().Contains("Attack"))
                    {
                        statText += entry.Key + ": " + entry.Value + "\n";
                    }
                    else if(entry.Key.ToString().Contains("AttackMin"))
                    {
                        damageMin = entry.Value;
                    }
                    else if(entry.Key.ToString().Contains("AttackMax"))
                    {
                        damageMax = entry.Value;
                    }
                    else if(entry.Key.ToString().Contains("AttackSpeed"))
                    {
                        attackSpeed = entry.Value;
                    }
                    else if(entry.Key.ToString().Contains("AttackMana"))
                    {
                        manaCost = entry.Value;
                    }
                }
            }
        }
        // Pieces for the tooltip text.
        string sell = "Sell for: " + (ItemDatabase.Instance.GetItemTotalCost(item) / 3);
        string colorStart = "<color=" + ItemDatabase.Instance.GetRarityColorHex(item) + ">";
        string rarityAndType = "";
        // First part (colored) of the tooltip.
        if(item.rarity == "normal")
        {
            rarityAndType += item.type;
        }
        else
        {
            rarityAndType += item.rarity + " " + item.type;
        }

        // Check for weapon items. Weapon items have no special stats but
        // attacks and a ultimate.
        if(damageMin > 0)
        {
            string stringMinMax = "Damage: " + damageMin + " - " + damageMax;
            string stringAttackSpeed = "Attack Speed: " + (attackSpeed / 100.0f).ToString("0.00");
            string stringUltimate = "No Ultimate";
            if(item.ultimate != "None")
            {
                stringUltimate = "Ultimate: " + item.ultimate + " (" + manaCost + ")";
            }
            else if(item.specialStats.Count > 0)
            {
                string stringSpecial = "Passive: ";
                foreach (KeyValuePair<string, int> entry in item.specialStats)
                {
                    if(stringSpecial != "Passive: ")
                    {
                        stringSpecial += ", ";
                    }
                    stringSpecial += entry.Key;
                }
                stringUltimate = stringSpecial;
            }
            string tooltip = String.Format("<size=24><b>{0}</b></size></color>\n{1} - {2}\n{3}\n\n{4}\n{5}\n\n{6}\n{7}", item.title, rarityAndType, item.profession, stringUltimate, stringMinMax, stringAttackSpeed, statText, sell);
            colorStart += tooltip;
        }
        else if(item.type.Contains("Shield"))
        {
            // Shield items are special because it has a ultimate but still stats.
            string stringUltimate = "Ultimate: " + item.ultimate + " (" + manaCost + ")";
            string tooltip = String.Format("<size=24><b>{0}</b></size></color>\n{1} - {2}\n{3}\n\n{4}\n{5}", item.title, rarityAndType, item.profession, stringUltimate, statText, sell);
            colorStart += tooltip;
        }
        else if(item.type.Contains("Artifact"))
        {
            // Artifact items have no stat text but a description.

            string tooltip = String.Format("<size=24><b>{0}</b></size></color>\n{1} - {2}\n\n{3}\n\n{4}", item.title, rarityAndType, item.profession, item.description, sell);
            colorStart += tooltip;
        }
        else if(item.specialStats.Count > 0)
        {
            // This checks for somewhat exclusive items with special passive stats.
            string stringSpecial = "";
            foreach (KeyValuePair<string, int> entry in item.specialStats)
            {
                if(stringSpecial != "")
                {
                    stringSpecial += ", ";
                }
                stringSpecial += entry.Key;
            }
            string tooltip = String.Format("<size=24><b>{0}</b></size></color>\n{1} - {2}\nPassive: {3}\n\n{4}\n{5}", item.title, rarityAndType, item.profession, stringSpecial, statText, sell);
            colorStart += tooltip;
        }
        else
        {
            // The last default option prints out an attribute item.
            string tooltip = String.Format("<size=24><b>{0}</b></size></color>\n{1} - {2}\n\n{3}\n{4}", item.title, rarityAndType, item.profession, statText, sell);
            colorStart += tooltip;
        }

        // Assign text and show tooltip.
        tooltipText.text = colorStart;

        gameObject.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
