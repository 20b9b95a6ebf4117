using UnityEngine;

// Utility script that shows an item icon below the mouse pointer.
public class ItemFollowMouse : MonoBehaviour
{
    void Start()
    {
        
    }

    void LateUpdate()
    {
        transform.position = Input.mousePosition;
    }
}
