/*
 * Plays a one-second heal burst on target: Awake tags the type as HealOrb, and Start parents it to
 * target, plays the animation, stops collisions and schedules its removal.
 */
using UnityEngine;

public class HealProjectileBehaviour : Projectile
{
	private Animator _animator;
    private SpriteRenderer _renderer;
    public Transform target;

    void Awake()
    {
        _animator = GetComponent<Animator>();
        _renderer = GetComponent<SpriteRenderer>();
        projectileType = ProjectileType.HealOrb;
    }

    void Start()
    {
        transform.parent = target;
        _animator.Play("heal_explosion", 0);
        gameObject.layer = LayerMask.NameToLayer("IgnoreCollision");
        Destroy(gameObject, 1.0f);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
