/*
 * Spawns floating number or text popups from one prefab loaded from Resources. Each popup is
 * shifted sideways by a direction factor. Init must run before any Display call, because it loads
 * the prefab and sets that direction.
 */
using UnityEngine;

public class PopupHandler : ScriptableObject
{
    private GameObject _popupObject;

    private int _direction;
    public void Init(int direction)
    {
        _popupObject = Resources.Load("Prefabs/NumberPopupLeft") as GameObject;
        _direction = direction;
    }
    public void DisplayDamage(Vector2 pos, float dmg, bool isCrit, bool isPlayer)
    {
        // The cast truncates fractions, so 12.9 damage shows as 12.
        int dmgInt = (int) dmg;
        // pos is a struct copy, so this shift only moves this popup. With direction 1, x moves
        // left by 0.15.
        pos.x -= 0.15f * _direction;
        var damagePopupTransform = Instantiate(_popupObject, pos, Quaternion.identity);
        NumberPopup damagePopup = damagePopupTransform.GetComponent<NumberPopup>();
        damagePopup.SetupDamage(dmgInt, isCrit, isPlayer);        
    }
    public void DisplayHealing(Vector2 pos, float amount, bool isCrit)
    {
        int healInt = (int) amount;
        // Heal and text popups shift by 0.05, less than damage popups.
        pos.x -= 0.05f * _direction;
        var damagePopupTransform = Instantiate(_popupObject, pos, Quaternion.identity);
        NumberPopup healPopup = damagePopupTransform.GetComponent<NumberPopup>();
        healPopup.SetupHeal(healInt, isCrit);
    }
    public void DisplayText(Vector2 pos, string displayText, Color textColor)
    {
        pos.x -= 0.05f * _direction;
        var damagePopupTransform = Instantiate(_popupObject, pos, Quaternion.identity);
        NumberPopup healPopup = damagePopupTransform.GetComponent<NumberPopup>();
        healPopup.SetupText(displayText, textColor);
    }

}
