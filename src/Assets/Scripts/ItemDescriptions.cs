/*
 * Maps names of ultimates and passives to rich-text templates. Each placeholder's index picks the
 * element at that position in the list DwarfHelpers returns for the same name, so a template and
 * its case must change together. For example, Phoenix shows {1} before {0} because its list holds
 * the top damage first and the target count second.
 */
using System.Collections.Generic;

// Texts of ultimates and passives for the details view; {0} {1} {2} are the numbers
// of DwarfHelpers.GetUltimateScalingNumbers and GetPassiveScalingNumbers.
public static class ItemDescriptions
{
	/// <summary>
	/// The keys must match the names DwarfHelpers switches on. Last Prayer, Inspire, Shieldwall and
	/// Barrier have no placeholders and no case there, so their empty list is enough. Piercing
	/// Arrow reads {2}, the third element, its pierce count. Stossgebet, Healing Rain, Guardian and
	/// Pyromaniac use {0} only, matching their one-element lists. The color tags are TextMesh Pro
	/// rich text that highlight the scaled numbers. A duplicate key in the initializer would throw
	/// when the class is first used.
	/// </summary>
	public static Dictionary<string, string> UltimateDescriptions = new Dictionary<string, string>
	{
		{ "Execute", "A mighty blow for <color=#40c4ffff>{0} - {1}</color> damage that ignores damage reduction and makes the target bleed for 20 seconds. Executes a target at or below 25% health." },
		{ "Shatter", "Smashes the ground and knocks back all enemies nearby. Each takes half of <color=#40c4ffff>{0} - {1}</color> damage, plus a quarter of it for every 100 weight it carries." },
		{ "Arrowgance", "Takes aim for 1.5 seconds, then looses a volley of 7 arrows, each dealing <color=#40c4ffff>{0} - {1}</color> damage." },
		{ "Piercing Arrow", "Takes aim for 1.5 seconds, then shoots an arrow straight ahead that pierces up to <color=#40c4ffff>{2}</color> enemies, dealing <color=#40c4ffff>{0} - {1}</color> damage to each and knocking them back." },
		{ "Staggering Shot", "Shoots a straight arrow that deals <color=#40c4ffff>{0} - {1}</color> damage and staggers the target, stopping its advance." },
		{ "Stossgebet", "A quick prayer that heals the ally with the lowest health for <color=#40c4ffff>{0}</color> as a critical heal (increased by crit damage) and removes all arrows stuck in it." },
		{ "Healing Rain", "Rain falls on the two allies with the lowest health, burning ones first: each is healed for <color=#40c4ffff>{0}</color> over 3 seconds and stops burning." },
		{ "Guardian", "Starts the battle with full mana. Shields the ally with the lowest max health; the shield absorbs <color=#40c4ffff>{0}</color> damage for 30 seconds." },
		{ "Last Prayer", "Starts the battle with full mana. When an ally falls below 25% health, fully heals it and removes all its debuffs. Needs full mana again afterwards." },
		{ "Phoenix", "Releases a phoenix that flies through up to <color=#40c4ffff>{1}</color> enemies, dealing up to <color=#40c4ffff>{0}</color> fire damage to each with a 50% chance to burn them for 10 seconds." },
		{ "Pyromaniac", "Extends every burning on the enemy team by 5 seconds and deals <color=#40c4ffff>{0}</color> damage to each burning enemy." },
		{ "Thunderstorm", "Calls down <color=#40c4ffff>{1}</color> lightning strikes within a second on random enemies in range, ranged ones first, each dealing up to <color=#40c4ffff>{0}</color> thunder damage that cannot be dodged." },
		{ "Avalanche", "Raises 5 ice spikes one after another from the enemy frontline onwards, each dealing <color=#40c4ffff>{0} - {1}</color> ice damage to the enemies it hits." },
		{ "Avatar of Fire", "For 3.5 seconds, every attack calls down a meteor on the enemy frontline that deals <color=#40c4ffff>{0} - {1}</color> fire damage to the enemies around it, with a 25% chance to burn them for 10 seconds." },
		{ "Inspire", "Inspires all living allies for 5 seconds: they move 25% faster and need 25% less time between attacks." },
		{ "Dancing Dagger", "Dodges every attack while preparing, then strikes a sure critical hit for <color=#40c4ffff>{0} - {1}</color> damage." },
		{ "Bloodseeker", "A strike for <color=#40c4ffff>{0} - {1}</color> damage that heals the attacker for half the damage dealt, or all of it if the target is bleeding." },
		{ "Shieldwall", "For 3.5 seconds, halves the melee damage taken and reduces knockback to a quarter." },
		{ "Barrier", "For 3.5 seconds, blocks and destroys all incoming projectiles." },
		{ "Axe Throw", "Throws an axe at the first enemy in its way, dealing <color=#40c4ffff>{0} - {1}</color> damage and knocking it back hard." }
	};

	/// <summary>
	/// The fixed 25 and 50 of GetPassiveScalingNumbers are shown here as chances with a percent
	/// sign, the stat values as damage. Fire Arrows and Ice Arrows take the stat first and the
	/// chance second, the poison passives the chance first, and Bleeding Blade has only the chance.
	/// </summary>
	public static Dictionary<string, string> PassiveDescriptions = new Dictionary<string, string>
	{
		{ "Fire Arrows", "Arrows deal fire damage with <color=#40c4ffff>+{0}</color> (INT) damage on all attacks and ultimates and a <color=#40c4ffff>{1}%</color> chance to burn the target for 10 seconds." },
		{ "Ice Arrows", "Arrows deal ice damage with <color=#40c4ffff>+{0}</color> (INT) damage on all attacks and ultimates and a <color=#40c4ffff>{1}%</color> chance to chill the target for 2.5 seconds." },
		{ "Poison Arrows", "Arrows have a <color=#40c4ffff>{0}%</color> chance to poison the target for 10 seconds, dealing <color=#40c4ffff>{1}</color> (DEX) damage over that time. Poison stacks." },
		{ "Poison Blade", "Melee attacks have a <color=#40c4ffff>{0}%</color> chance to poison the target for 10 seconds, dealing <color=#40c4ffff>{1}</color> (DEX) damage over that time. Poison stacks." },
		{ "Bleeding Blade", "Melee attacks have a <color=#40c4ffff>{0}%</color> chance to make the target bleed for 10 seconds, halving its movement speed and the healing it receives." }
	};
}
