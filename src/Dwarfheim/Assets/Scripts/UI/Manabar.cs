/*
 * Draws a mana bar the same way HealthBar does. Start takes the Bar child's starting y scale as
 * full and moves the object to world y -1. Update then scales the bar by the mana fraction every
 * frame, with no colour change.
 */
using UnityEngine;

public class ManaBar : MonoBehaviour
{
    private Vector3 _barScale;
    private Transform _bar;
    private float _maxValue;
    private SpriteRenderer _renderer;

    public DwarfStats characterStats;

    // Start is called before the first frame update
    void Start()
    {
        _bar = transform.Find("Bar");
        _barScale = _bar.localScale;
        _maxValue = _barScale.y;
        _renderer = transform.Find("Bar/BarSprite").GetComponent<SpriteRenderer>();
        Vector2 currentPosition = transform.position;
        currentPosition.y = -1f;
        transform.position = currentPosition;
    }

    // Update is called once per frame
    void Update()
    {
        float perc = characterStats.getManaPerc();
        // Full mana keeps the starting height, and empty mana shrinks the bar to zero height.
        _barScale.y = _maxValue * perc;
        _bar.localScale = _barScale;
    }
}
