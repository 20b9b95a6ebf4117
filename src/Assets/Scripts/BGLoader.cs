using UnityEngine;

public class BGLoader : MonoBehaviour
{
    public ParticleSystem leafParticleSystem;
    public string bgName;

    // Start is called before the first frame update
    private void Start()
    {
        // for every 20 level a mountain pass will be loaded in a "valley"-stage (just bg change, enemies stay the same)
        if (Mathf.FloorToInt(MainManager.Instance.level / 20f) % 2 == 1) bgName += "_mountain_pass";
        // Levels 20–39, 60–79 and so on get the pass variant; level 45 gives 45/20 = 2, so no
        // suffix.
        GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/" + bgName);
        foreach (var sRend in GetComponentsInChildren<SpriteRenderer>())
            sRend.sprite = Resources.Load<Sprite>("Sprites/" + bgName);
        // Leaves stop on any mountain background, including the pass variant added above.
        if (leafParticleSystem != null && bgName.Contains("mountain")) leafParticleSystem.Stop();
    }
    
    // Update is called once per frame
    void Update()
    {
        
    }
}
