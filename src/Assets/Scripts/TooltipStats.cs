/*
 * Builds and shows a text tooltip from a DwarfItem's battle stats and its dwarf's name, level and
 * experience. The panel hides itself in Start, and each GenerateTooltip call rewrites the text and
 * shows the panel again.
 */
using UnityEngine;
using TMPro;
using System.Collections.Generic;

public class TooltipStats : MonoBehaviour
{
    private TMP_Text tooltipText;

    private void Start()
    {
        tooltipText = GetComponentInChildren<TMP_Text>();
        // The panel starts hidden. tooltipText is fetched in Start, so it is only set after this
        // object has started.
        gameObject.SetActive(false);
    }

    public void GenerateTooltip(DwarfItem dwarfItem)
    {
        Dictionary<string, int> statsDict = dwarfItem.battleStats;

        string tooltipString = "";

        // Fallen is checked first, so a dwarf with both flags set is labelled "(Fallen)".
        if (dwarfItem.dwarf.hasFallen == true)
        {
            tooltipString += dwarfItem.dwarf.name + " (Fallen)" + "\n\n";
        }
        else if (dwarfItem.dwarf.wasRevived == true)
        {
            tooltipString += dwarfItem.dwarf.name + " (Revived)" + "\n\n";
        }
        else
        {
            tooltipString += dwarfItem.dwarf.name + "\n\n";
        }
        // Direct indexing needs the keys damageDealt, damageReceived, healDone, kills and levelUps
        // in battleStats. If any key is missing, a KeyNotFoundException is thrown.
        tooltipString += "Damage Dealt: " + statsDict["damageDealt"].ToString() + "\n";
        tooltipString += "Damage Received: " + statsDict["damageReceived"] + "\n";
        tooltipString += "Healing Done: " + statsDict["healDone"] + "\n";
        tooltipString += "Kills: " + statsDict["kills"] + "\n";
        tooltipString += "\n";
        // For example, a dwarf at level 5 with levelUps 2 shows "Level: 5 (+2)".
        tooltipString += "Level: " + dwarfItem.dwarf.level.ToString() + $" (+{statsDict["levelUps"]})" + "\n";
        tooltipString += "Exp: " + dwarfItem.dwarf.exp.ToString() + "/" + dwarfItem.dwarf.GetExpForNextLevel().ToString() + "\n";
        

        tooltipText.text = tooltipString;

        gameObject.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        
    }


}
