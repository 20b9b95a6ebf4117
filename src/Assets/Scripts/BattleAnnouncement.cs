/*
 * Shows a floating announcement text tied to the camera. Awake places it just above the camera and
 * parents it there. SetupAnnouncement sets the text, colour and a fresh timer. Update then runs a
 * 2.5-second life: the text grows, then shrinks while rising, then keeps rising while it fades out
 * and destroys itself.
 */
using TMPro;
using UnityEngine;

public class BattleAnnouncement : MonoBehaviour
{
    private float moveYSpeed = 0.5f;
    private const float DISAPPEAR_TIMER_MAX = 2.5f;
    /// <summary>
    /// Shared by every announcement and raised on each setup, so a later announcement draws above
    /// earlier ones.
    /// </summary>
    private static int sortingOrder;
    public int priority;

    private TextMeshPro textMesh;
    private float disappearTimer;
    private Color _textColor;

    private void Awake()
    {
        textMesh = transform.GetComponent<TextMeshPro>();
        _textColor = Color.white;

        // set start position
        var pos = GameObject.Find("Main Camera").transform.position;
        pos.y += 0.5f;
        pos.z = 1f;
        transform.position = pos;
        
        transform.SetParent(Camera.main.transform);
    }

    public void SetupAnnouncement(string displayText, Color textColorNew, string formatString = "")
    {
        textMesh.SetText(formatString + displayText);
        moveYSpeed = 0.3f;
        disappearTimer = DISAPPEAR_TIMER_MAX;
        textMesh.fontSize = 1f;
        textMesh.color = textColorNew;
        _textColor = textColorNew;
        sortingOrder++;
        textMesh.sortingOrder = sortingOrder;
    }

    private void Update()
    {
        // With the 2.5 s timer, this branch covers the first 0.5 s and grows the scale by 2 per
        // second, about +1.0 in total.
        if (disappearTimer > DISAPPEAR_TIMER_MAX - 0.5f)
        {
            var increaseScaleAmount = 2f;
            transform.localScale += Vector3.one * increaseScaleAmount * Time.deltaTime;
        }
        else if (disappearTimer > 0)
        {
            var decreaseScaleAmount = 0.3f;
            transform.localScale -= Vector3.one * decreaseScaleAmount * Time.deltaTime;
            transform.position += new Vector3(0, moveYSpeed * Time.deltaTime);
        }
        else
        {
            transform.position += new Vector3(0, moveYSpeed * Time.deltaTime);
        }

        disappearTimer -= Time.deltaTime;
        // Once the timer is past zero, alpha drops by 0.5 per second, so a fully opaque text lasts
        // about 2 s more before it is destroyed.
        if (disappearTimer < 0)
        {
            var disappearSpeed = 0.5f;
            _textColor.a -= disappearSpeed * Time.deltaTime;

            textMesh.color = _textColor;
            if (_textColor.a < 0) Destroy(gameObject);
        }
    }
}
