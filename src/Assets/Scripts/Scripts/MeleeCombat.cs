/*
 * Runs one dwarf's melee swing and its melee ultimates. Init has to run first. It caches the
 * owner's combat, stats and animator, loads the sound clips and the throwing-axe prefab from
 * Resources, and sets the throw direction and side for non-player owners. Attack builds a damage
 * container from the stats and adds item debuffs. It then plays a normal swing (which can start
 * ultimate preparation), applies the active melee ultimate, or zeroes the damage. The owner's
 * ultimateAttack flag and ultimateActiveTimer are written here and shared with DwarfCombat.
 */
using System.Collections.Generic;
using UnityEngine;

using Random = UnityEngine.Random;

public class MeleeCombat : ScriptableObject
{
    private DwarfCombat _dwarfCombat;
    private DwarfStats _dwarfStats;
    private BodyAnimation _bodyAnimator;
    private GameObject _throwingAxe;

    private AudioSource _attackAudio;
    /// <summary>
    /// Init overwrites these serialized clips with Resources.Load results, so values set in the
    /// inspector are replaced; a missing or wrongly typed asset leaves the field null.
    /// </summary>
    [SerializeField] private AudioClip _clip1h;
    [SerializeField] private AudioClip _clip2h;
    [SerializeField] private AudioClip _clipHammer;
    [SerializeField] private AudioClip _clipShield;
    [SerializeField] private AudioClip _clipShatter;

    public void Init(DwarfCombat dwarfCombat, BodyAnimation bodyAnimation)
    {
        _dwarfCombat = dwarfCombat;
        _bodyAnimator = bodyAnimation;
        _dwarfStats = dwarfCombat.dwarfStats;
        _attackAudio = _dwarfCombat.GetComponentInChildren<AudioSource>();
        // Get first audio source
        _clip1h = Resources.Load("Sounds/swing_1h") as AudioClip;
        _clip2h = Resources.Load("Sounds/swing_2h") as AudioClip;
        _clipHammer = Resources.Load("Sounds/swing_hammer") as AudioClip;
        _clipShield = Resources.Load("Sounds/shield_impact") as AudioClip;
        _clipShatter = Resources.Load("Sounds/shatter") as AudioClip;

        _throwingAxe = Resources.Load("Combat/Prefabs/ThrowingAxe") as GameObject;

        // Non-player owners throw to the left (direction -1) and count as the enemy side when
        // Shatter picks targets.
        if (dwarfCombat.tag != "Player")
        {
            _direction = -1;
            _isPlayer = false;
        }
    }

    /// <summary>
    /// Always returns a container. Its damage is zeroed when the owner is frozen, when the animator
    /// cannot attack and no ultimate is active, when a ranged owner has an ultimate active, or on a
    /// drunk miss.
    /// </summary>
    public DamageAndEffectContainer Attack()
    {
        var attackEffects = new DamageAndEffectContainer(_dwarfStats.isCriticalHit(),
            _dwarfStats.getAttackMelee(), _dwarfStats.getImpactForce());
        attackEffects.attacker = _dwarfCombat;

        // Item debuffs are added before the frozen check, so a frozen attacker still returns them,
        // with zero damage.
        if (_dwarfStats.specialItems.Contains("Poison Blade"))
        {
            attackEffects.debuffs.Add(StatusHandler.Debuff.Poisoned, new List<float> {0.5f, 10});
        }

        if (_dwarfStats.specialItems.Contains("Bleeding Blade"))
        {
            attackEffects.debuffs.Add(StatusHandler.Debuff.Bleeding, new List<float> {0.5f, 10});
        }

        if (_dwarfCombat.statusHandler.HasDebuff(StatusHandler.Debuff.Frozen))
        {
            attackEffects.dmg = 0;
            return attackEffects;
        }

        var ultimateActive = _dwarfCombat.isUltimateActive(_dwarfStats.ultimate);

        if (!ultimateActive && _bodyAnimator.CanAttack())
        {
            var attack_type = _bodyAnimator.Attack(_dwarfStats.getAttackSpeed(_dwarfCombat.statusHandler));
            
            // The sound only starts when the source is idle, so rapid swings do not cut off a clip
            // that is still playing.
            if (!_attackAudio.isPlaying)
            {
                switch (attack_type)
                {
                    case BodyAnimation.AttackType.Sword:
                    case BodyAnimation.AttackType.Axe:
                        _attackAudio.clip = _clip2h;
                        break;
                    case BodyAnimation.AttackType.Hammer:
                        _attackAudio.clip = _clipHammer;
                        break;
                    case BodyAnimation.AttackType.Shield:
                        _attackAudio.clip = _clipShield;
                        break;
                    default:
                        _attackAudio.clip = _clip1h;
                        break;
                }

                _attackAudio.pitch = Random.Range(0.6f, 1.3f);
                _attackAudio.Play();
            }
            // Ranged owners skip the miss roll and ultimate preparation here, and their damage is
            // left as computed.
            if (!_dwarfCombat.IsRanged())
            {
                var useAttack = true;

                // Random.Range(0f,1f) is below 0.25 about one time in four, giving a drunk owner
                // roughly a 25% miss chance.
                if(_dwarfCombat.statusHandler.HasBuff(StatusHandler.Buff.Drunk) && Random.Range(0f,1f) < 0.25)
                {
                    useAttack = false;
                    attackEffects.dmg = 0;
                    _dwarfCombat.popupHandler.DisplayText(_dwarfCombat.transform.position, "miss", Color.red);
                }

                // A miss also skips ultimate preparation, so full mana is kept for a later swing.
                // The swing that starts preparation still keeps its damage.
                if (useAttack && _dwarfCombat.dwarfStats.isManaFull())
                {
                    StartMeleeUltimatePrep();
                }
            }   
        }
        else if (ultimateActive && !_dwarfCombat.IsRanged())
        {
            UseMeleeUltimate(attackEffects);
        }
        else
        {
            attackEffects.dmg = 0;
        } 

        return attackEffects;
    }

    /// <summary>
    /// Mutates the container in place. If the animator is busy, it returns early and the container
    /// keeps its normal damage.
    /// </summary>
    private void UseMeleeUltimate(DamageAndEffectContainer attackEffects)
    {
        // Without this guard, the ultimate would fire again on every call while the animation is
        // still running.
        if(!_bodyAnimator.CanAttack())
            return;

        switch (_dwarfStats.ultimate)
        {
            case "Dancing Dagger":
                _attackAudio.clip = _clip1h;
                attackEffects.crit = true;
                attackEffects.ultimate = "Dancing Dagger";
                _bodyAnimator.Attack(_dwarfStats.getAttackSpeed(_dwarfCombat.statusHandler));
                _dwarfCombat.ultimateActiveTimer = 0.25f;
                break;
            case "Bloodseeker":
                _attackAudio.clip = _clip1h;
                attackEffects.ultimate = "Bloodseeker";
                attackEffects.attacker = _dwarfCombat;
                _bodyAnimator.Bloodseeker(_dwarfStats.getAttackSpeed(_dwarfCombat.statusHandler));
                break;
            case "Shatter":
                _attackAudio.clip = _clipShatter;
                attackEffects.ultimate = "Shatter";
                _bodyAnimator.Shatter(_dwarfStats.getAttackSpeed(_dwarfCombat.statusHandler));
                // Hits dwarves within a 0.5 radius that are on the other side: a player hits
                // non-players, and a non-player hits players. The caster's own collider is on its
                // own side, so it is skipped.
                var cols = Physics2D.OverlapCircleAll(_dwarfCombat.transform.position, 0.5f);
                foreach (var col in cols)
                    if (col.GetComponent<DwarfCombat>() != null)
                    {
                        var isPlayer = col.GetComponent<DwarfCombat>().isPlayer;
                        if (_isPlayer && !isPlayer)
                            col.GetComponent<DwarfCombat>().Shatter(_dwarfCombat);
                        if (!_isPlayer & isPlayer)
                            col.GetComponent<DwarfCombat>().Shatter(_dwarfCombat);
                    }
                break;
            case "Execute":
                _attackAudio.clip = _clip2h;
                attackEffects.ultimate = "Execute";
                // The indexer overwrites any Bleeding entry already added by the Bleeding Blade
                // item, where Add would throw on the duplicate key.
                attackEffects.debuffs[StatusHandler.Debuff.Bleeding] = new List<float> {1, 20};
                _bodyAnimator.Execute(_dwarfStats.getAttackSpeed(_dwarfCombat.statusHandler));
                break;
            // Shieldwall and Barrier are timed by the ultimateActiveTimer set during preparation.
            // They return before the shared ending, so no sound plays and the animation is not
            // stopped here.
            case "Shieldwall":
                return;
            case "Barrier":
                return;
        }
        // The shared ending plays the chosen clip, stops the ultimate animation and clears
        // ultimateAttack. Any ultimate name not listed above falls through to this ending
        // unchanged.
        _attackAudio.pitch = Random.Range(0.9f, 1.1f);
        _attackAudio.Play();
        _bodyAnimator.StopUltimateAnimation();
        _dwarfCombat.ultimateAttack = false;
        return;
    }

    /// <summary>
    /// Sets ultimateAttack before the switch. Shieldwall and Barrier clear it again and run on a
    /// 3.5 second timer. Every other known ultimate leaves it set until UseMeleeUltimate or
    /// ThrowAxe clears it.
    /// </summary>
    private void StartMeleeUltimatePrep()
    {
        if (_dwarfStats.isDead)
            return;
        _dwarfCombat.ultimateAttack = true;
        switch (_dwarfStats.ultimate)
        {
            case "Shieldwall":
                _dwarfCombat.ultimateActiveTimer = 3.5f;
                _dwarfCombat.ultimateAttack = false;
                _bodyAnimator.StartUltimateAnimation(_dwarfStats.ultimate);
                // Each known ultimate empties mana once preparation starts. An unknown name only
                // clears the flag and leaves mana full.
                _dwarfStats.SetCurrentMana(0);
                break;
            case "Barrier":
                _dwarfCombat.ultimateActiveTimer = 3.5f;
                _dwarfCombat.ultimateAttack = false;
                _bodyAnimator.StartUltimateAnimation(_dwarfStats.ultimate);
                _dwarfStats.SetCurrentMana(0);
                break;
            case "Shatter":
                _bodyAnimator.RotateArms(120, 0.5f, false);
                _bodyAnimator.StartUltimateAnimation(_dwarfStats.ultimate);
                _dwarfStats.SetCurrentMana(0);
                break;
            case "Execute":
                _bodyAnimator.RotateArms(90, 0.5f, false);
                _bodyAnimator.StartUltimateAnimation(_dwarfStats.ultimate);
                _dwarfStats.SetCurrentMana(0);
                break;
            case "Bloodseeker":
                _bodyAnimator.StartUltimateAnimation(_dwarfStats.ultimate);
                _dwarfStats.SetCurrentMana(0);
                break;
            case "Dancing Dagger":
                _bodyAnimator.StartUltimateAnimation(_dwarfStats.ultimate);
                _dwarfStats.SetCurrentMana(0);
                break;
            // Axe Throw has no case in UseMeleeUltimate. Its flag and animation are cleared by
            // ThrowAxe instead.
            case "Axe Throw":
                _bodyAnimator.RotateArms(90, 0.4f, false);
                _bodyAnimator.StartUltimateAnimation(_dwarfStats.ultimate);
                _dwarfStats.SetCurrentMana(0);
                break;
            default:
                _dwarfCombat.ultimateAttack = false;
                break;
        }
    }


    /// <summary>
    /// Init sets this to +1 for the player and -1 for others. It gives the sign of the throw force
    /// and decides sprite flipping.
    /// </summary>
    private int _direction = 1;
    private bool _isPlayer = true;

    public void ThrowAxe()
    {
        _attackAudio.clip = _clip1h;
        _attackAudio.Play();
        var startPos = (Vector2) _dwarfCombat.transform.position;
        // The axe spawns 0.15 units below the owner's position.
        startPos.y -= 0.15f;
        // The horizontal force is 20 times the direction. For example, a non-player gets (-20, 0)
        // and the axe flies left.
        var power = new Vector2(_direction * 20, 0);
        var axe = Instantiate(_throwingAxe, startPos, _dwarfCombat.transform.rotation);
        if (_direction < 0)
        {
            // A left-thrown axe goes on the ArrowEnemy layer, and both its sprite and its
            // throw-effect renderer are mirrored to match.
            axe.layer = LayerMask.NameToLayer("ArrowEnemy");
            axe.GetComponent<SpriteRenderer>().flipX = true;
            axe.GetComponent<ThrowingAxeBehaviour>()._rendererThrowEffect.flipX = true;
        }

        // The axe keeps a reference to its thrower in combatOrigin.
        axe.GetComponent<ThrowingAxeBehaviour>().combatOrigin = _dwarfCombat;
        axe.GetComponent<Rigidbody2D>().AddForce(power);
        // Throwing ends the ultimate: the animation stops, the flag clears, and the shoulder and
        // arms return toward rest.
        _bodyAnimator.StopUltimateAnimation();
        _dwarfCombat.ultimateAttack = false;
        _bodyAnimator.RotateShoulder(-50);
        _bodyAnimator.RotateArms(0, 0.25f, true);
    }
}
