/*
 * Tracks timed buffs and debuffs on one combatant, keeping one EffectContainer per enum value in
 * each of two dictionaries. Init must run first, because it fills the dictionaries that every
 * other method indexes. The Apply methods load a container's timer, tick interval and amount, and
 * switch body animations on. UpdateTimers counts the timers down, fires BuffTick or DebuffTick
 * when a tick falls due, and calls the matching Remove method once a timer runs out. Ticks become
 * damage or healing through the DwarfCombat passed to Init.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class StatusHandler : ScriptableObject
{
    private DwarfCombat _dwarfCombat;
    private BodyAnimation _bodyAnimator;
    public Dictionary<Debuff, EffectContainer> debuffs = new Dictionary<Debuff, EffectContainer>(); 
    public Dictionary<Buff, EffectContainer> buffs = new Dictionary<Buff, EffectContainer>();

    public enum Debuff
    {
        None,
        Burning,
        Bleeding,
        Frozen,
        Shocked,
        Poisoned,
        Stun,
        ReducedMovespeed,
        Chilled,
        Staggered
    }

    public enum Buff
    {
        None,
        HealingRain,
        Inspire,
        RingOfRestoration,
        Drunk,
        Immune,
        Shield
    }

    /// <summary>
    /// activeTimer holds the seconds left and nextTickTimer the Time.time after which the next tick
    /// may fire. tickOccurance is the seconds between ticks and tickAmount the damage or healing
    /// per tick.
    /// </summary>
    public class EffectContainer
    {
        public float nextTickTimer;
        public float tickOccurance;
        public float tickAmount;
        public float quantity;
        public int numStacks;
        public DwarfCombat combatOrigin;
        public SpecialEffectBehavior effectAnimation;

        /// <summary>
        /// -20 marks an idle effect. Any value above 0 means the effect is active. A value between
        /// -10 and 0 means it has just expired; UpdateTimers handles that by calling the Remove
        /// method once and resetting the timer to -20.
        /// </summary>
        public float activeTimer = -20f;
    }

    public void Init(DwarfCombat dwarfCombat, BodyAnimation bodyAnimation)
    {
        _dwarfCombat = dwarfCombat;
        _bodyAnimator = bodyAnimation;
        // Dictionary.Add throws on a key that is already present, so a second Init on the same
        // object fails.
        foreach(Debuff b in Enum.GetValues(typeof(Debuff))) {
            debuffs.Add(b, new EffectContainer());
        }
        foreach (Buff p in Enum.GetValues(typeof(Buff)))
        {
            buffs.Add(p, new EffectContainer());
        }
    }

    /// <summary>
    /// Resets the container to its idle defaults and destroys any effect animation object it owns;
    /// HealingRain also stops its heal animation.
    /// </summary>
    public void RemoveBuff (Buff effect)
    {
        if (effect == Buff.HealingRain) _bodyAnimator.StopHealOverTimeAnimation();
        buffs[effect].activeTimer = -20f;
        buffs[effect].nextTickTimer = 0f;
        buffs[effect].tickOccurance = 0f;
        buffs[effect].tickAmount = 0f;
        buffs[effect].quantity = 0f;
        buffs[effect].combatOrigin = null;
        buffs[effect].numStacks = 0;
        if (buffs[effect].effectAnimation != null)
        {
            GameObject.Destroy(buffs[effect].effectAnimation.gameObject);
            buffs[effect].effectAnimation = null;
        }
    }

    public void ApplyBuff (Buff effect, 
                             float duration, 
                             DwarfCombat buffOrigin,
                             float quantity = 0f)
    {               
        // A new application overwrites the duration, origin and amount. Setting nextTickTimer to 0
        // lets the first tick fire on the next UpdateTimers call.
        buffs[effect].activeTimer = duration;
        buffs[effect].nextTickTimer = 0f;
        buffs[effect].combatOrigin = buffOrigin;
        buffs[effect].quantity = quantity;
        if (effect == Buff.HealingRain)
        {
            buffs[effect].tickOccurance = 0.5f;
            // Spreads 2 × intelligence over the ticks in the duration: intelligence 20 over 5 s
            // gives 40 / (5 / 0.5) = 4 per tick.
            buffs[effect].tickAmount = (2 * buffOrigin.dwarfStats.intelligence) / (duration / 0.5f);
            _bodyAnimator.StartHealOverTimeAnimation();
        }
        if (effect == Buff.RingOfRestoration)
        {
            // Ticks at the caster's own regeneration interval and amount.
            buffs[effect].tickOccurance = buffOrigin.dwarfStats.lifeRegenInterval;
            buffs[effect].tickAmount = buffOrigin.dwarfStats.lifeRegen;
        }
        if (effect == Buff.Drunk) 
            buffs[effect].effectAnimation = _bodyAnimator.StartEffectAnimation("drunk", duration, 1f);
        if (effect == Buff.Shield)
            buffs[effect].effectAnimation = _bodyAnimator.StartEffectAnimation("shield", duration, 0.7f);
    }

    public void RemoveAllDebuffs()
    {
        foreach (Debuff b in Enum.GetValues(typeof(Debuff)))
        {
            // Only active debuffs are removed, so inactive ones do not have their body animations
            // switched off again.
            if (HasDebuff(b)) RemoveDebuff(b);
        }
    }
    
    /// <summary>
    /// Switches off the body animation for the effects that have one, then resets the container to
    /// idle. This also clears accumulated poison stacks and their summed tick amount.
    /// </summary>
    public void RemoveDebuff (Debuff effect)
    {
        if (effect == Debuff.Bleeding)
        {
            _bodyAnimator.Bleed(false);
        }            
        if (effect == Debuff.Burning)
        {
            _bodyAnimator.Burn(false);
        }
        if (effect == Debuff.Frozen)
        {
            _bodyAnimator.Freeze(false);
        }      
        if (effect == Debuff.Shocked)
        {
            _bodyAnimator.Shock(false);
        }      
        if (effect == Debuff.Poisoned)
        {
            _bodyAnimator.Poison(0);
        }        
        debuffs[effect].activeTimer = -20f;
        debuffs[effect].nextTickTimer = 0f;
        debuffs[effect].tickOccurance = 0f;
        debuffs[effect].tickAmount = 0f;
        debuffs[effect].quantity = 0f;
        debuffs[effect].combatOrigin = null;
        debuffs[effect].numStacks = 0;
        if (debuffs[effect].effectAnimation != null)
        {
            GameObject.Destroy(debuffs[effect].effectAnimation.gameObject);
            debuffs[effect].effectAnimation = null;
        }
    }

    public void ApplyDebuff (Debuff effect, 
                             float duration, 
                             DwarfCombat debuffOrigin)
    {
        // Dead targets, and targets with an active Immune buff, ignore every debuff.
        if (_dwarfCombat.dwarfStats.isDead) return;
        if (HasBuff(Buff.Immune)) return;
        debuffs[effect].quantity = 0f;
        if (effect == Debuff.Burning)
        {
            // Burn Immunity blocks only burning, and it is checked after quantity has already been
            // reset.
            if (_dwarfCombat.dwarfStats.specialItems.Contains("Burn Immunity")) return;
                // Example: intelligence 30 burns for 3 per tick, once every 0.5 s.
                float burningTickAmount = debuffOrigin.dwarfStats.intelligence / 10f;
                // A repeat burn keeps the running tick schedule. It replaces origin and tickAmount
                // only when the new burn is stronger, and the duration only ever grows to the
                // larger value.
                if (HasDebuff(effect))
                {
                    // if a stronger burn is applied, apply the stronger tickAmount
                    if (burningTickAmount > debuffs[effect].tickAmount) {
                        debuffs[effect].combatOrigin = debuffOrigin;
                        debuffs[effect].tickAmount = burningTickAmount;
                    }
                }
                else
                {
                    debuffs[effect].combatOrigin = debuffOrigin;
                    debuffs[effect].nextTickTimer = 0f;
                    debuffs[effect].tickOccurance = 0.5f;
                    debuffs[effect].tickAmount = burningTickAmount;
                }
                if (debuffs[effect].activeTimer < duration) debuffs[effect].activeTimer = duration;
                _bodyAnimator.Burn(true);
            return;
        }
        if (effect == Debuff.Poisoned)
        {
            debuffs[effect].combatOrigin = debuffOrigin;
            // Poison stacks: each application adds dexterity / 10 to the per-second damage. Two
            // applications from dexterity 20 deal 2 + 2 = 4 each second, with numStacks at 2, and
            // the duration keeps the larger value.
            float poisonTickPer = debuffOrigin.dwarfStats.dexterity/10f;
            debuffs[effect].tickAmount += poisonTickPer;
            debuffs[effect].numStacks++;
            debuffs[effect].tickOccurance = 1f;
            if (debuffs[effect].activeTimer < duration) debuffs[effect].activeTimer = duration;
            _bodyAnimator.Poison(debuffs[effect].numStacks);
            return;
        }
        // Other debuffs overwrite the timer outright. Their tickOccurance stays 0, so they tick on
        // every UpdateTimers call, but DebuffTick does nothing for them.
        debuffs[effect].activeTimer = duration;
        debuffs[effect].nextTickTimer = 0f;
        debuffs[effect].combatOrigin = debuffOrigin;
        if (effect == Debuff.Bleeding) _bodyAnimator.Bleed(true);
        if (effect == Debuff.Frozen) 
        {
            _bodyAnimator.Freeze(true);
        }
        if (effect == Debuff.Shocked) 
        {
            _bodyAnimator.Shock(true);
        }
    }

    /// <summary>
    /// Adds time on top of an active burn; a target that is not burning only gets a log message.
    /// </summary>
    public void ExtendBurning (float duration)
    {
        if (!HasDebuff(Debuff.Burning))
        {
            Debug.Log("Cannot extend burn duration on non burning target!");
            return;
        }
        debuffs[Debuff.Burning].activeTimer += duration;
    }

    /// <summary>
    /// Subtracts Time.fixedDeltaTime per call, so durations count in seconds when this runs once
    /// per fixed update. A tick is due once Time.time passes nextTickTimer.
    /// </summary>
    public void UpdateTimers()
    {
        foreach (Debuff b in Enum.GetValues(typeof(Debuff)))
        {
            if (debuffs[b].activeTimer > 0f)
            {
                debuffs[b].activeTimer -= Time.fixedDeltaTime;
                if (Time.time > debuffs[b].nextTickTimer)
                {
                    debuffs[b].nextTickTimer = Time.time + debuffs[b].tickOccurance;
                    DebuffTick(b, debuffs[b]);
                }
            }
            else if (debuffs[b].activeTimer > -10f)
            {
                // Runs one call after expiry: the timer sits between -10 and 0 only until this
                // branch sets it to -20.
                RemoveDebuff(b);
                debuffs[b].activeTimer = -20f;
            }
        }
        foreach (Buff p in Enum.GetValues(typeof(Buff)))
        {
            if (buffs[p].activeTimer > 0f)
            {
                buffs[p].activeTimer -= Time.fixedDeltaTime;
                if (Time.time > buffs[p].nextTickTimer)
                {
                    buffs[p].nextTickTimer = Time.time + buffs[p].tickOccurance;
                    BuffTick(p, buffs[p]);
                }
            }
            else if (buffs[p].activeTimer > -10f)
            {
                RemoveBuff(p);
                buffs[p].activeTimer = -20f;
            }
            
        }
    }

    /// <summary>
    /// Only Burning and Poisoned deal damage, using the tickAmount and origin stored when they were
    /// applied.
    /// </summary>
    private void DebuffTick(Debuff debuff, EffectContainer effectContainer)
    {
        DamageAndEffectContainer damageAndEffectContainer = new DamageAndEffectContainer();
        damageAndEffectContainer.dmg = effectContainer.tickAmount;
        damageAndEffectContainer.attacker = effectContainer.combatOrigin;
        if (debuff == Debuff.Burning || debuff == Debuff.Poisoned) 
            _dwarfCombat.ReceiveDamage(damageAndEffectContainer, true, false);
    }

    private void BuffTick(Buff buff, EffectContainer effectContainer)
    {
        if (buff == Buff.HealingRain) 
        {
            _dwarfCombat.ReceiveHealing(effectContainer.tickAmount, false, effectContainer.combatOrigin);
            // Each Healing Rain tick also puts out any burn.
            RemoveDebuff(Debuff.Burning);
        }
        if (buff == Buff.RingOfRestoration)
        {
            // Each Ring of Restoration tick removes an arrow before healing.
            _dwarfCombat.RemoveArrow();
            _dwarfCombat.ReceiveHealing(effectContainer.tickAmount, false, effectContainer.combatOrigin);
        }
            
    }

    public bool HasDebuff(Debuff checkDebuff)
    {   
        return debuffs[checkDebuff].activeTimer > 0f;
    }

    public bool HasBuff(Buff checkBuff)
    {
        return buffs[checkBuff].activeTimer > 0f;
    }

    /// <summary>
    /// The shield's quantity is an absorb pool. With 10 left, 15 damage breaks the shield and
    /// returns 5, while 4 damage leaves 6 and returns 0. Damage equal to the pool also removes the
    /// shield.
    /// </summary>
    public float ApplyDamageToShield (float dmg) // returns damage that shield did not absorb
    {
        float remainingShieldBuff = buffs[Buff.Shield].quantity - dmg;
        if (remainingShieldBuff <= 0)
        {
            RemoveBuff(Buff.Shield);
            return (-1f) * remainingShieldBuff;
        }
        else
        {
            buffs[Buff.Shield].quantity -= dmg;
            return 0f;
        }
    }
}
