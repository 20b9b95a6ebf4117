/*
 * Spawns one dwarf object per entry in MainManager.Instance.playerDwarfs when the scene starts.
 * Each dwarf is parented under the scene object named "Dwarfs" and gets its stats and outfit from
 * its data entry.
 */
using UnityEngine;
using FullSerializer;

public class DeployDwarfs : MonoBehaviour
{

    private int _dwarfAmount;

    public GameObject DwarfPrefab;

    void Start()
    {
        if (MainManager.Instance != null)
        {
            int counter = 0;
            // Stored before spawning because SpawnDwarf divides by it to spread the dwarfs' ground
            // heights.
            _dwarfAmount = MainManager.Instance.playerDwarfs.Count;
            foreach (Dwarf jsonDwarf in MainManager.Instance.playerDwarfs)
            {
                SpawnDwarf(jsonDwarf, counter);
                counter += 1;
            }
            return;
        }
    }

    void SpawnDwarf(Dwarf dwarfData, int counter)
    {
        GameObject dwarf = Instantiate(DwarfPrefab);
        GameObject dwarfsParent = GameObject.Find("Dwarfs");
        dwarf.transform.parent = dwarfsParent.transform;
        // Later dwarfs stand slightly lower: with 4 dwarfs, counter 2 gives -0.38 - 0.1 * 2 / 4 =
        // -0.43.
        float yPos = -0.38f - 0.1f * counter / _dwarfAmount;

        int xPosition = dwarfData.position;
        if (xPosition < 0)
        {
            Debug.Log("position was not set for dwarf: " + dwarfData.name);
            // A negative position falls back to slot 11, which places the dwarf at x = -6.
            xPosition = 11;
        }

        // Slots run leftward: slot 0 lands at x = -0.5 and slot 3 at x = -2.
        dwarf.transform.position = new Vector2(-0.5f * (xPosition + 1), yPos);
        DwarfStats stats = dwarf.GetComponent<DwarfStats>();
        stats.SetFromData(dwarfData);
        stats.setGround(yPos);
        DwarfOutfitter outfitter = dwarf.GetComponent<DwarfOutfitter>();
        outfitter.SetDrawingLayer(counter + 1);
        outfitter.CreateDwarfFromData(dwarfData);
    }


    // Update is called once per frame
    void Update()
    {

    }


}
