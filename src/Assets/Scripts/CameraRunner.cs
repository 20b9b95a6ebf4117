/*
 * Makes the camera follow the foremost living player dwarf along x. UpdateObjectsOfInterest fills
 * the dwarf list, and until it runs Update does nothing. Each frame the camera closes 1/25 of the
 * remaining gap and snaps once it is within 0.01.
 */
using UnityEngine;

public class CameraRunner : MonoBehaviour
{
    
    private DwarfCombat[] dwarfs;

    private float frontline_pos_last;
    
    // Start is called before the first frame update
    void Start()
    {
        frontline_pos_last = 0;
    }

    public void UpdateObjectsOfInterest()
    {
        dwarfs = FindObjectsOfType<DwarfCombat>();
    }

    // Update is called once per frame
    void Update()
    {
        if (dwarfs == null) return;

        float pos = -10000;
        foreach (DwarfCombat dwarf in dwarfs)
        {
            // Null entries are skipped, because dwarfs destroyed after the last refresh stay in
            // the array.
            if (dwarf != null && dwarf.isPlayer && dwarf.dwarfStats.isDead == false
                && dwarf.transform.position.x > pos)
                pos = dwarf.transform.position.x;
        }
        if (pos < -9999) pos = frontline_pos_last; // nobody alive: no movement
        float dist = Mathf.Abs(frontline_pos_last - pos);
        if (dist > 0.01f)
        {
            // Example: last position 0 and target 5 give a sign of -1 and a new position of 0 +
            // 5/25 = 0.2.
            float sign = Mathf.Sign(frontline_pos_last - pos);
            transform.position = new Vector3(frontline_pos_last 
                - sign*(dist/25), transform.position.y, transform.position.z);
        }
        else
            transform.position = new Vector3(pos, transform.position.y, transform.position.z);
        
        
        frontline_pos_last = transform.position.x;
    }
}
