using System;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

// This tooltip shows the complete set of attributes of a dwarf.
public class TooltipBaseStats : MonoBehaviour
{
    // The text field in the tooltip.
    private TMP_Text tooltipText;

    // On first startup.
    void Start()
    {
        // The first child text field is cached before the tooltip hides itself.
        tooltipText = GetComponentInChildren<TMP_Text>();
        gameObject.SetActive(false);
    }

    // Generates the tooltip text, colors it if special stuff is detected, then
    // finally shows the tooltip.
    public void GenerateTooltip(Dwarf dwarf)
    {
        string statText = "";
        Dictionary<string, int> incomingItemDiff = DwarfHelpers.Instance.GetMainStatIncreaseFromItems(dwarf);
        Dictionary<string, int> incomingArtifactDiff = DwarfHelpers.Instance.GetMainStatChangeFromArtifacts(dwarf);
        if(dwarf.stats.Count > 0)
        {
            foreach (KeyValuePair<string, int> entry in dwarf.stats)
            {
                // Stats hold the total including growth. For example, a stat of 12 with growth 3
                // shows "9 (+3)".
                int baseValue = entry.Value - dwarf.statsGrowth[entry.Key];
                statText += entry.Key + ": " + baseValue;
                // Show stat growth.
                if(dwarf.statsGrowth[entry.Key] > 0)
                {
                    statText += " (<color=#40c4ffff>+" + dwarf.statsGrowth[entry.Key] + "</color>)";
                }
                // Show stat bonus from items.
                if(incomingItemDiff[entry.Key] > 0)
                {
                    statText += " (<color=green>+" + incomingItemDiff[entry.Key] + "</color>)";
                }
                // Show stat bonus from artifacts.
                if(incomingArtifactDiff[entry.Key] > 0)
                {
                    statText += " (<color=#ffe15dff>+" + incomingArtifactDiff[entry.Key] + "</color>)";
                }
                // A negative artifact value already carries its minus sign, so no "+" is added.
                if(incomingArtifactDiff[entry.Key] < 0)
                {
                    statText += " (<color=#ffe15dff>" + incomingArtifactDiff[entry.Key] + "</color>)";
                }
                statText += "\n";
            }
        }
        // The legend colors match the colors used for each bonus above.
        string tooltip = String.Format("<size=24><b>Stats: Base <color=#40c4ffff>Growth</color>" +
                " <color=green>Items</color> <color=#ffe15dff>Artifact</color></b></size>\n\n{0}", statText);
        tooltipText.text = tooltip;

        gameObject.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
