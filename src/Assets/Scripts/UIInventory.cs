using System;
using UnityEngine;

// The inventory panel: shows the items of the clan in its slots.
public class UIInventory : MonoBehaviour
{
    private UIItem[] slots;

    // On first startup.
    void Awake()
    {
        slots = GetComponentsInChildren<UIItem>();
    }

    // On first startup after Awake().
    void Start()
    {
        foreach (Item item in MainManager.Instance.playerItems)
        {
            AddNewItem(item);
        }
    }

    // Shows the item in the first empty slot.
    public void AddNewItem(Item item)
    {
        Array.Find(slots, slot => slot.item == null).UpdateItem(item);
    }
}
