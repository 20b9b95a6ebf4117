/*
 * Plays a one-shot visual effect named by specialEffectName and can fade it out, or in from a
 * tint, through FadingScript. It destroys the object when its lifetime ends.
 */
using UnityEngine;

public class SpecialEffectBehavior : MonoBehaviour
{
    public string specialEffectName;

    public float fadeTime;
    public float fadeFromColorTime;
    public float aliveTime;
    public Color fadeFromColor = Color.white;

    private Animator _animator;
    

    void Awake()
    {
        _animator = GetComponent<Animator>();
    }

    void Start()
    {
        _animator.Play(specialEffectName, 0);
        if (fadeTime > 0) {
            GetComponent<FadingScript>().StartFading(fadeTime);
        }
        if (fadeFromColor != Color.white) {
            // A tint other than white turns on the fade from that color, using 0.5 s when no time
            // is set.
            if (fadeFromColorTime == 0) {
                fadeFromColorTime = 0.5f;
            }
            GetComponent<FadingScript>().StartFadeFromColor(fadeFromColorTime, fadeFromColor);
        }
        // With aliveTime at 0, the lifetime becomes the length of the clip named like the effect;
        // if no clip matches, it stays 0 and the object is removed at once.
        if (aliveTime == 0.0f) {
            foreach(AnimationClip clip in _animator.runtimeAnimatorController.animationClips) {
                if (clip.name == specialEffectName) {
                    aliveTime = clip.length;
                    break;
                }
            }
        }
        Destroy(gameObject, aliveTime);
    }

    /// <summary>
    /// Changes only the sprite's alpha and keeps its color.
    /// </summary>
    public void SetAlpha(float value)
    {
        var tempColor = GetComponent<SpriteRenderer>().color;
        tempColor.a = value;
        GetComponent<SpriteRenderer>().color = tempColor;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
