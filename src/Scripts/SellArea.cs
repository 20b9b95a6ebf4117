using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

// This script can be used to sell items, so it's in its own area.
public class SellArea : MonoBehaviour, IPointerClickHandler
{
    private UIItem selectedItem;
    private UIDwarf selectedDwarf;
    private UIInventory uIInventory;
    private UIInventoryDwarf uIInventoryDwarf;

    // On first startup.
    void Awake()
    {
        selectedItem = GameObject.Find("SelectedItem").GetComponent<UIItem>();
        selectedDwarf = GameObject.Find("SelectedDwarf").GetComponentInChildren<UIDwarf>();
        uIInventory = GameObject.Find("InventoryPanel").GetComponent<UIInventory>();
        uIInventoryDwarf = GameObject.Find("CharacterPanel").GetComponent<UIInventoryDwarf>();
    }

    // Handles clicks on the selling area. Can sell dwarfs to move their items
    // back into the inventory, or to sell items for a probably small amount of gold.
    // Items can also be dropped here to delete them.
    public void OnPointerClick(PointerEventData eventData)
    {
        if(selectedDwarf.dwarf != null)
        {
            if(MainManager.Instance.playerDwarfs.Count == 1)
            {
                Debug.Log("Cannot retire last dwarf!");
                return;
            }
            // Check if there is enough space in the inventory
            Dwarf dwarf = selectedDwarf.dwarf;
            int itemsNumber = DwarfHelpers.Instance.GetNumItemsEquipped(dwarf);
            if(MainManager.Instance.playerItems.Count + itemsNumber > 20)
            {
                Debug.Log("Not enough inventory space!");
                return;
            }
            // Sell the dwarf and place the items back into the inventory.

            // Calculate minimum exp needed for this dwarf at its level.
            int level = dwarf.level - 1;
            int exp = dwarf.exp;
		    while(level > 0)
		    {
			    exp += Mathf.FloorToInt(Mathf.Pow(level, 1.5f)) + 4;
			    level -= 1;
		    }

            SoundManager.Instance.PlaySound("sell", false);
            AddItemToInventory(dwarf.items["WeaponMainhand"]);
            AddItemToInventory(dwarf.items["WeaponOffhand"]);
            AddItemToInventory(dwarf.items["Helmet"]);
            AddItemToInventory(dwarf.items["Shoulders"]);
            AddItemToInventory(dwarf.items["Shield"]);
            AddItemToInventory(dwarf.items["Artifact1"]);
            AddItemToInventory(dwarf.items["Artifact2"]);
            // Actually sell the dwarf.
            MainManager.Instance.playerDwarfs.Remove(selectedDwarf.dwarf);
            selectedDwarf.UpdateDwarf(null);

            // Distribute exp of removed dwarf to other party members.
            int expToDistribute = exp / MainManager.Instance.playerDwarfs.Count;
            foreach(Dwarf d in MainManager.Instance.playerDwarfs)
            {
                d.GainExp(expToDistribute);
            }

            // Update the UI.
            uIInventoryDwarf.UpdateAll();
        }
        else
        {
            if(selectedItem.item != null)
            {
                SoundManager.Instance.PlaySound("sell", false);
                MainManager.Instance.gold += ItemDatabase.Instance.GetItemTotalCost(selectedItem.item) / 3;
                MainManager.Instance.playerItems.Remove(selectedItem.item);
                selectedItem.UpdateItem(null);
            }
        }
    }

    // Helper method to check for an item and then add it to MainManager as well as the inventory panel.
    private void AddItemToInventory(Item item)
    {
        if(item != null)
        {
            MainManager.Instance.playerItems.Add(item);
            uIInventory.AddNewItem(item);
        }
    }
}
