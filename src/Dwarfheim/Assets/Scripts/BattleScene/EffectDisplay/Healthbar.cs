/*
 * Draws a health bar for one DwarfStats. Start takes the Bar child's starting y scale as the full
 * length, finds its sprite renderer and moves the object to world y -1. Update then scales the bar
 * by the health fraction every frame and recolours it.
 */
using UnityEngine;

public class HealthBar : MonoBehaviour
{
    private Vector3 _barScale;
    private Transform _bar;
    private float _maxValue;
    private SpriteRenderer _renderer;

    public DwarfStats characterStats;
    private void Start() 
    {
        _bar = transform.Find("Bar");
        _barScale = _bar.localScale;
        _maxValue = _barScale.y;
        _renderer = transform.Find("Bar/BarSprite").GetComponent<SpriteRenderer>();
        Vector2 currentPosition = transform.position;
        currentPosition.y = -1f;
        transform.position = currentPosition;
    }
    private void Update() 
    {
        float perc = characterStats.getHealthPerc();
        _barScale.y = _maxValue * perc;
        _bar.localScale = _barScale;
        // The thresholds are strict, so exactly 0.5 shows yellow and exactly 0.2 shows red.
        if(perc > 0.5f)
        {
            _renderer.color = Color.green;
        }
        else if(perc > 0.2f)
        {
            _renderer.color = Color.yellow;
        }
        else
        {
            _renderer.color = Color.red;
        }
    }
}
