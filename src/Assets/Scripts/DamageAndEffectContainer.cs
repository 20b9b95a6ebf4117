/*
 * Carries one hit from attacker to target: damage, crit flag, knockback force, damage type,
 * debuffs and ultimate name. The three-argument constructor chains to the default one, so the
 * ultimate starts as "None" and the type as Normal before the given values apply.
 */
using System.Collections.Generic;
using UnityEngine;

// Contains the critical flag and damage of a joint attack of multiple dwarfs
public class DamageAndEffectContainer
{
    public enum DamageType
    {
        Normal, Thunder, Fire, Ice
    }
        
    public bool crit;
    public float dmg;
    public bool displayDmg = true;
    public Vector2 impactForce;
    /// <summary>
    /// Maps each debuff to a list of float values; empty unless filled after construction.
    /// </summary>
    public Dictionary<StatusHandler.Debuff, List<float>> debuffs = new Dictionary<StatusHandler.Debuff, List<float>>();
    public string ultimate;

    public DamageType damageType;
    public DwarfCombat attacker;

    public DamageAndEffectContainer()
    {
        crit = false;
        dmg = 0;
        impactForce = new Vector2(0, 0);
        ultimate = "None";
        damageType = DamageType.Normal;
    }

    public DamageAndEffectContainer(bool c, float d, Vector2 i) : this()
    {
        crit = c;
        dmg = d;
        impactForce = i;
    }
}
