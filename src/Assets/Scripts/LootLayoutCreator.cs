/*
 * Fills the loot screen with one slot per item in MainManager's loot list and shows the total
 * value, then lets the player sell everything at once. The created slots are kept in lootSlots so
 * that selling can blank them later.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class LootLayoutCreator : MonoBehaviour
{
    public TMP_Text lootValueText;
    public GameObject LootItemPrefab;
    private List<UILootItem> lootSlots = new List<UILootItem>();

    private void Awake()
    {
        foreach (Item eachItem in MainManager.Instance.loot)
        {
            GameObject lootObject = Instantiate(LootItemPrefab);

            lootObject.transform.SetParent(this.transform);
            lootObject.transform.localScale = new Vector3(1, 1, 1);

            UILootItem uILootItem = lootObject.GetComponentInChildren<UILootItem>();

            uILootItem.UpdateItem(eachItem);

            lootSlots.Add(uILootItem);
        }

        int lootValue = MainManager.Instance.GetLootValue();

        lootValueText.text = $"VALUE: {lootValue}";

    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SellButton()
    {
        // Gold is credited before the loot list is cleared. The slots stay in the layout but are
        // emptied through UpdateItem(null), and the label is set to 0 directly instead of being
        // computed again.
        MainManager.Instance.gold += MainManager.Instance.GetLootValue();
        MainManager.Instance.loot.Clear();

        foreach (UILootItem lootSlot in lootSlots)
        {
            lootSlot.UpdateItem(null);
        }

        lootValueText.text = "VALUE: 0";
    }
}
