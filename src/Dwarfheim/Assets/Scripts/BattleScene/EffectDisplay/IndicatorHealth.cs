/*
 * Makes this object's sprite visible on any frame where the linked character's health fraction is
 * below a quarter, and fully transparent otherwise.
 */
using UnityEngine;

public class IndicatorHealth : MonoBehaviour
{
    public DwarfStats characterStats;
    private SpriteRenderer _renderer;
    private Animator _animator;

    private void Awake() 
    {
        _renderer = gameObject.GetComponent<SpriteRenderer>();
        _animator = gameObject.GetComponent<Animator>();
        // It starts invisible, so nothing shows before the first Update check.
        _renderer.color = Color.clear;
    }
    private void Update() 
    {
        if(characterStats.getHealthPerc() < 0.25f)
        {
            _renderer.color = Color.white;
        }
        else
        {
            _renderer.color = Color.clear;
        }
    }
}
