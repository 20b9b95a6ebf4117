/*
 * On each frame, shows this object's sprite only when the linked character's mana fraction exceeds
 * three quarters and it has an ultimate set.
 */
using UnityEngine;

public class IndicatorMana : MonoBehaviour
{
    public DwarfStats characterStats;
    private SpriteRenderer _renderer;
    private Animator _animator;
    
    private void Awake() 
    {
        _renderer = gameObject.GetComponent<SpriteRenderer>();
        _animator = gameObject.GetComponent<Animator>();
        _renderer.color = Color.clear;    
    }
    private void Update() 
    {
        // Both conditions must hold, so a character whose ultimate is the string "None" never
        // shows the indicator, whatever its mana.
        if(characterStats.getManaPerc() > 0.75f && characterStats.ultimate != "None")
        {
            _renderer.color = Color.white;
        }
        else
        {
            _renderer.color = Color.clear;
        }
    }
}
