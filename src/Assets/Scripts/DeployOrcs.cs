/*
 * Spawns the enemy orcs at scene start under the scene object named "Orcs". When a MainManager
 * exists the orcs come from MainManager.Instance.enemyOrcs; otherwise three orcs are generated
 * locally. Both paths set _orcAmount before spawning because SpawnOrc divides by it. Each orc's
 * position field drives its x, its ground height and its drawing layer.
 */
using System.Collections.Generic;
using UnityEngine;

public class DeployOrcs : MonoBehaviour
{
    /// <summary>
    /// Divisor for the height spread in SpawnOrc; Start overwrites it with the real count before
    /// any orc is spawned.
    /// </summary>
    private int _orcAmount = 1;

    private List<Dwarf> _orcsData = new List<Dwarf>();

    public GameObject OrcPrefab;

    void Start()
    {
        if (MainManager.Instance != null)
        {
            _orcAmount = MainManager.Instance.enemyOrcs.Count;
            foreach (Dwarf jsonOrc in MainManager.Instance.enemyOrcs)
            {
                SpawnOrc(jsonOrc);
            }
        }
        else
        {
            GenerateOrcs();
            _orcAmount = _orcsData.Count;
            foreach (Dwarf orcData in _orcsData)
            {
                SpawnOrc(orcData);
            }
        }
    }

    private void GenerateOrcs()
    {
        // One dictionary holds the base stats for all three orcs; only Speed and Weight are
        // rerolled between them.
        Dictionary<string, int> stats = new Dictionary<string, int>
                {
                    {"Stamina", 20},
                    {"Wisdom",  0},
                    {"Intelligence",  0},
                    {"Strength",  5},
                    {"Dexterity", 5},
                    {"Speed", 10},
                    {"Weight", 150}
                };

        // first orc
        stats["Speed"] = UnityEngine.Random.Range(5, 15); // more randomness
        // Integer Random.Range excludes its maximum, so Weight rolls 100 to 249 and Speed 5 to 14.
        stats["Weight"] = UnityEngine.Random.Range(100, 250);

        _orcsData.Add(new Dwarf(0, 1, "Orc", stats));
        // Each GiveItem call targets the last entry of _orcsData, which is the orc just added.
        _orcsData[_orcsData.Count - 1].GiveItem(ItemDatabase.Instance.GetItem("Wooden Bow"));
        _orcsData[_orcsData.Count - 1].GiveItem(ItemDatabase.Instance.GetItem("Leather Helmet"));

        // second orc
        stats["Speed"] = UnityEngine.Random.Range(5, 15);
        stats["Weight"] = UnityEngine.Random.Range(100, 250);
        _orcsData.Add(new Dwarf(1, 1, "Orc", stats));
        _orcsData[_orcsData.Count - 1].GiveItem(ItemDatabase.Instance.GetItem("Wooden Spear"));
        _orcsData[_orcsData.Count - 1].GiveItem(ItemDatabase.Instance.GetItem("Wooden Shield"));
        _orcsData[_orcsData.Count - 1].GiveItem(ItemDatabase.Instance.GetItem("Leather Helmet"));

        // third orc
        stats["Speed"] = UnityEngine.Random.Range(5, 15);
        stats["Weight"] = UnityEngine.Random.Range(100, 250);
        _orcsData.Add(new Dwarf(2, 1, "Orc", stats));
        _orcsData[_orcsData.Count - 1].GiveItem(ItemDatabase.Instance.GetItem("Cleaver"));
        _orcsData[_orcsData.Count - 1].GiveItem(ItemDatabase.Instance.GetItem("Leather Helmet"));
        _orcsData[_orcsData.Count - 1].GiveItem(ItemDatabase.Instance.GetItem("Leather Shoulders"));
    }

    void SpawnOrc(Dwarf orcData)
    {
        GameObject orc = Instantiate(OrcPrefab);
        GameObject orcsParent = GameObject.Find("Orcs");
        orc.transform.parent = orcsParent.transform;
        // Higher positions stand lower: with 3 orcs, position 2 gives -0.38 - 0.1 * 2 / 3 ≈
        // -0.447.
        float yPosition = -0.38f - 0.1f * orcData.position / _orcAmount;

        // Orcs line up to the right: positions 0, 1 and 2 land at x = 3.5, 4.3 and 5.1.
        orc.transform.position = new Vector2(3.5f + 0.8f * orcData.position, yPosition);
        DwarfStats stats = orc.GetComponent<DwarfStats>();
        stats.SetFromData(orcData);
        stats.setGround(yPosition);
        DwarfOutfitter outfitter = orc.GetComponent<DwarfOutfitter>();
        // The drawing layer follows position + 1 rather than the order in which orcs are spawned.
        outfitter.SetDrawingLayer(orcData.position + 1);
        outfitter.CreateDwarfFromData(orcData);
    }
}
