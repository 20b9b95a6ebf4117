/*
 * Drives a fireball that a constant force pushes along x every physics step, so it keeps speeding
 * up until it explodes on the first dwarf it hits. Start builds a Burning fire container from the
 * shooter's stats. On collision it stops and freezes, switches to IgnoreCollision, reports the hit
 * to DwarfCombat and is destroyed after the current animation state's length.
 */
using System.Collections.Generic;
using UnityEngine;

public class StraightProjectileBehaviour : Projectile  
{
    private Rigidbody2D _rb;
	private Animator _animator;
    private SpriteRenderer _renderer;
    private Vector2 _forceVector;
    private DamageAndEffectContainer _attackEffects;
    private float _ground;
    private bool _hit_obstacle;
    
    void Awake()
    {
        projectileType = ProjectileType.Fireball;
        // A small per-step push of 0.1 on x; Start flips it to -0.1 for enemy fireballs so they
        // speed up the other way.
        _forceVector = new Vector2(0.1f, 0.0f);
    }

    void Start()
    {
        _rb = GetComponent<Rigidbody2D>();
        _animator = GetComponent<Animator>();
        _ground = Random.Range(-0.55f, -0.7f);
        _hit_obstacle = false;
        _renderer = GetComponent<SpriteRenderer>();
        if (gameObject.layer == LayerMask.NameToLayer("ArrowEnemy")) {
            _forceVector *= -1.0f;
        }

        if (combatOrigin != null) 
        {
            DwarfStats stats = combatOrigin.dwarfStats;
            _attackEffects = new DamageAndEffectContainer();
            _attackEffects.dmg = stats.getBaseAttackAmount();
            _attackEffects.crit = stats.isCriticalHit();
            _attackEffects.attacker = combatOrigin;
            _attackEffects.damageType = DamageAndEffectContainer.DamageType.Fire;
            _attackEffects.debuffs.Add(StatusHandler.Debuff.Burning, new List<float>{0.1f, 10.0f});
        }
    }

    void FixedUpdate()
    {
        // Runs every physics step; once the body turns kinematic on impact, the force no longer
        // moves it.
        _rb.AddForce(_forceVector);
    }

	public override DamageAndEffectContainer GetDamageAndEffects()
    {
        return _attackEffects;
    }


    void OnCollisionEnter2D(Collision2D col)
    {   
        // _hit_obstacle makes only the first dwarf contact count.
        if (!_hit_obstacle && col.collider.GetComponent<DwarfOutfitter>() != null)
        {
            if (_rb == null) {
                return;
            }
            _rb.velocity = Vector2.zero;
            _rb.isKinematic = true;
            _animator.Play("explosion", 0);
            gameObject.layer = LayerMask.NameToLayer("IgnoreCollision");
            _hit_obstacle = true;

            col.collider.GetComponent<DwarfCombat>().OnProjectileCollision(gameObject);
            Destroy(gameObject, _animator.GetCurrentAnimatorStateInfo(0).length);
        }
    }
}
