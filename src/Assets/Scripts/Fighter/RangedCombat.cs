/*
 * Runs one fighter's ranged and spell attacks. Init caches the owning DwarfCombat, its stats and
 * body animation, and loads sounds and prefabs from Resources. After that, Attack is polled and
 * passes a range check and a cooldown check before it fires anything. It then either casts the
 * ultimate, when DwarfCombat reports it active, or fires a standard attack chosen by substring
 * matches on weaponType. When mana is full it starts ultimate preparation in the same call.
 * _nextShootTime, _nextBowAngle and the side fields _direction and isPlayer are shared by every
 * attack path.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Used as a plain helper object rather than an asset. Every field stays unset until Init runs, and
/// Attack dereferences them, so Init must come first.
/// </summary>
public class RangedCombat : ScriptableObject {
    /// <summary>
    /// _direction is +1 on the player side and -1 otherwise. It multiplies horizontal forces and
    /// offsets. isPlayer decides which team manager is the opponent and which dwarfs count as
    /// allies for healing and area damage.
    /// </summary>
    private int _direction = 1;
    private bool isPlayer = true;

    // bow attacks
    private DwarfCombat _dwarfCombat;
    private DwarfStats _dwarfStats;
    private BodyAnimation _bodyAnimator;
    /// <summary>
    /// Absolute Time.time after which the next shot may fire. It is pushed forward by Attack,
    /// ResetShootTimer and some cases of StartUltimatePrep, and the last write wins.
    /// </summary>
    private float _nextShootTime;
    /// <summary>
    /// Angle in degrees above horizontal. ShootArrow uses it for the arrow's rotation and launch
    /// direction, and as the arm pose to rotate toward afterwards.
    /// </summary>
    private float _nextBowAngle;
    private GameObject _arrow;
    private GameObject _healOrb;
    private GameObject _phoenix;
    private GameObject _fireball;
    private GameObject _piercingArrow;
    /// <summary>
    /// One shared effect prefab. The specialEffectName set on each instance selects which effect it
    /// shows.
    /// </summary>
    private GameObject _specialEffect;
    /// <summary>
    /// The first AudioSource found under the fighter. Every attack assigns its clip to this one
    /// source, so a new sound replaces one still playing.
    /// </summary>
    private AudioSource _attackAudio;

    // sfx
    private AudioClip _clipArrow;
    private AudioClip _clipIceSpike;
    private AudioClip _clipThunder;
    private AudioClip _clipFireball;
    private AudioClip _clipInspire;
    private AudioClip _clipPhoenix;
    private AudioClip _clipPiercingShot;
    private AudioClip _clipHeal;
    private AudioClip _clipLastPrayer;
    private AudioClip _clipShield;
    private AudioClip _clipMeteor;
    private AudioClip _clipPyromaniac; 

    public void Init(DwarfCombat dwarfCombat, BodyAnimation bodyAnimation) {
        _dwarfCombat = dwarfCombat;
        _bodyAnimator = bodyAnimation;
        _dwarfStats = dwarfCombat.dwarfStats;
        _nextShootTime = Time.time + _dwarfStats.getAttackSpeed();

        _attackAudio = _dwarfCombat.GetComponentInChildren<AudioSource>();

        // only wield bow if using bow
        if (_dwarfStats.weaponType.Contains("Bow (2H)")) {
            // spawn in with random angle
            _nextBowAngle = Random.Range(10.0f, 50.0f);
            // The initial bow pose only applies when weaponType contains the exact text "Bow
            // (2H)". UseStandardAttack fires arrows for any weaponType containing "Bow".
            _bodyAnimator.RotateArms(_nextBowAngle, _dwarfStats.getAttackSpeed(), false);
        }

        // Any tag other than "Player" puts the fighter on the enemy side, so its shots travel the
        // other way.
        if (_dwarfCombat.tag != "Player") {
            _direction = -1;
            isPlayer = false;
        }

        // Resources.Load returns null for a missing path, and the "as" cast also yields null on a
        // type mismatch. Either way a clip or prefab field stays null with no error here.
        _clipArrow = Resources.Load("Sounds/shoot_arrow") as AudioClip;
        _clipThunder = Resources.Load("Sounds/thunder") as AudioClip;
        _clipIceSpike = Resources.Load("Sounds/ice_spike") as AudioClip;
        _clipFireball = Resources.Load("Sounds/fireball") as AudioClip;
        _clipInspire = Resources.Load("Sounds/inspire") as AudioClip;
        _clipPhoenix = Resources.Load("Sounds/phoenix") as AudioClip;
        _clipPiercingShot = Resources.Load("Sounds/piercing_shot") as AudioClip;
        _clipHeal = Resources.Load("Sounds/heal") as AudioClip;
        _clipLastPrayer = Resources.Load("Sounds/last_prayer") as AudioClip;
        _clipShield = Resources.Load("Sounds/shield") as AudioClip;
        _clipMeteor = Resources.Load("Sounds/meteor") as AudioClip;

        _clipPyromaniac = Resources.Load("Sounds/pyromaniac") as AudioClip;

        // create projectiles
        _arrow = Resources.Load("Combat/Prefabs/Arrow") as GameObject;
        // Prefabs are only loaded here, not instantiated. Each attack clones them with
        // Instantiate.
        _healOrb = Resources.Load("Combat/Prefabs/HealOrb") as GameObject;
        _phoenix = Resources.Load("Combat/Prefabs/Phoenix") as GameObject;
        _fireball = Resources.Load("Combat/Prefabs/Fireball") as GameObject;
        _piercingArrow = Resources.Load("Combat/Prefabs/PiercingArrow") as GameObject;
        _specialEffect = Resources.Load("Prefabs/SpecialEffect") as GameObject;
    }

    /// <summary>
    /// The gates run in a fixed order. No enemy within max range (plus a 0.1 margin) returns, an
    /// enemy within min range returns, and then the cooldown is checked. For example, with min 1
    /// and max 5, a target at 0.8 is too close and no shot fires.
    /// </summary>
    public void Attack() {
        // actually shoot if possible
        if (!_dwarfCombat.IsEnemyInRange(
            _dwarfStats.getMaxRange() + 0.1f   // same as in gameobject as a backup
        )) {
            return;
        }
        if (_dwarfCombat.IsEnemyInRange(
            _dwarfStats.getMinRange()
        )) {
            return;
        }
        // The comparison is "<=", so a shot only fires strictly after the stored time.
        if (Time.time <= _nextShootTime) {
            return;
        }

        // The cooldown restarts before the drunk check, so a failed drunk attack still uses up the
        // interval.
        _nextShootTime = Time.time + GetCurrentAttackSpeed();

        bool useAttack = true;

        // While the ultimate is active, only the ultimate fires this turn. There is no standard
        // attack and no drunk roll.
        if (_dwarfCombat.isUltimateActive(_dwarfStats.ultimate)) {
            UseUltimate();
            return;
        } else {
            // When the Drunk buff is present, a 25% roll cancels both the standard attack and
            // ultimate preparation, and a red "fail" popup appears at the fighter.
            if (
                _dwarfCombat.statusHandler.HasBuff(StatusHandler.Buff.Drunk) &&
                Random.Range(0.0f, 1.0f) < 0.25f
            ) {
                useAttack = false;
                _dwarfCombat.popupHandler.DisplayText(
                    _dwarfCombat.transform.position,
                    "fail",
                    Color.red
                );
            }
            
            // otherwise, prepare ultimate if can
            if (useAttack && _dwarfCombat.dwarfStats.isManaFull()) {
                StartUltimatePrep();
            } 

            if (useAttack) {
                UseStandardAttack();
            }
        }
    }

    /// <summary>
    /// The weapon checks are independent ifs. A weaponType matching more than one of "Bow",
    /// "Banner" and "Staff" runs every matching branch.
    /// </summary>
    private void UseStandardAttack() {
        // Pitch is randomized between 0.9 and 1.1, but only when no sound is playing, so a clip
        // already playing keeps its pitch.
        if (!_attackAudio.isPlaying) {
            _attackAudio.pitch = Random.Range(0.9f, 1.1f);
        }

        if (_dwarfStats.weaponType.Contains("Bow")) {
            ShootArrow(16.0f);
        }
        if (_dwarfStats.weaponType.Contains("Banner")) {
            if (!_dwarfCombat.isUltimateActive(_dwarfStats.ultimate)) {
                // rotate once to swing
                _bodyAnimator.RotateShoulder(20.0f);
                // The swing duration is one attack interval minus 0.25 s. For example, a 1.25 s
                // interval gives a 1.0 s swing.
                _bodyAnimator.RotateArms(-20.0f, GetCurrentAttackSpeed() - 0.25f, true);
            }
            BannerHeal();
        }
        if (_dwarfStats.weaponType.Contains("Staff")) {
            // rotate once to swing
            if (_dwarfCombat.isUltimateTimerActive("Avatar of Fire")) {
                // While the "Avatar of Fire" timer runs, every staff attack becomes a meteor
                // regardless of the staff's element.
                _bodyAnimator.RotateShoulder(-20.0f);
                _bodyAnimator.RotateArms(20.0f, GetCurrentAttackSpeed() - 0.25f, true);
                ShootMeteor();
            } else {
                if (!_dwarfCombat.isUltimateActive(_dwarfStats.ultimate)) {
                    _bodyAnimator.RotateShoulder(-20.0f);
                    _bodyAnimator.RotateArms(20.0f, GetCurrentAttackSpeed() - 0.25f, true);
                }

                // The order of the checks matters. "Holy" wins over everything else, and a string
                // containing both "Fire" and "Ember" shoots a fireball. Unmatched staffs also
                // shoot fireballs.
                if (_dwarfStats.weaponType.Contains("Holy")) {
                    ShootHealOrb(10.0f);
                } else if (_dwarfStats.weaponType.Contains("Fire")) {
                    ShootFireball(10.0f);
                } else if (_dwarfStats.weaponType.Contains("Ember")) {
                    UseEmberStaff();
                } else if (_dwarfStats.weaponType.Contains("Thunder")) {
                    UseThunder();
                } else if (_dwarfStats.weaponType.Contains("Ice")) {
                    UseIceSpike();
                } else {
                    ShootFireball(10.0f);
                }
            }
        }
    }

    ////////// STANDARD ATTACKS //////////
    private void ShootArrow(
        float forceScale
    ) {
        _attackAudio.clip = _clipArrow;
        _attackAudio.Play();

        // Rotation about the z axis tilts the 2D arrow sprite to the launch angle.
        Vector3 axis = new Vector3(0, 0, 1);
        Quaternion q = Quaternion.AngleAxis(_nextBowAngle, axis);

        GameObject arrow = Instantiate(
            _arrow,
            _dwarfCombat.transform.position,
            q
        );

        Vector2 force = new Vector2();
        // Degrees are converted to radians. For example, at 30° with scale 16 and _direction +1,
        // the base force is x ≈ 13.86 and y = 8. Then random amounts of 0–5 on x and 5–10 on y are
        // added, so arrows arc higher than the pose alone gives.
        force.x = _direction * forceScale * Mathf.Cos(_nextBowAngle * Mathf.PI/180);
        force.y = forceScale * Mathf.Sin(_nextBowAngle * Mathf.PI/180);
        force.x += Random.Range(0.0f, _direction * 5.0f);
        force.y += Random.Range(5.0f, 10.0f);

        // Only enemy arrows move to the "ArrowEnemy" layer. Player arrows keep the prefab's layer.
        if (_direction < 0) {
            arrow.layer = LayerMask.NameToLayer("ArrowEnemy");
        }

        arrow.GetComponent<ArrowBehaviour>().combatOrigin = _dwarfCombat;
        // AddForce with the default force mode applies this as a single push, so flight speed also
        // depends on the arrow's Rigidbody2D mass.
        arrow.GetComponent<Rigidbody2D>().AddForce(force);

        // While the ultimate counts as active the angle is kept. That means repeated calls within
        // one volley, such as Arrowgance's seven arrows, share the same angle.
        if (!_dwarfCombat.isUltimateActive(_dwarfStats.ultimate)) {
            // generate next starting position
            _nextBowAngle = Random.Range(10.0f, 50.0f);
        }
        // Rotation is relative to the current offhand angle. For example, with a target of 40° and
        // a current angle of 25°, the arms turn 15° over one attack interval.
        float delta = _nextBowAngle - _bodyAnimator.GetOffhandRotation();
        _bodyAnimator.RotateArms(delta, GetCurrentAttackSpeed(), false);
    }
    /// <summary>
    /// Fires a flat arrow, 0.15 below the fighter's centre with no rotation, and marks it as a
    /// StaggeringShot projectile. UseUltimate passes a force of 25.
    /// </summary>
    private void StaggeringShot(
        float forceX
    ) {
        _attackAudio.clip = _clipArrow;
        _attackAudio.Play();

        Vector2 pos = _dwarfCombat.transform.position;
        pos.y -= 0.15f;

        GameObject arrow = Instantiate(
            _arrow,
            pos,
            Quaternion.identity
        );

        Vector2 force = new Vector2(
            _direction * forceX, 0
        );

        if (_direction < 0) {
            arrow.layer = LayerMask.NameToLayer("ArrowEnemy");
        }

        arrow.GetComponent<ArrowBehaviour>().combatOrigin = _dwarfCombat;
        arrow.GetComponent<ArrowBehaviour>().projectileType = Projectile.ProjectileType.StaggeringShot;
        arrow.GetComponent<Rigidbody2D>().AddForce(force);
    }
    private void ShootHealOrb(
        float forceScale
    ) {
        // Picks the target through the caster's own team manager, and nothing happens when none is
        // found. Healing is applied here at once. The orb spawned afterwards only receives the
        // target transform.
        DwarfCombat target = _dwarfCombat.teamManager.FindLowestHealthAlly(false);
        if (target == null) {
            return;
        }

        // instant heal
        target.ReceiveHealing(
            _dwarfStats.getHealAmount(),
            false,
            _dwarfCombat
        );
        target.Flash(Color.green);

        // create orb
        Vector2 resPos = target.transform.position;
        // The orb is placed 0.07 above the target and shifted 0.1 against _direction.
        resPos.y += 0.07f;
        resPos.x -= 0.1f * _direction;

        GameObject healOrb = Instantiate(
            _healOrb,
            resPos, 
            _dwarfCombat.transform.rotation
        );
        healOrb.GetComponent<HealProjectileBehaviour>().target = target.transform;
        // Enemy orbs go to the "HealEnemy" layer and are mirrored.
        if (_direction < 0) {
            healOrb.layer = LayerMask.NameToLayer("HealEnemy");
            healOrb.GetComponent<SpriteRenderer>().flipX = true;
        }
    }
    private void ShootFireball(
        float forceScale
    ) {

        _attackAudio.clip = _clipFireball;
        _attackAudio.Play();

        Vector2 pos = _dwarfCombat.transform.position;
        Vector2 force = new Vector2(_direction * forceScale, 0);
        // The horizontal force is the base plus a random 0–4 in the facing direction. For example,
        // a base of 10 gives between 10 and 14.
        force.x += _direction * Random.Range(0.0f, 4.0f);
        
        pos.y -= 0.1f;

        GameObject fireball = Instantiate(
            _fireball,
            pos,
            _dwarfCombat.transform.rotation
        );
        
        if (_direction < 0) {
            fireball.layer = LayerMask.NameToLayer("ArrowEnemy");
            fireball.GetComponent<SpriteRenderer>().flipX = true;
        }

        fireball.GetComponent<StraightProjectileBehaviour>().combatOrigin = _dwarfCombat;
        fireball.GetComponent<Rigidbody2D>().AddForce(force);
    }
    /// <summary>
    /// Heals every DwarfCombat within 0.5 of the caster on the same side, including the caster when
    /// its own collider is in the circle.
    /// </summary>
    private void BannerHeal() {
        Collider2D[] rangeChecks = Physics2D.OverlapCircleAll(
            _dwarfCombat.transform.position,
            0.5f
        );

        foreach (Collider2D c in rangeChecks) {
            if (c.GetComponent<DwarfCombat>() != null) {
                bool cIsPlayer = c.GetComponent<DwarfCombat>().isPlayer;
                // Each target heals by 1/20 of its own max health. For example, 200 max health
                // gives 10 per banner attack.
                float healAmount = c.GetComponent<DwarfCombat>().dwarfStats.getMaxHealth() / 20.0f;
                if (isPlayer && cIsPlayer) {
                    c.GetComponent<DwarfCombat>().ReceiveHealing(
                        healAmount, false, _dwarfCombat
                    );
                } else if (!isPlayer && !cIsPlayer) {
                    c.GetComponent<DwarfCombat>().ReceiveHealing(
                        healAmount, false, _dwarfCombat
                    );
                }

            }
        }
    }

    ////////// UTILITY CASTS //////////
    private void UseEmberStaff() {
        // The target comes from the opposing team manager. With no target, the staff only logs a
        // message.
        DwarfCombat target = BattleManager.Instance.GetTeamManagerOpponent(isPlayer).FindEmberTarget(_dwarfCombat);

        if (target == null) {
            Debug.Log("No target found for Ember Staff!");
            return;
        }

        target.statusHandler.ApplyDebuff(
            StatusHandler.Debuff.Burning, 10, _dwarfCombat
        );
    }
    private void UseThunder() {
        DwarfCombat target = BattleManager.Instance.GetTeamManagerOpponent(isPlayer).FindThunderTarget();
        Thunder(target);
    }
    /// <summary>
    /// Public single strike on a given target. A null target does nothing, so no sound or effect
    /// plays.
    /// </summary>
    public void Thunder(DwarfCombat target) {
        if (target == null) {
            return;
        }

        _attackAudio.clip = _clipThunder;
        _attackAudio.Play();

        // The knockback grows with intelligence. For example, intelligence 20 gives (30, 40), with
        // x negated on the enemy side.
        Vector2 force = new Vector2(
            _dwarfStats.intelligence * 1.5f,
            _dwarfStats.intelligence * 2.0f
        );
        force.x *= _direction;

        target.Flash(Color.white);
        
        Vector2 pos = target.transform.position;
        SpecialEffectBehavior sEffect = Instantiate(_specialEffect, pos, Quaternion.identity).GetComponent<SpecialEffectBehavior>();
        sEffect.specialEffectName = "lightning";
        // The lightning sprite is mirrored when _direction is positive, unlike ice spike and
        // meteor, which mirror on the enemy side.
        if (_direction > 0) {
            sEffect.GetComponent<SpriteRenderer>().flipX = true;
        }

        DamageAndEffectContainer container = new DamageAndEffectContainer();
        container.dmg = _dwarfStats.getBaseAttackAmount();
        container.crit = _dwarfStats.isCriticalHit();
        container.damageType = DamageAndEffectContainer.DamageType.Thunder;
        container.attacker = _dwarfCombat;
        container.debuffs.Add(StatusHandler.Debuff.Stun, new List<float>{ 0.1f, 5.0f });  // 0.5 second stun
        container.impactForce = force;

        target.ReceiveDamage(
            container,
            true,
            false
        );
        // After taking the hit, the target regains mana by its own manaRestoreOnThunder value.
        target.RestoreMana(target.dwarfStats.manaRestoreOnThunder);
    }
    /// <summary>
    /// Runs as a coroutine on _dwarfCombat, because coroutines need a MonoBehaviour. The strikes
    /// are spaced so that numTargets of them span about one second.
    /// </summary>
    private IEnumerator ThunderstormRoutine() {
        // For example, numTargets 4 gives 0.25 s between strikes. With numTargets 0 the float
        // division yields infinity, but the loop never runs.
        float thunderstormInterval = 1.0f / _dwarfStats.numTargets;
        for (int i = 0; i < _dwarfStats.numTargets; i++) {
            DwarfCombat target = BattleManager.Instance.GetTeamManagerOpponent(
                isPlayer
            ).FindThunderstormTarget(_dwarfCombat, true, true);
            // The target is queried again for each strike. The first query uses (true, true), and
            // the second falls back to (false, true) when that finds nothing.
            if (target == null) {
                target = BattleManager.Instance.GetTeamManagerOpponent(
                    isPlayer
                ).FindThunderstormTarget(_dwarfCombat, false, true);
            }
            if (target != null) {
                Thunder(target);
            } else {
                Debug.Log("No target found for Thunderstorm!");
            }

            // The wait also follows the last strike, so the coroutine ends one interval after the
            // final hit.
            yield return new WaitForSeconds(thunderstormInterval);
        }
    }
    private void ShootMeteor() {
        // The sound plays before the target check, so it is heard even when no frontline target
        // exists.
        _attackAudio.clip = _clipMeteor;
        _attackAudio.Play();

        DwarfCombat target = BattleManager.Instance.GetTeamManagerOpponent(isPlayer).FindFrontline();
        if (target == null) {
            return;
        }

        Vector2 pos = target.transform.position;
        SpecialEffectBehavior sEffect = Instantiate(_specialEffect, pos, Quaternion.identity).GetComponent<SpecialEffectBehavior>();
        sEffect.specialEffectName = "meteor";
        if (!isPlayer) {
            sEffect.GetComponent<SpriteRenderer>().flipX = true;
        }
        
        // Only the position is passed, not the target. The damage lands where the target stood
        // when the meteor was cast.
        _dwarfCombat.StartCoroutine(MeteorRoutine(pos));
    }
    private IEnumerator MeteorRoutine(Vector2 pos) {
        // Damage lands 0.2 s after the effect spawns. Whoever is inside the 0.4 radius at that
        // moment is hit, whether or not they were the original target.
        yield return new WaitForSeconds(0.2f);
        DwarfCombat target = null;
        Collider2D[] rangeChecks = Physics2D.OverlapCircleAll(
            pos,
            0.4f
        );

        foreach (Collider2D c in rangeChecks) {
            if (c.GetComponent<DwarfCombat>() != null) {
                bool cIsPlayer = c.GetComponent<DwarfCombat>().isPlayer;
                target = null;
                // Only dwarfs on the opposite side take damage. Allies inside the circle are
                // skipped.
                if (isPlayer && !cIsPlayer) {
                    target = c.GetComponent<DwarfCombat>();
                } else if (!isPlayer && cIsPlayer) {
                    target = c.GetComponent<DwarfCombat>();
                }
                if (target != null) {
                    target.Flash(Color.black);
                    float damage = _dwarfStats.intelligence;
                    // For example, intelligence 20 gives a knockback of (180, 230), with x flipped
                    // on the enemy side.
                    Vector2 force = new Vector2(150.0f + damage * 1.5f, 200.0f + damage * 1.5f);
                    force.x *= _direction;

                    DamageAndEffectContainer container = new DamageAndEffectContainer();
                    container.dmg = _dwarfStats.getBaseAttackAmount();
                    container.crit = _dwarfStats.isCriticalHit();
                    container.damageType = DamageAndEffectContainer.DamageType.Fire;
                    container.attacker = _dwarfCombat;
                    container.debuffs.Add(StatusHandler.Debuff.Burning, new List<float>{ 0.25f, 10.0f});
                    container.impactForce = force;

                    target.ReceiveDamage(
                        container,
                        true,
                        true
                    );
                }
            }
        }
    }
    private void UseIceSpike() {
        // The sound plays before the target check, as with the meteor. The damage is immediate and
        // hits only the single frontline target.
        _attackAudio.clip = _clipIceSpike;
        _attackAudio.Play();

        DwarfCombat target = BattleManager.Instance.GetTeamManagerOpponent(isPlayer).FindFrontline();
        if (target == null) {
            return;
        }

        target.Flash(Color.white);
        
        Vector2 pos = target.transform.position;
        SpecialEffectBehavior sEffect = Instantiate(_specialEffect, pos, Quaternion.identity).GetComponent<SpecialEffectBehavior>();
        sEffect.specialEffectName = "ice_spike";
        sEffect.fadeTime = 1.5f;
        if (!isPlayer) {
            sEffect.GetComponent<SpriteRenderer>().flipX = true;
        }

        // Knockback uses the same formula as the meteor. For example, intelligence 20 gives (180,
        // 230).
        float damage = _dwarfStats.intelligence;
        Vector2 force = new Vector2(150.0f + damage * 1.5f, 200.0f + damage * 1.5f);
        force.x *= _direction;

        DamageAndEffectContainer container = new DamageAndEffectContainer();
        container.dmg = _dwarfStats.getBaseAttackAmount();
        container.crit = _dwarfStats.isCriticalHit();
        container.damageType = DamageAndEffectContainer.DamageType.Ice;
        container.attacker = _dwarfCombat;
        container.debuffs.Add(StatusHandler.Debuff.ReducedMovespeed, new List<float>{ 0.1f, 2.5f});
        container.impactForce = force;

        target.ReceiveDamage(
            container,
            true,
            true
        );
    }
    private void UseAvalanche() {
        DwarfCombat target = BattleManager.Instance.GetTeamManagerOpponent(isPlayer).FindFrontline();
        if (target == null) {
            return;
        }
        // The coroutine only receives the target's starting position, so the strikes do not follow
        // the target.
        _dwarfCombat.StartCoroutine(AvalancheRoutine(target.transform.position));
    }
    /// <summary>
    /// Five strikes, 0.2 s apart. Each one first damages opposing dwarfs within 0.2 of pos and then
    /// shows the spike effect. The first strike has no delay.
    /// </summary>
    private IEnumerator AvalancheRoutine(Vector2 pos) {
        DwarfCombat target = null;
        for (int i = 0; i < 5; i++) {
            Collider2D[] rangeChecks = Physics2D.OverlapCircleAll(
                pos,
                0.2f
            );

            foreach (Collider2D c in rangeChecks) {
                if (c.GetComponent<DwarfCombat>() != null) {
                    bool cIsPlayer = c.GetComponent<DwarfCombat>().isPlayer;
                    target = null;
                    if (isPlayer && !cIsPlayer) {
                        target = c.GetComponent<DwarfCombat>();
                    } else if (!isPlayer && cIsPlayer) {
                        target = c.GetComponent<DwarfCombat>();
                    }
                    if (target != null) {
                        target.Flash(Color.white);
                        // Both damage and knockback use the ultimate amount. For example, an
                        // amount of 40 gives a force of (210, 260).
                        float damage = _dwarfStats.getUltimateAmount();
                        Vector2 force = new Vector2(150.0f + damage * 1.5f, 200.0f + damage * 1.5f);
                        force.x *= _direction;

                        DamageAndEffectContainer container = new DamageAndEffectContainer();
                        container.dmg = _dwarfStats.getUltimateAmount();
                        container.crit = _dwarfStats.isCriticalHit();
                        container.damageType = DamageAndEffectContainer.DamageType.Ice;
                        container.attacker = _dwarfCombat;
                        container.debuffs.Add(StatusHandler.Debuff.ReducedMovespeed, new List<float>{ 0.1f, 2.5f});
                        container.impactForce = force;

                        target.ReceiveDamage(
                            container,
                            true,
                            true
                        );
                    }
                }
            }

            _attackAudio.clip = _clipIceSpike;
            _attackAudio.Play();
            SpecialEffectBehavior sEffect = Instantiate(_specialEffect, pos, Quaternion.identity).GetComponent<SpecialEffectBehavior>();
            sEffect.specialEffectName = "ice_spike";
            sEffect.fadeTime = 1.5f;
            if (!isPlayer) {
                sEffect.GetComponent<SpriteRenderer>().flipX = true;
            }
            // Each strike advances 0.24 in the facing direction. For example, starting at x = 1 on
            // the player side, the strikes land at 1, 1.24, 1.48, 1.72 and 1.96. A dwarf standing
            // in the overlap of two 0.2 circles can be hit by both.
            pos.x += _direction * 0.24f;

            yield return new WaitForSeconds(0.2f);
        }
    }

    ////////// ULTIMATE CASTS //////////
    private void ShootPhoenix() {
        // Fires a piercing projectile horizontally from the fighter's centre with force 20. Enemy
        // shots go to the "ArrowEnemy" layer.
        _attackAudio.clip = _clipPhoenix;
        _attackAudio.Play();

        Vector2 pos = _dwarfCombat.transform.position;
        Vector2 force = new Vector2(_direction * 20, 0);

        GameObject fireball = Instantiate(
            _phoenix,
            pos,
            _dwarfCombat.transform.rotation
        );
        
        if (_direction < 0) {
            fireball.layer = LayerMask.NameToLayer("ArrowEnemy");
            fireball.GetComponent<SpriteRenderer>().flipX = true;
        }

        fireball.GetComponent<PiercingProjectileBehaviour>().combatOrigin = _dwarfCombat;
        fireball.GetComponent<Rigidbody2D>().AddForce(force);
    }
    private void ShootPiercingArrow() {
        _attackAudio.clip = _clipPiercingShot;
        _attackAudio.Play();

        Vector2 pos = _dwarfCombat.transform.position;
        pos.y -= 0.15f;

        // A flat shot with force 35, fired 0.15 below centre, which is stronger than the standard
        // arrow's 16–21 range.
        Vector2 force = new Vector2(_direction * 35, 0);

        GameObject arrow = Instantiate(
            _piercingArrow,
            pos,
            _dwarfCombat.transform.rotation
        );
        
        if (_direction < 0) {
            arrow.layer = LayerMask.NameToLayer("ArrowEnemy");
            arrow.GetComponent<SpriteRenderer>().flipX = true;
        }

        arrow.GetComponent<PiercingArrowBehaviour>().combatOrigin = _dwarfCombat;
        arrow.GetComponent<Rigidbody2D>().AddForce(force);
    }

    /// <summary>
    /// A dead fighter never starts preparation.
    /// </summary>
    private void StartUltimatePrep() {

        if (_dwarfStats.isDead) {
            return;
        }

        // Set for every ultimate. The Avatar of Fire and default cases clear it again.
        _dwarfCombat.ultimateAttack = true;

        string ultimate = _dwarfStats.ultimate;
        switch (ultimate) {
            // The bow ultimates set the angle that the next arrow reads and delay the next shot.
            // Arrowgance and Piercing Arrow wait a fixed 1.5 s, while Staggering Shot waits one
            // status-adjusted attack interval.
            case "Arrowgance":
                _nextBowAngle = 60.0f;
                _nextShootTime = Time.time + 1.5f;
                break;
            case "Piercing Arrow":
                _nextBowAngle = 0.0f;
                _nextShootTime = Time.time + 1.5f;
                break;
            case "Staggering Shot":
                _nextBowAngle = 0.0f;
                _nextShootTime = Time.time + _dwarfStats.getAttackSpeed(_dwarfCombat.statusHandler);
                break;
            // The spell ultimates only raise the arms into a pose. The effect fires on the next
            // Attack through UseUltimate.
            case "Inspire":
                _bodyAnimator.RotateArms(30.0f, 1.5f);
                break;
            case "Stossgebet":
                _bodyAnimator.RotateArms(45.0f, 1.5f);
                break;
            case "Healing Rain":
                _bodyAnimator.RotateArms(45.0f, 1.5f);
                break;
            case "Phoenix":
                _bodyAnimator.RotateArms(45.0f, 1.5f);
                break;
            case "Thunderstorm":
                _bodyAnimator.RotateArms(45.0f, 1.5f);
                break;
            case "Avalanche":
                _bodyAnimator.RotateArms(45.0f, 1.5f);
                break;
            case "Guardian":
                _bodyAnimator.RotateArms(45.0f, 1.5f);
                break;
            case "Pyromaniac":
                _bodyAnimator.RotateArms(45.0f, 1.5f);
                break;
            case "Avatar of Fire":
                // Avatar of Fire works on its own 3.5 s timer instead of the ultimate flag, and
                // meteors replace staff attacks while that timer runs.
                _dwarfCombat.ultimateActiveTimer = 3.5f;
                _dwarfCombat.ultimateAttack = false;
                
                break;
            default:
                // An unknown ultimate name returns before the animation and the mana reset. Mana
                // stays full, so preparation is attempted again on every standard attack.
                _dwarfCombat.ultimateAttack = false;
                return;
        }
        // Reached by every named case, including Avatar of Fire, so each one starts its animation
        // and empties mana.
        _bodyAnimator.StartUltimateAnimation(_dwarfStats.ultimate);
        // set mana to 0
        _dwarfStats.SetCurrentMana(0);
    }

    /// <summary>
    /// Public entry point that casts the prepared ultimate. Afterwards it stops the ultimate
    /// animation, clears the flag and restarts the cooldown.
    /// </summary>
    public void UseUltimate() {
        float delta = 0.0f;
        // Unlike the standard attack, pitch is randomized even if a sound is still playing.
        _attackAudio.pitch = Random.Range(0.9f, 1.1f);

        string ultimate = _dwarfStats.ultimate;
        switch (ultimate) {
            case "Arrowgance":
                // Seven arrows at force 20 each fire in the same frame. Each gets its own random
                // force offsets.
                for (int i = 0; i < 7; i++) {
                    ShootArrow(20.0f);
                }
                _nextBowAngle = Random.Range(10.0f, 50.0f);
                delta = _nextBowAngle - _bodyAnimator.GetOffhandRotation();
                _bodyAnimator.RotateArms(delta, GetCurrentAttackSpeed(), false);
                break;

            case "Piercing Arrow":
                ShootPiercingArrow();
                _nextBowAngle = Random.Range(10.0f, 50.0f);
                delta = _nextBowAngle - _bodyAnimator.GetOffhandRotation();
                _bodyAnimator.RotateArms(delta, GetCurrentAttackSpeed(), false);
                break;
            case "Staggering Shot":
                StaggeringShot(25.0f);
                _nextBowAngle = Random.Range(10.0f, 50.0f);
                delta = _nextBowAngle - _bodyAnimator.GetOffhandRotation();
                _bodyAnimator.RotateArms(delta, GetCurrentAttackSpeed(), false);
                break;
            case "Stossgebet":
                // Both prayer ultimates are resolved by the caster's own team manager.
                _dwarfCombat.teamManager.Stossgebet(_dwarfCombat);
                _bodyAnimator.RotateArms(-45.0f, 0.1f, true);
                break;
            case "Healing Rain":
                _dwarfCombat.teamManager.HealingRain(_dwarfCombat);
                _bodyAnimator.RotateArms(-45.0f, 0.1f, true);
                break;
            case "Guardian":
                Guardian();
                _bodyAnimator.RotateArms(-45.0f, 0.1f, true);
                break;
            case "Phoenix":
                ShootPhoenix();
                _bodyAnimator.RotateArms(-45.0f, 0.1f, true);
                break;
            case "Pyromaniac":
                Pyromaniac();
                _bodyAnimator.RotateArms(-45.0f, 0.1f, true);
                break;
            case "Thunderstorm":
                _dwarfCombat.StartCoroutine(ThunderstormRoutine());
                _bodyAnimator.RotateArms(-45.0f, 0.1f, true);
                break;
            case "Avalanche":
                UseAvalanche();
                _bodyAnimator.RotateArms(-45.0f, 0.1f, true);
                break;
            case "Inspire":
                Inspire();
                _bodyAnimator.RotateShoulder(-60.0f);
                _bodyAnimator.RotateArms(30.0f, 1.0f, true);
                break;
            case "Avatar of Fire":
                // Returns early, so the animation stop, the flag clear and the timer reset below
                // are all skipped. This ultimate runs through its timer instead.
                return;
            default:
                break;
        }

        _bodyAnimator.StopUltimateAnimation();
        _dwarfCombat.ultimateAttack = false;
        // Overrides the delay set during preparation, so the next attack is one full interval
        // after the cast.
        ResetShootTimer();
    }
    private void Guardian() {
        // The no-argument query is tried first, with the (false) overload as a fallback. The
        // shield sound plays only once a target is found.
        DwarfCombat target = _dwarfCombat.teamManager.FindLowestMaxHealthAlly();
        if (target == null) {
            target = _dwarfCombat.teamManager.FindLowestMaxHealthAlly(false);
        }
        if (target == null) {
            Debug.Log("Could not find any target for Guardian!");
            return;
        }

        _attackAudio.clip = _clipShield;
        _attackAudio.Play();

        // The last argument scales with intelligence. For example, intelligence 20 passes 60.
        target.statusHandler.ApplyBuff(
            StatusHandler.Buff.Shield, 30.0f, _dwarfCombat, 3 * _dwarfStats.intelligence
        );
    }
    private void Pyromaniac() {
        _attackAudio.clip = _clipPyromaniac;
        _attackAudio.Play();

        // Only opposing dwarfs that are already Burning are affected. With none, only the sound
        // plays.
        List<DwarfCombat> targets = BattleManager.Instance.GetTeamManagerOpponent(isPlayer).FindAlliesWithDebuff(StatusHandler.Debuff.Burning);
        foreach (DwarfCombat target in targets) {
            target.statusHandler.ExtendBurning(5.0f);
            DamageAndEffectContainer container = new DamageAndEffectContainer();
            // The damage container leaves crit unset and adds no debuffs. The burn is instead
            // lengthened by 5 on the line before.
            container.dmg = _dwarfStats.getUltimateAmount();
            container.damageType = DamageAndEffectContainer.DamageType.Fire;
            container.attacker = _dwarfCombat;

            target.ReceiveDamage(
                container,
                true,
                true
            );

            Vector2 pos = target.GetShoulderPoint().transform.position;
            SpecialEffectBehavior sEffect = Instantiate(_specialEffect, pos, Quaternion.identity).GetComponent<SpecialEffectBehavior>();
            sEffect.specialEffectName = "pyromaniac";
            sEffect.fadeFromColor = Color.red;
            sEffect.fadeFromColorTime = 0.8f;
            sEffect.SetAlpha(0.9f);
            // Parenting to the shoulder point makes the effect follow the target as it moves.
            sEffect.transform.parent = target.GetShoulderPoint().transform;
            if (_direction > 0) {
                sEffect.GetComponent<SpriteRenderer>().flipX = true;
            }
        }
    }
    private void Inspire() {
        _attackAudio.clip = _clipInspire;
        _attackAudio.Play();

        // Buffs every living member of the caster's team list.
        foreach (DwarfCombat target in _dwarfCombat.teamManager.teamMembersCombat) {
            if (!target.dwarfStats.isDead) {
                target.statusHandler.ApplyBuff(StatusHandler.Buff.Inspire, 5.0f, _dwarfCombat);
                Vector2 pos = target.GetShoulderPoint().transform.position;
                SpecialEffectBehavior sEffect = Instantiate(_specialEffect, pos, Quaternion.identity).GetComponent<SpecialEffectBehavior>();
                sEffect.specialEffectName = "inspire";
                sEffect.fadeTime = 2.0f;
                sEffect.transform.parent = target.GetShoulderPoint().transform;
                if (_direction < 0) {
                    sEffect.GetComponent<SpriteRenderer>().flipX = true;
                }
            }
        }
    }
    /// <summary>
    /// Public. It fires only when mana is effectively full, since the 0.999 threshold allows for
    /// float rounding. In that case it plays the prayer sound and swing, restarts the cooldown,
    /// empties mana and returns true. Otherwise it changes nothing and returns false.
    /// </summary>
    public bool LastPrayer() {
        if (_dwarfStats.getManaPerc() > 0.999f) {
            _attackAudio.clip = _clipLastPrayer;
            _attackAudio.Play();
            _bodyAnimator.RotateShoulder(30.0f);
            _bodyAnimator.RotateArms(-30.0f, GetCurrentAttackSpeed() - 0.25f, true);
            ResetShootTimer();
            _dwarfStats.SetCurrentMana(0);
            return true;
        }
        return false;
    }

    public void ResetShootTimer() {
        // Sets the next shot one status-adjusted interval from now.
        _nextShootTime = Time.time + GetCurrentAttackSpeed();
    }

    /// <summary>
    /// Passes statusHandler into getAttackSpeed, unlike the no-argument call Init uses for the very
    /// first delay.
    /// </summary>
    public float GetCurrentAttackSpeed() {
        return _dwarfStats.getAttackSpeed(_dwarfCombat.statusHandler);
    }
}
