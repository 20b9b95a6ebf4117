using UnityEngine;

// The character panel: a slot for each battle position of the clan.
public class UIInventoryDwarf : MonoBehaviour
{
    private UIDwarf[] slots;

    // On first startup.
    void Awake()
    {
        slots = GetComponentsInChildren<UIDwarf>();
        for (int i = 0; i < slots.Length; i++)
        {
            slots[i].position = i;
        }
    }

    // On first startup after Awake().
    void Start()
    {
        UpdateAll();
    }

    // Shows each dwarf on its position; a dwarf without one takes the first free slot.
    public void UpdateAll()
    {
        foreach (Dwarf dwarf in MainManager.Instance.playerDwarfs)
        {
            if (dwarf.position < 0)
            {
                dwarf.position = System.Array.FindIndex(slots, slot => !MainManager.Instance.playerDwarfs.Exists(other => other.position == slot.position));
            }
        }
        foreach (UIDwarf slot in slots)
        {
            slot.UpdateDwarf(MainManager.Instance.playerDwarfs.Find(dwarf => dwarf.position == slot.position));
        }
    }
}
