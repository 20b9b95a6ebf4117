/*
 * Animates a dwarf's arms, helmet and status effects on top of the outfit that DwarfOutfitter
 * provides. Attack and RotateArms push the arms and record a target angle, translation and
 * duration. FixedUpdate then steps Shoulder and Offhand back in equal slices until _restoreTime,
 * and afterwards snaps both to ShoulderPoint when _resetPosition is set. UpdateBodyAnimationFrame
 * bobs the attachment points per frame, and the remaining methods switch animators, renderers and
 * particles on or off. The sign of _direction mirrors every x offset, rotation and translation.
 */
using UnityEngine;

public class BodyAnimation : MonoBehaviour
{
    /// <summary>
    /// Vertical offsets indexed by body animation frame; all three arrays hold eight entries, so
    /// frame numbers must lie in 0 to 7.
    /// </summary>
    private float[] _offsetShoulder = {0f, 0.04f, 0.06f, 0.04f, 0f, 0.04f, 0.06f, 0.04f};
    private float[] _offsetOffhand = {0f, 0.04f, 0.06f, 0.04f, 0f, 0.04f, 0.06f, 0.04f};
    private float[] _offsetHelmet = {0f, 0.04f, 0.07f, 0.07f, 0f, 0.04f, 0.07f, 0.06f};
    /// <summary>
    /// Facing sign, expected to be +1 or -1; it multiplies pivot offsets, rotations and
    /// translations, so 0 would cancel all of them.
    /// </summary>
    private int _direction = 1;
    public GameObject ShoulderPoint;
    public GameObject Shoulder;
    public GameObject Helmet;
    public GameObject OffhandPoint;
    public GameObject Offhand;

    private GameObject _specialEffect;
    private DwarfOutfitter _dwarfOutfitter;
    private DwarfStats _dwarfStats;
    /// <summary>
    /// Time.time until which FixedUpdate keeps stepping the arms; CanAttack also refuses while it
    /// lies in the future.
    /// </summary>
    private float _restoreTime;
    private bool _resetPosition;
    private float _targetAngle;
    private float _targetTime;
    private float _targetTranslationShoulder;
    private float _targetTranslationOffhand;
    private int _frameNum;


    private void Awake()
    {
        _dwarfStats = GetComponentInParent<DwarfStats>();
        _dwarfOutfitter = GetComponentInParent<DwarfOutfitter>();
        _targetAngle = 0;
        _targetTranslationShoulder = 0;
        _targetTranslationOffhand = 0;
        _specialEffect = Resources.Load("Prefabs/SpecialEffect") as GameObject;
    }

    // Start is called before the first frame update
    private void Start()
    {
    }

    public void SetDirection(int value)
    {
        _direction = value;
    }

    /// <summary>
    /// Unsigned angle in degrees between the offhand and this body.
    /// </summary>
    public float GetOffhandRotation()
    {
        return Quaternion.Angle(Offhand.transform.rotation, transform.rotation);
    }

    // Update is called once per frame
    private void Update()
    {
    }

    private void FixedUpdate()
    {
        if (Time.time < _restoreTime)
        {
            var axis = new Vector3(0, 0, 1);
            // The pivot sits 0.22 behind and 0.15 below ShoulderPoint, mirrored by _direction;
            // RotateShoulder uses the same pivot, so a push and its return turn about one point.
            var pivot = ShoulderPoint.transform.position;

            pivot.x += -0.22f * _direction;
            pivot.y += -0.15f;
            // Each step applies the target divided by 50 times the duration, which sums to the
            // full amount only at 50 fixed steps per second. Example: 90 degrees over 0.5 s gives
            // 3.6 degrees per step, and 25 steps make 90. A zero duration never reaches this
            // branch, because _restoreTime then equals the current time.
            var rotAmount = _direction * _targetAngle / (50 * _targetTime);

            Shoulder.transform.RotateAround(pivot, axis, rotAmount);
            Offhand.transform.RotateAround(pivot, axis, rotAmount);

            var transAmount = _direction * _targetTranslationShoulder / (50 * _targetTime);
            Shoulder.transform.Translate(Vector3.right * transAmount);

            transAmount = _direction * _targetTranslationOffhand / (50 * _targetTime);
            Offhand.transform.Translate(Vector3.right * transAmount);
        }
        else if (_resetPosition)
        {
            // Snaps both arms to ShoulderPoint, removing drift from the stepped return, and clears
            // the targets so the next push starts from zero.
            Shoulder.transform.rotation = ShoulderPoint.transform.rotation;
            Shoulder.transform.position = ShoulderPoint.transform.position;
            Offhand.transform.rotation = ShoulderPoint.transform.rotation;
            Offhand.transform.position = ShoulderPoint.transform.position;

            _resetPosition = false;
            _targetAngle = 0;
            _targetTranslationShoulder = 0;
            _targetTranslationOffhand = 0;
        }
    }

    /// <summary>
    /// Shows the charge animator and plays the clip named for the ultimate; unknown names fall back
    /// to the generic magic charge. "Execute" hides the charge visual instead, and some cases lower
    /// the sprite alpha, which StopUltimateAnimation resets to white.
    /// </summary>
    public void StartUltimateAnimation(string ultimate)
    {
        _dwarfOutfitter.GetChargeAnimator().GetComponent<SpriteRenderer>().enabled = true;
        _dwarfOutfitter.GetChargeAnimator().enabled = true;
        var color = Color.white;
        switch (ultimate)
        {
            case "Dancing Dagger":
                _dwarfOutfitter.GetChargeAnimator().Play("dagger_charge", 0);
                break;
            case "Bloodseeker":
                _dwarfOutfitter.GetChargeAnimator().Play("bloodseeker_charge", 0);
                break;
            case "Shatter":
                _dwarfOutfitter.GetChargeAnimator().Play("hammer_charge", 0);
                break;
            case "Arrowgance":
            case "Piercing Arrow":
            case "Staggering Shot":
            case "Axe Throw":
                _dwarfOutfitter.GetChargeAnimator().Play("arrow_charge", 0);
                break;
            case "Shieldwall":
                _dwarfOutfitter.GetChargeAnimator().Play("shieldwall", 0);
                color.a = 0.8f;
                _dwarfOutfitter.GetChargeAnimator().GetComponent<SpriteRenderer>().color = color;
                break;
            case "Barrier":
                _dwarfOutfitter.GetChargeAnimator().Play("barrier", 0);
                color.a = 0.7f;
                _dwarfOutfitter.GetChargeAnimator().GetComponent<SpriteRenderer>().color = color;
                break;
            case "Avalanche":
                _dwarfOutfitter.GetChargeAnimator().Play("ice_charge", 0);
                break;
            case "Execute":
                _dwarfOutfitter.GetChargeAnimator().GetComponent<SpriteRenderer>().enabled = false;
                _dwarfOutfitter.GetChargeAnimator().enabled = false;
                break;
            case "Pyromaniac":
                _dwarfOutfitter.GetChargeAnimator().Play("staff_serpent_charge", 0);
                color.a = 0.8f;
                _dwarfOutfitter.GetChargeAnimator().GetComponent<SpriteRenderer>().color = color;
                break;
            case "Avatar of Fire":
                _dwarfOutfitter.GetChargeAnimator().Play("staff_dragon_charge", 0);
                color.a = 0.8f;
                _dwarfOutfitter.GetChargeAnimator().GetComponent<SpriteRenderer>().color = color;
                break;
            default:
                _dwarfOutfitter.GetChargeAnimator().Play("magic_charge", 0);
                break;
        }
    }

    public void StopUltimateAnimation()
    {
        _dwarfOutfitter.GetChargeAnimator().GetComponent<SpriteRenderer>().enabled = false;
        _dwarfOutfitter.GetChargeAnimator().GetComponent<SpriteRenderer>().color = Color.white;
        _dwarfOutfitter.GetChargeAnimator().enabled = false;
    }

    /// <summary>
    /// The heal effect plays at 0.75 alpha; StopHealOverTimeAnimation restores white and returns
    /// the animator to Idle.
    /// </summary>
    public void StartHealOverTimeAnimation()
    {
        var newColor = Color.white;
        newColor.a = 0.75f;
        _dwarfOutfitter.GetHealEffectAnimator().GetComponent<SpriteRenderer>().color = newColor;
        _dwarfOutfitter.GetHealEffectAnimator().Play("healing_rain", 0);
    }

    public void StopHealOverTimeAnimation()
    {
        _dwarfOutfitter.GetHealEffectAnimator().GetComponent<SpriteRenderer>().color = Color.white;
        _dwarfOutfitter.GetHealEffectAnimator().Play("Idle", 0);
    }

    /// <summary>
    /// Only records targets; FixedUpdate performs the rotation over targetTime. Translation targets
    /// from an earlier Attack still apply unless a reset has already cleared them.
    /// </summary>
    public void RotateArms(float targetAngle, float targetTime, bool resetRotation = false)
    {
        _targetTime = targetTime;
        _targetAngle = targetAngle;
        _restoreTime = Time.time + _targetTime;
        _resetPosition = resetRotation;
    }

    /// <summary>
    /// Moves the hit animator 0.05 to 0.25 down and backward from its parent, using the stored
    /// facing, not the argument. The argument only picks the clip: red when positive, green
    /// otherwise. Nothing happens when there is no hit animator.
    /// </summary>
    public void GetHit(int direction)
    {
        if (_dwarfOutfitter.GetHitAnimator() != null)
        {
            var pos = _dwarfOutfitter.GetHitAnimator().transform.parent.transform.position;
            pos.x -= _direction * Random.Range(0.05f, 0.25f);
            pos.y -= Random.Range(0.05f, 0.25f);
            _dwarfOutfitter.GetHitAnimator().transform.position = pos;

            if (direction > 0)
            {
                _dwarfOutfitter.GetHitAnimator().Play("blood_hit", 0);
            }
            else
            {
                _dwarfOutfitter.GetHitAnimator().Play("blood_hit_green", 0);
            }
        }
    }

    public void Stossgebet()
    {
        _dwarfOutfitter.Flash(Color.green);
        _dwarfOutfitter.GetHealEffectAnimator().Play("heal_ultimate", 0);
    }

    /// <summary>
    /// Detaches the heal effect animator from the body so it no longer moves with it, plays the
    /// death clip on it and destroys it one second later.
    /// </summary>
    public void DeathAnimation()
    {
        _dwarfOutfitter.GetHealEffectAnimator().gameObject.transform.parent = null;
        _dwarfOutfitter.GetHealEffectAnimator().Play("death_animation", 0);
        Destroy(_dwarfOutfitter.GetHealEffectAnimator().gameObject, 1);
        _dwarfOutfitter.Death();
    }

    /// <summary>
    /// False while an arm motion is still running, or when the weapon type contains "Bow".
    /// </summary>
    public bool CanAttack()
    {
        if (Time.time < _restoreTime) return false;
        if (_dwarfStats.weaponType.Contains("Bow")) return false;
        return true;
    }

    public enum AttackType
    {
        OneHand,
        Dagger,
        Shield,
        Sword,
        Axe,
        Hammer,
        Staff
    }

    /// <summary>
    /// Pushes the arms forward at once and stores the opposite of each push as a target, so
    /// FixedUpdate brings them back over attackSpeed seconds and then resets them. The keyword
    /// checks are independent: a weapon string matching several keywords applies each one, and the
    /// last match sets the result. For example, "Hammer (2H)" turns the shoulder -90 degrees and
    /// returns Hammer; with no match the result is OneHand.
    /// </summary>
    public AttackType Attack(float attackSpeed)
    {
        var returnValue = AttackType.OneHand;
        if (_dwarfStats.weaponType.Contains("(1H)"))
        {
            Offhand.transform.Translate(Vector3.right * 0.1f * _direction);
            _targetTranslationOffhand = -0.1f;
        }

        if (_dwarfStats.weaponType.Contains("Dagger"))
        {
            if (_dwarfStats.weaponType.Contains("(main-hand)"))
            {
                Shoulder.transform.Translate(Vector3.right * 0.1f * _direction);
                _targetTranslationShoulder = -0.1f;
            }

            Offhand.transform.Translate(Vector3.right * 0.1f * _direction);
            _targetTranslationOffhand = -0.1f;
            returnValue = AttackType.Dagger;
        }

        if (_dwarfStats.weaponType.Contains("Shield"))
        {
            Shoulder.transform.Translate(Vector3.right * 0.08f * _direction);
            _targetTranslationShoulder = -0.08f;
            returnValue = AttackType.Shield;
        }

        if (_dwarfStats.weaponType.Contains("Sword (2H)"))
        {
            Shoulder.transform.Translate(Vector3.right * 0.15f * _direction);
            _targetTranslationShoulder = -0.15f;
            returnValue = AttackType.Sword;
        }

        if (_dwarfStats.weaponType.Contains("Axe (2H)"))
        {
            RotateShoulder(-50);
            _targetAngle = 50;
            returnValue = AttackType.Axe;
        }

        if (_dwarfStats.weaponType.Contains("Hammer (2H)"))
        {
            RotateShoulder(-90);
            _targetAngle = 90;
            returnValue = AttackType.Hammer;
        }

        if (_dwarfStats.weaponType.Contains("Staff (2H)")|| _dwarfStats.weaponType.Contains("Banner (2H)"))
        {
            RotateShoulder(-30);
            _targetAngle = 30;
            returnValue = AttackType.Staff;
        }

        // The push is undone over attackSpeed seconds, so a larger value gives a slower return.
        _targetTime = attackSpeed;
        _restoreTime = Time.time + _targetTime;
        _resetPosition = true;
        return returnValue;
    }

    public void RotateShoulder(float angle)
    {
        var axis = new Vector3(0, 0, 1);
        var pivot = ShoulderPoint.transform.position;

        pivot.x += -0.22f * _direction;
        pivot.y += -0.15f;
        Shoulder.transform.RotateAround(pivot, axis, angle * _direction);
    }

    /// <summary>
    /// Places the three attachment points at their frame offset above the body and stores the frame
    /// for the GetCurrent offset getters.
    /// </summary>
    public void UpdateBodyAnimationFrame(int frameNum)
    {
        var newPos = transform.position;
        newPos.y += _offsetShoulder[frameNum];
        ShoulderPoint.transform.position = newPos;
        newPos = transform.position;
        newPos.y += _offsetHelmet[frameNum];
        Helmet.transform.position = newPos;
        newPos = transform.position;
        newPos.y += _offsetOffhand[frameNum];
        OffhandPoint.transform.position = newPos;
        _frameNum = frameNum;
    }

    public float GetCurrentHelmetOffset()
    {
        return _offsetHelmet[_frameNum];
    }

    public float GetCurrentShoulderOffset()
    {
        return _offsetShoulder[_frameNum];
    }

    public void Flash(Color color)
    {
        _dwarfOutfitter.Flash(color);
    }

    /// <summary>
    /// Plays the weapon swing together with the bloodseeker clip, which fades over 1.6 s.
    /// </summary>
    public void Bloodseeker(float attackSpeed)
    {
        Attack(attackSpeed);

        _dwarfOutfitter.GetUltimateAnimator().Play("bloodseeker", 0);
        _dwarfOutfitter.GetUltimateAnimator().GetComponent<FadingScript>().StartFading(1.6f);
    }

    /// <summary>
    /// Turns the shoulder -30 degrees before Attack adds its own motion. Attack's return undoes
    /// only its own angle, so the extra 30 degrees remain until the reset snap at the end.
    /// </summary>
    public void Shatter(float attackSpeed)
    {
        RotateShoulder(-30);
        Attack(attackSpeed);

        _dwarfOutfitter.GetUltimateAnimator().Play("shatter", 0);
        _dwarfOutfitter.GetUltimateAnimator().GetComponent<FadingScript>().StartFading(1f);
    }

    public void Execute(float attackSpeed)
    {
        RotateShoulder(-45);
        Attack(attackSpeed);

        _dwarfOutfitter.GetUltimateAnimator().Play("execute", 0);
        _dwarfOutfitter.GetUltimateAnimator().GetComponent<FadingScript>().StartFading(1f);
    }

    /// <summary>
    /// Spawns the SpecialEffect prefab at ShoulderPoint and parents it there so it follows the
    /// body. The effect gets the given alpha and the character's sorting layer, and is mirrored
    /// when _direction is negative. The caller receives the behaviour for further changes.
    /// </summary>
    public SpecialEffectBehavior StartEffectAnimation(string effectName, float duration, float alpha = 1)
    {
        var color = Color.white;
        color.a = alpha;
        Vector2 pos = ShoulderPoint.transform.position;
        var newSEffect = Instantiate(_specialEffect, pos, Quaternion.identity)
            .GetComponent<SpecialEffectBehavior>();
        newSEffect.specialEffectName = effectName;
        newSEffect.aliveTime = duration;
        newSEffect.transform.parent = ShoulderPoint.transform;


        SpriteRenderer newSRend = newSEffect.GetComponent<SpriteRenderer>();
        newSRend.sortingLayerID = SortingLayer.NameToID("Char " + _dwarfOutfitter.GetDrawingLayer());
        newSRend.color = color;
        if (_direction < 0) newSRend.flipX = true;

        return newSEffect;
    }

    public void Bleed(bool isBleeding)
    {
        if (isBleeding)
            _dwarfOutfitter.SetRendererColor(new Color(1f, 0.25f, 0.25f));
        else
        {
            _dwarfOutfitter.SetRendererColor(Color.white);
        }
    }

    public void Burn(bool isBurning)
    {
        // The red fade starts on every call, including when burning is switched off.
        _dwarfOutfitter.GetBurnAnimator().GetComponent<FadingScript>()
            .StartFadeFromColor(0.5f, Color.red);
        _dwarfOutfitter.GetBurnAnimator().GetComponent<SpriteRenderer>().enabled = isBurning;
        _dwarfOutfitter.GetBurnAnimator().enabled = isBurning;
    }

    public void Freeze(bool isFrozen)
    {
        _dwarfOutfitter.GetFreezeAnimator().GetComponent<SpriteRenderer>().enabled = isFrozen;
        _dwarfOutfitter.GetFreezeAnimator().enabled = isFrozen;

        // The outfitter also receives the frozen state, besides the freeze overlay being shown or
        // hidden here.
        _dwarfOutfitter.Freeze(isFrozen);
    }

    public void Shock(bool isShocked)
    {
        _dwarfOutfitter.GetShockAnimator().GetComponent<SpriteRenderer>().enabled = isShocked;
        _dwarfOutfitter.GetShockAnimator().enabled = isShocked;
    }

    /// <summary>
    /// Zero stops the poison particles. Otherwise emission grows with the count: 3 gives 2 + 9 = 11
    /// particles per second.
    /// </summary>
    public void Poison(int poisonNum)
    {
        if (poisonNum == 0)
        {
            _dwarfOutfitter.GetPoisonEffectPS().Stop();
        }
        else
        {
            // The emission module is a view onto the particle system, so setting rateOverTime on
            // this local still changes the system.
            var emission = _dwarfOutfitter.GetPoisonEffectPS().emission;
            emission.rateOverTime = 2 + poisonNum * 3;
            _dwarfOutfitter.GetPoisonEffectPS().Play();
        }
    }
}
