using UnityEngine;

// Utility script to move a tooltip with the mouse. A border forces the
// tooltip to not be shown outside of the screen area.
public class TooltipFollowMouse : MonoBehaviour
{
    private Canvas _canvas;

    // On first startup.
    void Awake()
    {
        _canvas = GetComponentInParent<Canvas>();
    }

    void Start()
    {
    }

    void LateUpdate()
    {
        float pivotX = GetComponent<RectTransform>().rect.width;
        float pivotY = GetComponent<RectTransform>().rect.height;
        float ratio = _canvas.scaleFactor;
        pivotX *= ratio;
        pivotY *= ratio;
        
        Vector2 pos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        pos.x = Mathf.Clamp(pos.x, 0, Screen.width - pivotX);
        pos.y = Mathf.Clamp(pos.y, 0 + pivotY, Screen.height);
        transform.position = pos;
    }
}
