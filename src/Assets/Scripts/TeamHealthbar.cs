/*
 * Shrinks the Bar child's x scale to the team's share of remaining health once every team member
 * is ready.
 */
using UnityEngine;

public class TeamHealthbar : MonoBehaviour
{
    private Vector3 _barScale;
    private Transform _bar;
    private float _maxValue;
    public TeamManager teamManager;
    private float _totalHP;

    void Start()
    {
        _bar = transform.Find("Bar");
        _barScale = _bar.localScale;
        _maxValue = _barScale.x;
        _totalHP = 0;
    }

    void Update()
    {
        if (teamManager.allMembersReady) {
            // The total is computed once, when the team is ready, and zero marks it as not yet
            // computed.
            if (_totalHP == 0) {
                _totalHP = GetTotalHP();
            }
            // The ratio scales the starting width: with a width of 2, a total of 300 and 150 left,
            // the ratio is 0.5 and the width becomes 1.
            float value = GetCurrentHP() / _totalHP;
            _barScale.x = _maxValue * value;
            _bar.localScale = _barScale;
        }
    }

    private float GetTotalHP()
    {
        float totalHP = 0.0f;

        foreach (DwarfCombat teamMember in teamManager.teamMembersCombat) {
            totalHP += teamMember.dwarfStats.getMaxHealth();
        }
        
        return totalHP;
    }

    private float GetCurrentHP()
    {
        float currentHP = 0.0f;

        foreach (DwarfCombat teamMember in teamManager.teamMembersCombat) {
            currentHP += teamMember.dwarfStats.getCurrentHealth();
        }
        
        return currentHP;
    }
}
