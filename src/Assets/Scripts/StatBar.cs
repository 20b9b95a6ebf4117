/*
 * Scales a bar's width to one dwarf's share of a battle total, treating the bar's starting x scale
 * as full width.
 */
using UnityEngine;


public class StatBar : MonoBehaviour
{
    public DwarfItem dwarfItem;
    public string statToDisplay = "damageDealt";

    private Vector3 _barScale;
    private float _maxValue;

    private SpriteRenderer _renderer;

    // Start is called before the first frame update
    void Start()
    {
        _barScale = transform.Find("Bar").localScale;
        _maxValue = _barScale.x;

        _renderer = transform.Find("Bar/BarSprite").GetComponent<SpriteRenderer>();

        int statTotal = MainManager.Instance.totalBattleStats[statToDisplay];

        // A zero total would divide by zero; with 1 instead, a zero stat gives an empty bar. For
        // example, 30 out of 120 gives a quarter of full width.
        if (statTotal == 0) { statTotal = 1; }

        float scalepart = (1.0f * dwarfItem.battleStats[statToDisplay]) / statTotal;

        _barScale.x = _maxValue * scalepart;

        transform.Find("Bar").localScale = _barScale;
    }
}
