/*
 * Holds the hint messages in a static list that the static constructor fills once, before first
 * use. Each entry is TextMeshPro rich text with a colored HINT prefix. HintPanel shows entry 0 on
 * level 1 and otherwise picks a random index from 1 to the last entry, so entry 0 appears only on
 * the first level.
 */
using System.Collections.Generic;

public static class Hints
{
    /// <summary>
    /// The list is public and mutable, and HintPanel reads Count each time it starts, so an entry
    /// added here can be picked at random.
    /// </summary>
    public static List<string> hints;

    static Hints()
    {
        hints = new List<string>();
        // This entry must stay first, because it is the one shown on the first level.
        hints.Add("<color=#40c4ffff>HINT:</color> The game autosaves after every battle.");
        hints.Add("<color=#40c4ffff>HINT:</color> Press 'ESC' to access the Guide for more information.");
        hints.Add("<color=#40c4ffff>HINT:</color> You can use 'R' to reroll and 'D' to open the inventory.");
        hints.Add("<color=#40c4ffff>HINT:</color> You can rename your dwarves by clicking on their name in the character sheet (click the EXP button in the inventory).");
        hints.Add("<color=#40c4ffff>HINT:</color> Dwarves won't do much with recruit spears, get weapons before more dwarves. <size=75%><color=yellow>PlayerOne</size></color>");
        hints.Add("<color=#40c4ffff>HINT:</color> If you want to add a hint to the game, join the Discord! <size=75%><color=yellow>PlayerTwo</size></color>");
        hints.Add("<color=#40c4ffff>HINT:</color> Most weapons are available to buy, but some only drop from specific enemies. <size=75%><color=yellow>PlayerTwo</size></color>");
        hints.Add("<color=#40c4ffff>HINT:</color> Retire an unneeded dwarf, he'll distribute his exp to the rest of the clan. <size=75%><color=yellow>PlayerThree</size></color>");
        hints.Add("<color=#40c4ffff>HINT:</color> All classes use Wisdom to charge their Ultimate abilities, not just casters. <size=75%><color=yellow>PlayerFour</size></color>");
        hints.Add("<color=#40c4ffff>HINT:</color> Switching the class of a Dwarf can be helpful in getting the desired stats you want for another class. <size=75%><color=yellow>PlayerFour</size></color>");
        hints.Add("<color=#40c4ffff>HINT:</color> If an artifact is UNIQUE then its effect doesn't stack. <size=75%><color=yellow>PlayerFive</size></color>");
        hints.Add("<color=#40c4ffff>HINT:</color> Elite orcs are strong and sly - to defeat them, weight in the front line is key. <size=75%><color=yellow>PlayerSix</size></color>");
    }
}
