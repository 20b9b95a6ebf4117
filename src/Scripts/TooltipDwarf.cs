/*
 * Builds a rich-text stat summary for a dwarf from DwarfHelpers' total stats and shows it in this
 * panel. If a non-artifact item is held in SelectedItem, each stat also gets a green or red
 * difference from DwarfHelpers.CompareItem. GenerateTooltip lists the ordinary stats as text lines
 * and keeps the attack values and dexterity apart for the damage and speed lines. It then picks an
 * enemy layout when the dwarf has a bounty, or a player layout with level, profession and
 * ultimate. Start finds the selected-item slot and hides the panel until GenerateTooltip is first
 * called.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

// Main tooltip to show an overview of the stats of a dwarf.
public class TooltipDwarf : MonoBehaviour
{
    // The text field in the tooltip.
    private TMP_Text tooltipText;

    // To show stat comparison.
    private UIItem selectedItem;

    // On first startup.
    void Awake()
    {
        // The first TMP_Text on this object or its children receives all the generated text.
        tooltipText = GetComponentInChildren<TMP_Text>();
    }

    // On first startup after Awake().
    void Start()
    {
        selectedItem = null;
        // SelectedItem may not exist in a scene; then selectedItem stays null and no comparison is
        // ever shown.
        if(GameObject.Find("SelectedItem") != null)
        {
            selectedItem = GameObject.Find("SelectedItem").GetComponent<UIItem>();
        }
        gameObject.SetActive(false);
    }

    // Generates the tooltip text, colors it if special stuff is detected, then
    // finally shows the tooltip.
    public void GenerateTooltip(Dwarf dwarf)
    {
        string statText = "";
        int damageMin = 0;
        int damageMax = 0;
        int attackSpeed = 0;
        int dexterity = 0;
        Dictionary<string, int> statComparison = null;
        // Artifacts are never compared. The lookups below index the comparison directly, so it
        // must hold a key for every listed stat plus AttackMin, AttackMax, AttackSpeed and
        // Dexterity.
        if(selectedItem != null && selectedItem.item != null && selectedItem.item.type != "Artifact")
        {
            // Get the difference of stats, if any item is selected.
            statComparison = DwarfHelpers.Instance.CompareItem(dwarf, selectedItem.item);
        }

        if(DwarfHelpers.Instance.GetTotalStats(dwarf).Count > 0)
        {
            foreach (KeyValuePair<string, int> entry in DwarfHelpers.Instance.GetTotalStats(dwarf))
            {
                // Zero or negative stats are skipped entirely, so an attack stat that is not
                // positive stays 0 in the damage and speed lines.
                if(entry.Value > 0)
                {
                    // Non-attack stats become text lines; keys containing "Attack" are held back
                    // for the separate damage and speed lines.
                    if (!entry.Key.ToString().Contains("Attack"))
                    {
                        if (statComparison != null)
                        {
                            int diff = statComparison[entry.Key];
                            string diffText = "";
                            // A zero difference adds no marker at all.
                            if(diff > 0)
                            {
                                diffText = "<color=green>+" + diff + "</color>";
                            }
                            else
                            {
                                if(diff < 0)
                                {
                                    diffText = "<color=red>" + diff + "</color>";
                                }
                            }
                            statText += entry.Key + ": " + entry.Value + "  " + diffText + "\n";
                        }
                        else
                        {
                            statText += entry.Key + ": " + entry.Value + "\n";
                        }
                        // Store dexterity for later calculation.
                        if(entry.Key.ToString().Contains("Dexterity"))
                        {
                            dexterity = entry.Value;
                        }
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
                }
            }
        }

        string tooltip = "";
        // Dexterity adds straight onto attack speed: speed 120 with dexterity 30 gives 150, shown
        // as 1.50.
        attackSpeed = attackSpeed + dexterity;
        // A positive bounty marks an enemy, which gets no level, profession, ultimate or
        // comparison lines.
        if(dwarf.bounty > 0)
        {
            // Tooltip for enemies.
            string stringMinMax = "Damage: " + damageMin + " - " + damageMax;
            string stringAttackSpeed = "Attack Speed: " + (attackSpeed / 100.0f).ToString("0.00");
            string stringBounty = "Bounty: " + dwarf.bounty;
            tooltip = String.Format("<size=24><b>{0}</b></size>\n{1}\n{2}\n{3}\n\n{4}", dwarf.name, stringBounty, stringMinMax, stringAttackSpeed, statText);
        }
        else
        {
            string stringMinMaxDiff = "";
            string stringAttackSpeedDiff = "";
            if(statComparison != null)
            {
                // Stat comparison for damage is shown with colors.
                if(statComparison["AttackMin"] >= 0)
                {
                    // Unlike the per-stat lines, a zero damage difference still prints in green as
                    // +0.
                    stringMinMaxDiff = "<color=green>+" + statComparison["AttackMin"] + " - </color>";
                }
                else if(statComparison["AttackMin"] < 0)
                {
                    stringMinMaxDiff = "<color=red>" + statComparison["AttackMin"] + " - </color>";
                }
                if(statComparison["AttackMax"] >= 0)
                {
                    stringMinMaxDiff += "<color=green>+" + statComparison["AttackMax"] + "</color>";
                }
                else if(statComparison["AttackMax"] < 0)
                {
                    stringMinMaxDiff += "<color=red>" + statComparison["AttackMax"] + "</color>";
                }

                // Stat comparison for attack speed also includes dexterity.
                float diff = ((float)attackSpeed + statComparison["AttackSpeed"] + statComparison["Dexterity"] - (float)attackSpeed)/100.0f;
                // The attackSpeed terms cancel, so diff is the AttackSpeed plus Dexterity
                // difference over 100: +10 and +5 give +0.15.
                if(diff > 0)
                {
                    stringAttackSpeedDiff = "<color=green>+" + diff.ToString("0.00") + "</color>";
                }
                else if(diff < 0)
                {
                    stringAttackSpeedDiff = "<color=red>" + diff.ToString("0.00") + "</color>";
                }
            }

            // Tooltip for dwarfs.
            string stringMinMax = "Damage: " + damageMin + " - " + damageMax + "  " + stringMinMaxDiff;
            string stringAttackSpeed = "Attack Speed: " + (attackSpeed / 100.0f).ToString("0.00") + "  " + stringAttackSpeedDiff;
            string stringUltimate = "No Ultimate";
            if(dwarf.getUltimate() != "None")
            {
                // The number in brackets is the dwarf's maximum mana.
                stringUltimate = "Ultimate: " + dwarf.getUltimate() + " (" + dwarf.getMaxMana() + ")";
            }
            tooltip = String.Format("<size=24><b>{0} - LVL {1}</b></size>\n{2} - {3}\n{4}\n\n{5}\n{6}\n\n{7}", dwarf.name, dwarf.level, dwarf.GetProfession(), dwarf.GetMainAttribute(), stringUltimate, stringMinMax, stringAttackSpeed, statText);
        }

        tooltipText.text = tooltip;
        
        // Only showing happens here; the tooltip stays visible until other code deactivates it.
        gameObject.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
