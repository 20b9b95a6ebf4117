/*
 * Animates a floating number or label. A Setup method fills the TextMeshPro text, colour and size,
 * picks a random rise speed and restarts a one-second timer. Update then lifts, grows, shrinks and
 * fades the object until it destroys itself. Awake must run before any Setup call, since the Setup
 * methods use textMesh.
 */
using UnityEngine;
using TMPro;

public class NumberPopup : MonoBehaviour
{
    private TextMeshPro textMesh;
    private float moveYSpeed = 0.5f;
    private float disappearTimer;
    private Color textColor;
    private const float DISAPPEAR_TIMER_MAX = 1f;
    /// <summary>
    /// Shared by every popup. Each Setup call increments it, so the newest popup draws above older
    /// ones.
    /// </summary>
    private static int sortingOrder;
    private void Awake() 
    {
        textMesh = transform.GetComponent<TextMeshPro>();    
    }
    public void SetupDamage(int damageAmount, bool isCrit, bool isPlayer)
    {
        textMesh.SetText("<cspace=-0.1em>" + damageAmount.ToString());
        moveYSpeed = Random.Range(0.4f, 0.8f);
        disappearTimer = DISAPPEAR_TIMER_MAX;
        // Yellow by default and red when isPlayer is set. Crits use font size 2 instead of 1.
        textColor = Color.yellow;
        if(isPlayer)
        {
            textColor = Color.red;
        }
        if(isCrit)
        {
            textMesh.fontSize = 2f;
        }
        else
        {
            textMesh.fontSize = 1f;
        }
        textMesh.color = textColor;
        sortingOrder++;
        textMesh.sortingOrder = sortingOrder;
    }
    public void SetupHeal(int healAmount, bool isCrit)
    {
        textMesh.SetText("<cspace=-0.1em>" + healAmount.ToString());
        moveYSpeed = Random.Range(0.4f, 0.8f);
        disappearTimer = DISAPPEAR_TIMER_MAX;
        if(isCrit)
        {
            textMesh.fontSize = 2f;
        }
        else
        {
            textMesh.fontSize = 1f;
        }
        textColor = Color.green;
        textMesh.color = textColor;
        sortingOrder++;
        textMesh.sortingOrder = sortingOrder;
    }

    public void SetupText(string displayText, Color textColor)
    {
        textMesh.SetText("<cspace=-0.1em>" + displayText);
        moveYSpeed = Random.Range(0.4f, 0.8f);
        disappearTimer = DISAPPEAR_TIMER_MAX;
        textMesh.fontSize = 1f;
        // The parameter hides the field, so this.textColor is assigned explicitly for Update's
        // fade to start from.
        this.textColor = textColor;
        textMesh.color = textColor;
        sortingOrder++;
        textMesh.sortingOrder = sortingOrder;
    }

    private void Update() 
    {
        transform.position += new Vector3(0, moveYSpeed * Time.deltaTime);
        // With a one-second timer, the first 0.25 s grow the scale by 2 per second and the next
        // 0.75 s shrink it by 1 per second. That is a net change of about -0.25 on each axis.
        if(disappearTimer > DISAPPEAR_TIMER_MAX * 0.75f)
        {
            float incScaleAmount = 2f;
            transform.localScale += Vector3.one * incScaleAmount * Time.deltaTime;
        }
        else if (disappearTimer > 0f)
        {
            // decrease scale
            float decScaleAmount = 1f;
            transform.localScale -= Vector3.one * decScaleAmount * Time.deltaTime;
        }
        disappearTimer -= Time.deltaTime;

        // Once the timer runs out, alpha falls by 3 per second. A fully opaque popup is therefore
        // destroyed about a third of a second later, when alpha drops below zero.
        if(disappearTimer < 0)
        {
            // start to disappear
            float disappearSpeed = 3f;
            textColor.a -= disappearSpeed * Time.deltaTime;
            textMesh.color = textColor;
            if(textColor.a < 0)
            {
                Destroy(gameObject);
            }
        }
    }
}
