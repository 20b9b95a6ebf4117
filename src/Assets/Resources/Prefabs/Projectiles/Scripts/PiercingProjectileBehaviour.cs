/*
 * Drives a fire projectile of type Phoenix that passes through up to numTargets dwarves. It
 * reports each one to its DwarfCombat with a Burning fire container built once in Start. After the
 * last hit it plays an explosion, stops colliding, is pushed back and is destroyed 0.4 s later;
 * otherwise it is destroyed 1.5 s after Start.
 */
using System.Collections.Generic;
using UnityEngine;

public class PiercingProjectileBehaviour : Projectile
{
    private Rigidbody2D _rb;
	private Animator _animator;
    private SpriteRenderer _renderer;
    private DamageAndEffectContainer _attackEffects;
    private float _ground;
    private int _life;

    void Awake()
    {
        projectileType = ProjectileType.Phoenix;
    }

    void Start()
    {
        _rb = GetComponent<Rigidbody2D>();
        _animator = GetComponent<Animator>();
        _ground = Random.Range(-0.55f, -0.7f);
        _renderer = GetComponent<SpriteRenderer>();
        Destroy(gameObject, 1.5f);

        if (combatOrigin != null) 
        {
            DwarfStats stats = combatOrigin.dwarfStats;
            _life = stats.numTargets;
            _attackEffects = new DamageAndEffectContainer();
            _attackEffects.dmg = stats.getBaseAttackAmount();
            _attackEffects.crit = stats.isCriticalHit();
            _attackEffects.attacker = combatOrigin;
            _attackEffects.damageType = DamageAndEffectContainer.DamageType.Fire;
            _attackEffects.debuffs.Add(StatusHandler.Debuff.Burning, new List<float>{0.5f, 10.0f});
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

	public override DamageAndEffectContainer GetDamageAndEffects()
    {
        return _attackEffects;
    }

	void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.GetComponent<DwarfCombat>() == null) {
            return;
        }
        // With _life at 0, for example when no combatOrigin was set, triggers do nothing.
        if (_life <= 0) {
            return;
        }

        collider.GetComponent<DwarfCombat>().OnProjectileCollision(gameObject);
        _life--;

		if (_life == 0) {
			_animator.Play("phoenix_explosion", 0);
			gameObject.layer = LayerMask.NameToLayer("IgnoreCollision");
			Vector2 velocity = new Vector2(10, 0);
			// The push opposes the travel: moving right (x > 0) gives a force of (-10, 0) and
			// moving left gives (10, 0), which slows it as it explodes.
			if (_rb.velocity.x > 0) {
				velocity.x *= -1.0f;
			}
			_rb.AddForce(velocity);
            Destroy(gameObject, 0.4f);
		}
    }
}
