/*
 * Puts one fixed rich-text changelog into a TextMeshPro label when the object wakes. The text
 * comes from patch_0_5_2, and more changelog texts are kept as public static strings built the
 * same way. A blue heading opens an update section and a red heading opens a hotfix. Orange
 * headings group the entries, and each entry starts with "-" and sits inside an indent tag.
 */
using UnityEngine;
using TMPro;

public class PatchNotes : MonoBehaviour
{
    public TMP_Text patchNoteText;

    private void Awake()
    {
        // This runs in Awake, so the label shows the text before the first frame. patchNoteText
        // must be assigned in the Inspector, or this line throws.
        patchNoteText.text = patch_0_5_2;
    }

    /// <summary>
    /// Each line ends in \r\n and a bare \r\n leaves a blank line between sections. Each entry is
    /// wrapped in &lt;indent=10&gt;…&lt;/indent&gt; so that wrapped lines line up under the text
    /// and not under the dash.
    /// </summary>
    public static string patch_0_5_2 = "<color=blue>*V0.5.2 Update*</color>\r\n\r\n" +
                "<color=orange>*Changes*</color>\r\n" +
                "-<indent=10>Updated UI.</indent>\r\n" +
                "-<indent=10>Added hints to the battle summary.</indent>\r\n" +
                "-<indent=10>Added battle timer to the battle summary.</indent>\r\n" +
                "-<indent=10>Reduced number of maximum loot items from 9 to 8.</indent>\r\n" +
                "\r\n" +
                "<color=orange>*Bug Fixes*</color>\r\n" +
                "-<indent=10>Fixed a bug where speed and weight were not correctly displayed in the detailed view.</indent>\r\n" +
                "-<indent=10>Fixed a bug where the shield of a knight could disappear when equipping a new weapon.</indent>";

    /// <summary>
    /// This string holds two sections, a red hotfix block first and then the blue update block. A
    /// blank line separates them and a doubled \r\n before the update heading widens the gap.
    /// </summary>
    public static string patch_0_5_0 = "<color=red>*V0.5.1 Hotfix*</color>\r\n" +
                "\r\n" +
                "-<indent=10>Fixed a bug where the music would stop playing after the first battle.</indent>\r\n" +
                "-<indent=10>Changed all background image sizes and ratios to better fit the style.</indent>\r\n" +
                "-<indent=10>Updated logo.</indent>\r\n" +
                "\r\n" +
                "\r\n" +
                "<color=blue>*V0.5.0 Update*</color>\r\n" +
                "\r\n" +
                "<color=orange>*New Features*</color>\r\n" +
                "-<indent=10>Added UI sounds!</indent>\r\n" +
                "-<indent=10>Added separate sliders for sound and music.</indent>\r\n" +
                "-<indent=10>Daggers will now have 2 different categories: main-hand and off-hand.\r\n" +
                "  - Attack Speed will be the average between main-hand and off-hand.\r\n" +
                "  - Daggers (off-hand) can have new Passives similar to Quivers on them.</indent>\r\n" +
                "-<indent=10>Added 2 new items:\r\n" +
                "  - Assassins Razor: Dagger (off-hand) - Thief - Passive: Poison Blade (battle 0+)\r\n" +
                "  - White Demise: Dagger (off-hand) - Thief - Passive: Bleeding Blade (battle 30+)</indent>\r\n" +
                "\r\n" +
                "<color=orange>*Changes*</color>\r\n" +
                "-<indent=10>Changed tooltips on Dwarves to also reflect changes caused by artifacts.</indent>\r\n" +
                "-<indent=10>Increased all arrow passive effect chances from 20% to 25%.</indent>\r\n" +
                "-<indent=10>'Poison Vial' now applies an additional stack of poison on single target ultimates.</indent>\r\n" +
                "-<indent=10>Increased mana costs of 'Thunderstorm' from 100 to 120.</indent>\r\n" +
                "-<indent=10>Increased Wisdom, Intelligence and Speed on 'Staff of Thunder'.</indent>\r\n" +
                "-<indent=10>Increased Stamina of Hammer Orcs.</indent>\r\n" +
                "-<indent=10>Removed 'Buckler Orcs' from appearing in the first 2 battles.</indent>\r\n" +
                "-<indent=10>Changed the '?' in the Inventory to show current EXP status.</indent>\r\n" +
                "-<indent=10>Added available EXP for each Battle.</indent>\r\n" +
                "-<indent=10>Added sound effect for 'Shatter'.</indent>\r\n" +
                "-<indent=10>Updated secondary stats display.</indent>\r\n" +
                "\r\n" +
                "<color=orange>*Bug Fixes*</color>\r\n" +
                "-<indent=10>Fixed a bug where helmets of fallen dwarves could start bouncing.</indent>\r\n" +
                "-<indent=10>Fixed a bug where the helmets of the fallen could remain mid-air.</indent>\r\n" +
                "-<indent=10>Fixed a bug in 'Glory' mode where revived dwarves would not work as intended.</indent>\r\n" +
                "-<indent=10>Fixed a bug where music would stop playing in certain cases.</indent>";




    /// <summary>
    /// Multi-part entries put their sub-items on "  - " lines inside one indent block, so the whole
    /// group shares the same left margin.
    /// </summary>
    public static string patch_0_4_2 = "<color=blue>*V0.4.2 Update*</color>\r\n" +
                "\r\n" +
                "<color=orange>*New Features*</color>\r\n" +
                "-<indent=10>Added 4 new items:\r\n" +
                "  - Poison Vial: Artifact - 5(10)% chance to poison for 10s on attack. 100% chance to poison for 10s on single target ultimate. Gain +1 DEX on level up.\r\n" +
                "  - Moonlight Hood: Helmet (battle 45+)\r\n" +
                "  - Moonlight Bow: Bow (2H) - Archer - Ultimate: Staggering Shot (battle 45+)\r\n" +
                "  - Moonlight Quiver: Shoulders - Archer - Passive: Ice Arrows (battle 45+)</indent>\r\n" +
                "\r\n" +
                "<color=orange>*Changes*</color>\r\n" +
                "-<indent=10>'Pyromaniac' will now additionally deal (INT/2) damage.</indent>\r\n" +
                "-<indent=10>'Thunderstorm' will now hit up to (3 + INT/12) targets.</indent>\r\n" +
                "-<indent=10>'Ember Staff (2H)' auto-attack and 'Thunderstorm' will now only apply to targets within a certain range.</indent>\r\n" +
                "-<indent=10>'Shocked' debuff now reduces attack speed and mana regeneration by 50%.</indent>\r\n" +
                "-<indent=10>Increased chance to bleed and damage against bleeding on 'Ring of Blood'.</indent>\r\n" +
                "-<indent=10>'Ring of Thunder' is now unique and reduces thunder damage by 55%.</indent>\r\n" +
                "-<indent=10>Slightly reduced all stats on Djinn set.</indent>\r\n" +
                "-<indent=10>Increased stats on Dwarven set.</indent>\r\n" +
                "-<indent=10>Adjusted range, speed and impact scaling of 'Piercing Shot'.</indent>\r\n" +
                "-<indent=10>Updated Artifact tooltips.</indent>\r\n" +
                "-<indent=10>Added a red color fade when applying 'Burn' and 'Pyromaniac'.</indent>\r\n" +
                "-<indent=10>Slightly adjusted damage number popup location.</indent>\r\n" +
                "-<indent=10>'Cloth Shoulders' will disappear from the item options after battle 50.</indent>\r\n" +
                "\r\n" +
                "<color=orange>*Bug Fixes*</color>\r\n" +
                "-<indent=10>Fixed a bug where 'Ring of Restoration' would not apply any healing.</indent>\r\n" +
                "-<indent=10>Fixed a bug where enemies could be knocked back way to far by 'Piercing Arrow'.</indent>\r\n" +
                "-<indent=10>Fixed a bug where 'Bloodseeker' could not crit.</indent>";




    /// <summary>
    /// The hotfix part at the top uses plain "  - " lines with no indent tag, unlike the entries
    /// under the orange headings that follow.
    /// </summary>
    public static string patch_0_4_0 = "<color=red>*V0.4.1 Hotfix*</color>\r\n" +
                "  - Fixed a bug that would accelerate Orcs when using 'Piercing Shot'.\r\n" +
                "  - Adjusted stats of new Quivers.\r\n" +
                "\r\n" +
                "<color=blue>*V0.4.0 Update*</color>\r\n" +
                "\r\n" +
                "<color=orange>*New Features*</color>\r\n" +
                "-<indent=10>Added 4 new items:\r\n" +
                "  - Quiver of the Sun Archer: Shoulders - Archer - Passive: Fire Arrows (battle 20+)\r\n" +
                "  - Quiver of Blight: Shoulders - Archer - Passive: Poison Arrows (battle 40+)\r\n" +
                "  - Serpent Staff: Ember Staff (2H) - Mage - Ultimate: Pyromaniac (battle 60+)\r\n" +
                "  - Golden Pauldrons: Shoulders (battle 70+)</indent>\r\n" +
                "-<indent=10>Added new weapon type:\r\n" +
                "  - Ember Staff (2H): Auto-attack applies 'Burning' debuff to a random enemy. Prefers non-burning targets.</indent>\r\n" +
                "-<indent=10>Added new Ultimate:\r\n" +
                "  - Pyromaniac: Extends all 'Burning' debuffs on the enemy team by 5 seconds.</indent>\r\n" +
                "-<indent=10>Added new passive effects for Archers:\r\n" +
                "  - Fire Arrows: Adds INT damage to all attacks. 20% chance to burn.\r\n" +
                "  - Poison Arrows: 20% chance to poison.</indent>\r\n" +
                "-<indent=10>Added new debuff:\r\n" +
                "  - Poison: Deals DEX/10 damage every 1.0 seconds. Damage stacks.</indent>\r\n" +
                "-<indent=10>Updated ultimate descriptions and added them to the detailed dwarf view (click '?' in the inventory).</indent>\r\n" +
                "-<indent=10>Added passive descriptions to the detailed dwarf view (in tab 'passives').</indent>\r\n" +
                "\r\n" +
                "<color=orange>*Changes*</color>\r\n" +
                "-<indent=10>Removed 'Cape of the Sun Archer'.</indent>\r\n" +
                "-<indent=10>All debuffs will now be removed when victory is achieved.</indent>\r\n" +
                "-<indent=10>Doubled damage and impact force of 'Axe Throw'.</indent>\r\n" +
                "-<indent=10>'Shield' buff will now also prevent arrows from getting stuck in the character.</indent>\r\n" +
                "-<indent=10>'Phoenix' will now pierce up to (3 + INT/10) enemies.</indent>\r\n" +
                "-<indent=10>'Piercing Arrow' will now pierce up to (5 + DEX/7) enemies.</indent>\r\n" +
                "-<indent=10>'Thunder Staff (2H)' attacks can no longer be dodged.</indent>\r\n" +
                "-<indent=10>Critical hits will now also increase knockback by 20%.</indent>\r\n" +
                "-<indent=10>Updated several animations.</indent>\r\n" +
                "-<indent=10>Updated 'Guide' info.</indent>\r\n" +
                "\r\n" +
                "<color=orange>*Bug Fixes*</color>\r\n" +
                "-<indent=10>Fixed some Audio issues.</indent>\r\n" +
                "-<indent=10>Fixed some issues with healing numbers and healthbars.</indent>\r\n" +
                "-<indent=10>Fixed a bug where 'Cane of the Ancient' would not increase damage dealt and reduce damage taken.</indent>";




    /// <summary>
    /// Built like the strings above: a coloured heading, orange subheadings, and entries wrapped in
    /// indent tags.
    /// </summary>
    public static string patch_0_3_6 = "<color=blue>*V0.3.6 Update*</color>\r\n" +
                "\r\n" +
                "<color=orange>*New Features*</color>\r\n" +
                "-<indent=10>Added new music themes for Elite battles and Victories (thanks to composer.example).</indent>\r\n" +
                "-<indent=10>Added indicators in the Results screen if an Artifact was used in battle (e.g. Beer).</indent>\r\n" +
                "-<indent=10>Each arrow stuck in a character will now reduce speed by 5%, up to 30% (6 arrows).</indent>\r\n" +
                "\r\n" +
                "<color=orange>*Changes*</color>\r\n" +
                "-<indent=10>Changed the way mana regeneration and Ultimate activation works:\r\n" +
                "  - Dwarves will now restore (10 + WIS/2) mana every second.\r\n" +
                "  - If mana is full, Ultimate will activate after the next auto attack.</indent>\r\n" +
                "-<indent=10>Changed the way how burning is applied:\r\n" +
                "  - A lower damage burn can no longer override a stronger one.\r\n" +
                "  - Applying a lower damage burn can refresh the duration of a stronger one.</indent>\r\n" +
                "-<indent=10>Ultimate 'Guardian' will now start with full mana.</indent>\r\n" +
                "-<indent=10>Significantly reduced costs of all Artifacts.</indent>\r\n" +
                "-<indent=10>Reduced speed reduction and increased weight gain on Gold and Tungsten Ore.</indent>\r\n" +
                "-<indent=10>'Ring of Restoration' now additionally removes 1 arrow every 2 seconds.</indent>\r\n" +
                "-<indent=10>'Stossgebet' now additionally removes all arrows.</indent>\r\n" +
                "-<indent=10>Reduced mana cost of 'Piercing Arrow' and 'Arrowgance'.</indent>\r\n" +
                "-<indent=10>Adjusted archer fire angle and force.</indent>\r\n" +
                "-<indent=10>Arrows impact force now increases proportional to DEX.</indent>\r\n" +
                "\r\n" +
                "<color=orange>*Bug Fixes*</color>\r\n" +
                "-<indent=10>Fixed a bug where the rarity of an Artifact could change in your inventory.</indent>\r\n" +
                "-<indent=10>Fixed a bug where shield animation would not disappear after taking damage.</indent>\r\n" +
                "-<indent=10>Fixed some graphical issues where sprites would not be rendered correctly.</indent>\r\n" +
                "-<indent=10>Fixed a bug where death stats would not be counted in 'Glory' mode.</indent>";




    /// <summary>
    /// Sub-items here follow the same "  - " layout inside a single indent block for each entry.
    /// </summary>
    public static string patch_0_3_5 = "<color=blue>*V0.3.5 Update*</color>\r\n" +
                "\r\n" +
                "<color=orange>*New Features*</color>\r\n" +
                "-<indent=10>Added 3 new Items (battle 50+):\r\n" +
                "  - Djinn Headcover\r\n" +
                "  - Djinn Shoulderwraps\r\n" +
                "  - Djinn Staff: Holy Staff (2H) - Ultimate: Guardian</indent>\r\n" +
                "-<indent=10>Added 2 new Ultimates:\r\n" +
                "  - Guardian: Applies a shield of 3*INT for 30s. Targets the unit with the lowest max HP that currently has no active shield.\r\n" +
                "  - Barrier: Creates a barrier for 3.5 seconds which blocks and destroys all incoming projectiles.</indent>\r\n" +
                "-<indent=10>Added 2 new Artifacts:\r\n" +
                "  - Tome of Insight: +25(50)% EXP gained. Gain +1 INT on level up.\r\n" +
                "  - Cane of the Ancient: UNIQUE. -50% speed, - 25(50)% damage received and +25(50)% damage dealt.</indent>\r\n" +
                "-<indent=10>Added Orc death sounds.</indent>\r\n" +
                "\r\n" +
                "<color=orange>*Changes*</color>\r\n" +
                "-<indent=10>Changed ultimate of 'Bastion' to 'Barrier'.</indent>\r\n" +
                "-<indent=10>Adjusted stats of 'Bulwark' and 'Bastion'.</indent>\r\n" +
                "-<indent=10>Increased mana costs of 'Phoenix' from 100 to 120.</indent>\r\n" +
                "-<indent=10>'Fireball' attack will now gain increased speed over time.</indent>\r\n" +
                "-<indent=10>Increased chance for Artifacts to appear in shop.</indent>\r\n" +
                "-<indent=10>Starting from battle 80, Elite Orcs and Artifacts will appear every 5 battles instead of 10.</indent>\r\n" +
                "-<indent=10>Increased item cost (and sell value) for higher rarity items.</indent>\r\n" +
                "-<indent=10>Added victory animation.</indent>\r\n" +
                "-<indent=10>Added item rarity colors to loot.</indent>\r\n" +
                "-<indent=10>Clarified and changed some descriptions in the 'Guide'.</indent>\r\n" +
                "\r\n" +
                "<color=orange>*Bug Fixes*</color>\r\n" +
                "-<indent=10>Fixed a display bug with 'Dagger (1H)' that could occur when retiring a Dwarf.</indent>\r\n" +
                "-<indent=10>Fixed a bug where Thieves would not increase loot chance after battle 65.</indent>\r\n" +
                "-<indent=10>Fixed a bug where drunk Dwarves would not gain more mana.</indent>";




    /// <summary>
    /// Two sections are joined in this string, a red hotfix block followed by a blue update block.
    /// One entry holds a line inside its indent block that has no leading dash.
    /// </summary>
    public static string patch_0_3_4 = "<color=red>*V0.3.4 Hotfix*</color>\r\n" +
                "\r\n" +
                "<color=orange>*Changes*</color>\r\n" +
                "-<indent=10>Changed item background color in detailed view to also reflect the items rarity.</indent>\r\n" +
                "-<indent=10>Increased healing of 'Mug of Everlasting Bock' to 50(75)% of max health.</indent>\r\n" +
                "-<indent=10>'Phoenix Feather' now also grants immunity to the 'Burning' debuff.</indent>\r\n" +
                "-<indent=10>'Amulet of Warding' got an additional effect:\r\n" +
                "When taking fatal damage for the first time in a battle, will instead remove all debuffs and become immune to all damage for 3 seconds.</indent>\r\n" +
                "\r\n" +
                "<color=orange>*Bug Fixes*</color>\r\n" +
                "-<indent=10>Fixed a bug where keyboard events would trigger while renaming a Dwarf.</indent>\r\n" +
                "-<indent=10>Fixed a bug where Reroll would cost gold even if there were no battle options.</indent>\r\n" +
                "-<indent=10>Fixed some bugs that could still cause item duplication especially when handling Daggers.</indent>\r\n" +
                "\r\n" +
                "<color=blue>*V0.3.3 Update*</color>\r\n" +
                "\r\n" +
                "<color=orange>*New Features*</color>\r\n" +
                "-<indent=10>Added keyboard commands 'R' for Reroll and 'D' to check Dwarves (and return to Event Scene).</indent>\r\n" +
                "-<indent=10>Added background for item rarity.</indent>\r\n" +
                "-<indent=10>Added some new battle messages.</indent>\r\n" +
                "\r\n" +
                "<color=orange>*Changes*</color>\r\n" +
                "-<indent=10>Dwarven Recruits have a small chance to appear even when you have 10/10 Dwarves.\r\n" +
                "  - You need to retire one of your old Dwarves to be able to buy the new one.\r\n" +
                "  - Increased chance to recruit Dwarves after having 5/10 Dwarves.</indent>\r\n" +
                "-<indent=10>You can now Reroll Artifacts:\r\n" +
                "  - Costs start at 10x normal Reroll costs and will double on each Reroll.\r\n" +
                "  - Costs reset after each Elite Orc fight.</indent>\r\n" +
                "-<indent=10>Changed some UI and tooltip colors/formatting.</indent>\r\n" +
                "-<indent=10>Increased Gold Ore Artifact gold gain to 30xlevel from 10xlevel.</indent>\r\n" +
                "-<indent=10>Changed Ring of Thunder to reduce Thunder damage by 40% and gain +10(20) mana if hit by thunder.</indent>\r\n" +
                "\r\n" +
                "<color=orange>*Bug Fixes*</color>\r\n" +
                "-<indent=10>Fixed a bug where items could sometimes duplicate.</indent>\r\n" +
                "-<indent=10>Fixed a bug where choosing an artifact would deduct some gold.</indent>\r\n" +
                "-<indent=10>Fixed several bugs where tooltips would not appear/disappear.</indent>\r\n" +
                "-<indent=10>Fixed a bug where your Dwarves could get behind the enemy frontline.</indent>";
}
