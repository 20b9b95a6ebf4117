using UnityEngine;

public class LayoutCreator : MonoBehaviour
{
    public GameObject dwarfPanelPrefab;

    private void Awake()
    {
        foreach (Dwarf dwarf in MainManager.Instance.playerDwarfs)
        {
            GameObject dwarfPanelObject = Instantiate(dwarfPanelPrefab);

            dwarfPanelObject.transform.SetParent(this.transform);
            dwarfPanelObject.transform.localScale = new Vector3(1, 1, 1);
            
            DwarfItem dwarfItem = dwarfPanelObject.GetComponentInChildren<DwarfItem>();

            dwarfItem.battleStats = MainManager.Instance.battleStats[dwarf.id];

            // Gaining exp after battle

            int levelUps = dwarf.GainExpBattle(MainManager.Instance.totalBattleStats["exp"]);

            dwarfItem.battleStats.Add("levelUps", levelUps);

            if (dwarf.Revive())
            {
                // Add phoenix to battle stats
                // will be shown if dwarf was revived in results screen
                dwarfItem.battleStats.Add("phoenixFeatherUsed", 1);
            }

            dwarf.UpdateBattleStats(dwarfItem.battleStats);

            dwarfItem.UpdateDwarf(dwarf);
        }
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
