/*
 * Fills a details modal for one dwarf. UpdateDetails stores the dwarf, passes its base stats and
 * each equipped item to the slot components, then rebuilds the stat page and the ultimate text.
 * The stat page is one of four, chosen by _infoSite; InfoPrev and InfoNext step it with wraparound
 * and redraw, and they read _dwarf, so UpdateDetails must run first. Renaming runs
 * OpenNewNameWindow, then ReadStringNameInput on each input, then NewNameOK or NewNameCancel.
 * _dwarfNameNew carries the validated name between those calls, and the MainManager typing flag is
 * set and cleared around them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

// Utility class to view the stats of a dwarf with its items.
public class DetailsScript : MonoBehaviour
{
    // Text fields to set the dwarf's name and stats.
    public TMP_Text dwarfNameTMP;
    /// <summary>
    /// UpdateInfo writes the title and body of the current stat page; UpdateUltimateText writes the
    /// ultimate box.
    /// </summary>
    public TMP_Text statTitleTMP;
    public TMP_Text statTextTMP;
    public TMP_Text ultimateTextTMP;

    // The base stats of the dwarf (attributes, size, profession).
    public DetailsDwarfBase detailsDwarfBase;

    // The individual items of the dwarf.
    public DetailsSingleItem detailsMainHand;
    public DetailsSingleItem detailsHelmet;
    public DetailsSingleItem detailsShoulders;
    public DetailsSingleItem detailsOffHand;
    public DetailsSingleItem detailsArtifact1;
    public DetailsSingleItem detailsArtifact2;

    // Stats that are shown in the details modal info sites.
    List<string> _statTitle = new List<string>()
    {
        "Main Stats", "Secondary Stats", "Battle Stats", "Passives"
    };
    /// <summary>
    /// Index into _statTitle, kept in 0 to _infoSiteMax-1. Values 0 to 3 match the main, secondary,
    /// battle and passive branches in UpdateInfo.
    /// </summary>
    int _infoSite;
    int _infoSiteMax;

    // The dwarf to view.
    Dwarf _dwarf;

    // String to store a change of the name.
    string _dwarfName;
    /// <summary>
    /// An empty string means no valid pending name, and NewNameOK then changes nothing.
    /// </summary>
    string _dwarfNameNew = "";

    // On first startup.
    void Awake()
    {
        // The page count comes from the title list. UpdateInfo only has branches for pages 0 to 3,
        // so a fifth title would show with an empty body.
        _infoSiteMax = _statTitle.Count;
        _infoSite = 0;
    }

    // On first startup after Awake().
    void Start()
    {
        // Awake has already run, so the page count is set even though the modal starts hidden.
        gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }

    // Updates the entire details modal.
    public void UpdateDetails(Dwarf dwarf)
    {
        _dwarf = dwarf;
        _dwarfName = dwarf.name;
        dwarfNameTMP.text = dwarf.name;
        detailsDwarfBase.UpdateDwarf(dwarf);
        // The items dictionary must hold every slot key, even with null values, because the
        // indexer throws KeyNotFoundException for a missing key.
        detailsMainHand.UpdateItem(dwarf.items["WeaponMainhand"]);
        // With no main-hand weapon, the main-hand slot shows the shield instead. If both are null,
        // the slot stays cleared.
        if (dwarf.items["WeaponMainhand"] == null)
        {
            detailsMainHand.UpdateItem(dwarf.items["Shield"]);
        }
        detailsHelmet.UpdateItem(dwarf.items["Helmet"]);
        detailsShoulders.UpdateItem(dwarf.items["Shoulders"]);
        detailsOffHand.UpdateItem(dwarf.items["WeaponOffhand"]);
        detailsArtifact1.UpdateItem(dwarf.items["Artifact1"]);
        detailsArtifact2.UpdateItem(dwarf.items["Artifact2"]);
        // _infoSite is not reset here, so opening another dwarf stays on the same page.
        UpdateInfo();
        UpdateUltimateText();
    }

    // Updates the ULT text box.
    private void UpdateUltimateText()
    {
        string ult = _dwarf.getUltimate();
        // getUltimate returns "None" when the dwarf has no ultimate.
        if (ult == "None")
        {
            ultimateTextTMP.text = "No ultimate available.";
            return;
        }

        if (ItemDescriptions.UltimateDescriptions.ContainsKey(ult))
        {
            // Orange header with the name and max mana, for example "Name (100): ".
            string ultString = "<color=orange>" + ult + " (" + _dwarf.getMaxMana() + ")</color>: ";
            List<int> scalingNumbers = DwarfHelpers.Instance.GetUltimateScalingNumbers(_dwarf);
            int scalingSize = scalingNumbers.Count;
            // The count of scaling values decides how many placeholders are filled, so the
            // description must use {0} up to {count-1}. For example, [30, 5] fills {0} and {1}.
            // With zero or more than three values the raw description is appended, and any
            // placeholders in it stay as literal text.
            switch (scalingSize)
            {
                case 1:
                    ultString += string.Format(ItemDescriptions.UltimateDescriptions[ult], scalingNumbers[0]);
                    break;
                case 2:
                    ultString += string.Format(ItemDescriptions.UltimateDescriptions[ult], scalingNumbers[0], scalingNumbers[1]);
                    break;
                case 3:
                    ultString += string.Format(ItemDescriptions.UltimateDescriptions[ult], scalingNumbers[0], scalingNumbers[1], scalingNumbers[2]);
                    break;
                default:
                    ultString += ItemDescriptions.UltimateDescriptions[ult];
                    break;
            }
            ultimateTextTMP.text = ultString;
        }
        else
        {
            ultimateTextTMP.text = "No description available.";
        }
    }

    // Validates the new name of the dwarf.
    public void ReadStringNameInput(string newName)
    {
        // Only letters and spaces match, with no digits. An empty input matches but fails the
        // length check of 3 to 16 characters inclusive.
        bool isAlphaNumeric = new System.Text.RegularExpressions.Regex("^[a-zA-Z ]*$").IsMatch(newName);
        // Cleared first, so an invalid input also discards an earlier valid one. NewNameOK applies
        // a name only if the latest input passed.
        _dwarfNameNew = "";
        if (isAlphaNumeric == true && newName.Length >= 3 && newName.Length <= 16)
        {
            _dwarfNameNew = newName;
        }
    }

    // Applies the new name.
    public void NewNameOK()
    {
        // The typing flag is cleared whether or not a name is applied.
        MainManager.Instance.userIsTyping = false;
        if (_dwarfNameNew != "")
        {
            _dwarfName = _dwarfNameNew;
            _dwarf.name = _dwarfNameNew;
            dwarfNameTMP.text = _dwarfNameNew;
        }
    }

    // Rejects the new name.
    public void NewNameCancel()
    {
        MainManager.Instance.userIsTyping = false;
        _dwarfNameNew = "";
    }

    // Starts changing the name of the dwarf.
    public void OpenNewNameWindow()
    {
        MainManager.Instance.userIsTyping = true;
        _dwarfNameNew = "";
    }

    // Jumps to the previous info site.
    public void InfoPrev()
    {
        // Wraps backwards: page 0 becomes -1 and then 3.
        _infoSite--;
        if(_infoSite < 0)
        {
            _infoSite = _infoSiteMax-1;
        }
        UpdateInfo();
    }

    // Jumps to the next info site.
    public void InfoNext()
    {
        // Wraps forwards: page 3 becomes 4 and then 0.
        _infoSite ++;
        if(_infoSite > _infoSiteMax-1)
        {
            _infoSite = 0;
        }
        UpdateInfo();
    }

    // Updates the two stat horizontal texts.
    private void UpdateInfo()
    {
        statTitleTMP.text = _statTitle[_infoSite];
        // Each page branch appends to this string, and it is written out once at the end.
        string text = "";
        if(_infoSite == 0)
        {
            // Main stats.
            text = "LVL: <color=#5d95ffff>" + _dwarf.level + "</color>";
            // Shows the experience so far against the amount needed for the next level.
            text += " (EXP: <color=#5d95ffff>" + _dwarf.exp + "/" + _dwarf.GetExpForNextLevel() + "</color>)\n";
            text += "Health: <color=#5d95ffff>" + DwarfHelpers.Instance.GetMaxHP(_dwarf) + "</color>\n";
            // The list must have at least one entry. Two entries show a min-max range; a single
            // entry shows a heal amount for a Priest and an attack value otherwise.
            List<int> attacks = DwarfHelpers.Instance.GetBaseAttack(_dwarf);
            if(attacks.Count > 1)
            {
                // Show attack range.
                text += "Base Attack: <color=#5d95ffff>" + attacks[0] + " - " + attacks[1] + "</color>\n";
            }
            else if (_dwarf.GetProfession() == "Priest")
            {
                // Show attack as heal amount.
                text += "Base Heal: <color=#5d95ffff>" + attacks[0] + "</color>\n";
            }
            else
            {
                // Show single power attack value.
                text += "Base Attack: <color=#5d95ffff>" + attacks[0] + "</color>\n";
            }

            foreach (KeyValuePair<string, int> entry in DwarfHelpers.Instance.GetTotalStats(_dwarf))
            {
                // Attack keys are skipped because the attack line above already covers them.
                if (!entry.Key.Contains("Attack"))
                {
                    text += entry.Key + ": <color=#5d95ffff>" + entry.Value + "</color>\n";
                }
            }
            
        }
        
        if(_infoSite == 1)
        {
            // Secondary stats.
            foreach (KeyValuePair<string, int> entry in DwarfHelpers.Instance.GetSecondaryStatsDisplay(_dwarf))
            {
                if (entry.Key == "Life Regen")
                {
                    text += entry.Key + ": <color=#5d95ffff>" + entry.Value + "</color>\n";
                }
                else if (entry.Key == "Attack Speed")
                {
                    // Attack speed is stored in hundredths, so 125 shows as "1.25". Life regen is
                    // a plain number, and every other secondary stat gets a percent sign.
                    text += entry.Key + ": <color=#5d95ffff>" + ((float)entry.Value / 100.0f).ToString("0.00") + "</color>\n";
                }
                else
                {
                    text += entry.Key + ": <color=#5d95ffff>" + entry.Value + "%</color>\n";
                }
                
            }
        }

        if(_infoSite == 2)
        {
            // Battle stats.
            foreach (KeyValuePair<string, int> entry in _dwarf.statsBattle)
            {
                text += entry.Key + ": <color=#5d95ffff>" + entry.Value + "</color>\n";
            }
        }

        if(_infoSite == 3)
        {
            // Passives.
            Dictionary<string, int> passives = DwarfHelpers.Instance.GetPassives(_dwarf);
            // An empty passives dictionary replaces the whole page with a message.
            if (passives.Count > 0)
            {
                foreach (KeyValuePair<string, int> entry in passives)
                {
                    text += "<color=orange>" + entry.Key + "</color>: ";
                    // Every passive name needs an entry in PassiveDescriptions, since its indexer
                    // is used without a ContainsKey check. Placeholder filling works as it does
                    // for the ultimate.
                    List<int> scalingNumbers = DwarfHelpers.Instance.GetPassiveScalingNumbers(_dwarf, entry.Key);
                    int scalingSize = scalingNumbers.Count;
                    switch (scalingSize)
                    {
                        case 1:
                            text += string.Format(ItemDescriptions.PassiveDescriptions[entry.Key], scalingNumbers[0]);
                            break;
                        case 2:
                            text += string.Format(ItemDescriptions.PassiveDescriptions[entry.Key], scalingNumbers[0], scalingNumbers[1]);
                            break;
                        case 3:
                            text += string.Format(ItemDescriptions.PassiveDescriptions[entry.Key], scalingNumbers[0], scalingNumbers[1], scalingNumbers[2]);
                            break;
                        default:
                            text += ItemDescriptions.PassiveDescriptions[entry.Key];
                            break;
                    }
                    text += "\n";
                }

            }
            else
            {
                text = "This dwarf has no passive effects.";
            }
        }
        
        statTextTMP.text = text;
    }
}
