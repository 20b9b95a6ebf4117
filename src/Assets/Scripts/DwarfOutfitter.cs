/*
 * Builds and drives a layered dwarf sprite rig in which each child object carries an Animator and
 * a SpriteRenderer. CreateDwarfFromData must run first: it stores the data, caches the original
 * material, clones the flash material, sets sorting layers, and sorts child animators into effect
 * and body-part slots by matching text in their ToString output. It also loads or plays animations
 * for the body, face, hands and equipped items, and disables any part with nothing to show. Flash,
 * SetRendererColor, Freeze, PlayWeaponAnimation, Death and the getters then work on those cached
 * animators or on children found by name. Any slot whose name never matches stays null.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DwarfOutfitter : MonoBehaviour
{
    /// <summary>
    /// The sorting layer is looked up by the name "Char " plus this number, so 21 gives "Char 21".
    /// SetDrawingLayer only changes the field, so the new value is used on the next
    /// CreateDwarfFromData call.
    /// </summary>
    private int _drawingLayer = 21;

    [SerializeField] private Material flashMaterial;
    /// <summary>
    /// Seconds the flash material stays on before FlashRoutine swaps the original back.
    /// </summary>
    private float flashDuration = 0.1f;

    [SerializeField] private ParticleSystem poisonEffectPS;

    private Material originalMaterial;
    private Animator _hitAnimator;
    private Animator _chargeAnimator;
    private Animator _burnAnimator;
    private Animator _freezeAnimator;
    private Animator _shockAnimator;
    private Animator _healEffectAnimator;
    private Animator _attackAnimator;
    private Animator _ultimateAnimator;
    private Animator _weaponAnimator;
    private Animator _bodyAnimator;
    private Animator _faceAnimator;

    public Dwarf dwarfData;


    // Start is called before the first frame update
    void Start()
    {

    }

    public void CreateDwarfFromData(Dwarf dwarfData)
    {
        this.dwarfData = dwarfData;
        Animator[] animatorParts = GetComponentsInChildren<Animator>();
        // Takes the material of the first child SpriteRenderer found, and FlashRoutine restores
        // every "dwarf_" renderer to this one material.
        originalMaterial = GetComponentInChildren<SpriteRenderer>().material;
        // Works on a per-dwarf copy, so setting its color in FlashRoutine does not tint the
        // serialized asset shared by other dwarves.
        flashMaterial = new Material(flashMaterial);
        poisonEffectPS.GetComponent<ParticleSystemRenderer>().sortingLayerID = SortingLayer.NameToID("Char " + _drawingLayer);
        // One random normalized start time is shared by all parts, so the pieces of one dwarf
        // animate in step while separate dwarves stay out of phase.
        float randomAnimationTime = Random.Range(0.0f, 1.0f);
        
        foreach (Animator child in animatorParts)
        {
            
            // Every part is switched back on first, and the checks below then decide again which
            // parts end up disabled.
            child.enabled = true;
            SpriteRenderer childSpriteRenderer = child.GetComponent<SpriteRenderer>();
            childSpriteRenderer.enabled = true;
           // This is the default layer for each part; the heal and ultimate effects override it
           // just below to draw on the "Ultimate" layer.
           childSpriteRenderer.sortingLayerID = SortingLayer.NameToID("Char " + _drawingLayer);
            // special effects
            if (child.ToString().Contains("HitEffect"))
            {
                _hitAnimator = child;                               
            }

            if (child.ToString().Contains("AttackEffect"))
            {
                _attackAnimator = child;
            }

            if (child.ToString().Contains("HealEffect"))
            {
                _healEffectAnimator = child;
                childSpriteRenderer.sortingLayerID = SortingLayer.NameToID("Ultimate");
            }

            if (child.ToString().Contains("UltimateEffect"))
            {
                _ultimateAnimator = child;
                childSpriteRenderer.sortingLayerID = SortingLayer.NameToID("Ultimate");
            }

            if (child.ToString().Contains("BurnEffect"))
            {
                _burnAnimator = child;
                // The burn overlay is drawn at 70% alpha and starts with its animator off.
                Color color = childSpriteRenderer.color;
                color.a = 0.7f;
                childSpriteRenderer.color = color;
                child.enabled = false;
            }

            if (child.ToString().Contains("FreezeEffect"))
            {
                _freezeAnimator = child;
                // Freeze, shock and charge animators also start disabled, and their getters let
                // other code switch them on later.
                child.enabled = false;
            }

            if (child.ToString().Contains("ShockEffect"))
            {
                _shockAnimator = child;
                child.enabled = false;
            }

            if (child.ToString().Contains("ChargeEffect"))
            {
                _chargeAnimator = child;
                child.enabled = false;
            }

            if (child.ToString().Contains("dwarf_weapon_mainhand"))
            {
                _weaponAnimator = child;
            }

            if (child.ToString().Contains("dwarf_body"))
            {
                _bodyAnimator = child;
            }

            if (child.ToString().Contains("dwarf_face"))
            {
                _faceAnimator = child;
            }

            // Every child is passed through all of these checks, but each helper acts only when
            // the child's name contains its id string, so a given part is changed only by the
            // check or checks that match it.
            CheckAnimatorString(child, "dwarf_body", dwarfData.GetBodyName(), randomAnimationTime);
            CheckAnimatorString(child, "dwarf_face", dwarfData.GetFaceName(), randomAnimationTime);
            CheckAnimatorString(child, "dwarf_hand", dwarfData.GetMainhandName(), randomAnimationTime);
            CheckAnimatorString(child, "dwarf_offhand", dwarfData.GetOffhandName(), randomAnimationTime);

            // A null item in a slot disables that part's animator, and the sprite is then hidden
            // by the check at the end of the loop.
            CheckAnimatorItem(child, "dwarf_helmet", dwarfData.items["Helmet"], randomAnimationTime);
            CheckAnimatorItem(child, "dwarf_shoulder", dwarfData.items["Shoulders"], randomAnimationTime);
            CheckAnimatorItem(child, "dwarf_weapon_mainhand", dwarfData.items["WeaponMainhand"], randomAnimationTime);
            CheckAnimatorItem(child, "dwarf_weapon_offhand", dwarfData.items["WeaponOffhand"], randomAnimationTime);
            CheckAnimatorItem(child, "dwarf_shield", dwarfData.items["Shield"], randomAnimationTime);

            // Hides the sprite of every part whose animator ended up disabled, which covers the
            // dormant effects and any part with no model or item.
            if (child.enabled == false)
            {
                childSpriteRenderer.enabled = false;
            }
        }
    }

    public void SetDrawingLayer(int num)
    {
        _drawingLayer = num;
    }

    public int GetDrawingLayer()
    {
        return _drawingLayer;
    }


    public Animator GetHitAnimator()
    {
        return _hitAnimator;
    }

    public Animator GetHealEffectAnimator()
    {
        return _healEffectAnimator;
    }

    public Animator GetChargeAnimator()
    {
        return _chargeAnimator;
    }

    public Animator GetUltimateAnimator()
    {
        return _ultimateAnimator;
    }

    public Animator GetBurnAnimator()
    {
        return _burnAnimator;
    }

    public Animator GetFreezeAnimator()
    {
        return _freezeAnimator;
    }

    public Animator GetShockAnimator()
    {
        return _shockAnimator;
    }

    public Animator GetAttackAnimator()
    {
        return _attackAnimator;
    }

    public ParticleSystem GetPoisonEffectPS()
    {
        return poisonEffectPS;
    }

    void CheckAnimatorString(Animator anim, string id_string, string model_name, float random_frame)
    {
        // When a controller exists at Resources path "Animators/" plus model_name, it is swapped
        // in and its current layer-0 state restarts at random_frame. Without one, a face part
        // plays a state named model_name in its existing controller, and any other matching part
        // is disabled.
        if (anim.ToString().Contains(id_string))
            if (Resources.Load("Animators/" + model_name))
            {
                anim.runtimeAnimatorController = Resources.Load("Animators/" + model_name) as RuntimeAnimatorController;
                var clipInfo = anim.GetCurrentAnimatorStateInfo(0);
                anim.Play(clipInfo.fullPathHash, 0, random_frame);
            }
            else if (anim.ToString().Contains("dwarf_face") == true) {
                anim.Play(model_name, 0, random_frame);
            } else anim.enabled = false;
    }

    void CheckAnimatorItem(Animator anim, string id_string, Item item, float random_frame)
    {
        // The item's iconName is used directly as the layer-0 state name to play.
        if (anim.ToString().Contains(id_string))
            if (item != null)
                anim.Play(item.iconName, 0, random_frame);
            else anim.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void PlayWeaponAnimation(string animName)
    {
        PlayAnimation(_weaponAnimator, animName);
    }

    private void PlayAnimation(Animator anim, string clipName)
    {
        // Walks every clip in the controller and logs each name. Each clip whose name contains
        // clipName is played unless the current layer-0 state already has that name, so repeated
        // calls do not restart a running clip.
        var clips = anim.runtimeAnimatorController.animationClips;
        foreach (var clip in clips)
        {
            Debug.Log("animClip name: " + clip.name);
            if (clip.name.Contains(clipName))
            {
                if (!anim.GetCurrentAnimatorStateInfo(0).IsName(clip.name))
                {                    
                    anim.Play(clip.name, 0);
                }                
            }
        }
    }

    // things we do to disable a dwarf on death
    public void Death()
    {
        // Stops every animator, then hides all sprites except those whose name contains
        // "dwarf_helmet". Arrows and throwing axes flagged as stuck in the helmet are switched
        // back on, so they stay visible on the helmet.
        Animator[] animatorParts = GetComponentsInChildren<Animator>();
        foreach (Animator child in animatorParts)
        {
            child.enabled = false;
        }
        SpriteRenderer[] spriteRenderers = GetComponentsInChildren<SpriteRenderer>();
        foreach (SpriteRenderer child in spriteRenderers)
        {
            if (!child.ToString().Contains("dwarf_helmet"))
            {
                child.enabled = false;
            }
            if (child.ToString().Contains("Arrow") && child.GetComponent<ArrowBehaviour>().isStuckInHelmet)
            {
                child.enabled = true;
            }
            if (child.ToString().Contains("ThrowingAxe") && child.GetComponent<ThrowingAxeBehaviour>().isStuckInHelmet)
            {
                child.enabled = true;
            }
        }
    }

    private Coroutine flashRoutine;

    public void Flash (Color color)
    {
        // Stopping the previous routine stops its pending restore, so the new routine's restore is
        // the one that takes effect.
        if (flashRoutine != null) StopCoroutine(flashRoutine);

        flashRoutine = StartCoroutine(FlashRoutine(color));
    }

    private IEnumerator FlashRoutine(Color color)
    {
        // swap to the flashMaterial
        // (Note that this also means you can have several different version of this script with
        // different flash materials depending on the required flash)

        // Swap material and then swap it back to the original after a delay
        var renderers = GetComponentsInChildren<SpriteRenderer>();
        foreach (var r in renderers)
        {
            if (r.ToString().Contains("dwarf_")==true) r.material = flashMaterial;
        }
        // The color is set after the swap, but all the "dwarf_" renderers share this one copy, so
        // they all take the color.
        flashMaterial.color = color;

        yield return new WaitForSeconds(flashDuration);

        // swap back
        foreach (var r in renderers)
        {
            if (r.ToString().Contains("dwarf_") == true) r.material = originalMaterial;
        }

        // when done, nullify the reference
        flashRoutine = null;
    }

    public void SetRendererColor (Color color)
    {
        var renderers = GetComponentsInChildren<SpriteRenderer>();
        foreach (var r in renderers)
        {
            // Only the body, face, offhand and main-hand renderers are tinted, while equipment and
            // effect sprites keep their color.
            if (r.ToString().Contains("dwarf_body")
            || r.ToString().Contains("dwarf_face")
            || r.ToString().Contains("dwarf_offhand")
            || r.ToString().Contains("dwarf_hand_main"))
                r.color = color;
        }
    }

    /// <summary>
    /// Passing true stops only the body and face animators, which pauses them on their current
    /// frame, and passing false resumes them.
    /// </summary>
    public void Freeze(bool isFrozen)
    {
        _bodyAnimator.enabled = !isFrozen;
        _faceAnimator.enabled = !isFrozen;
    }
}
