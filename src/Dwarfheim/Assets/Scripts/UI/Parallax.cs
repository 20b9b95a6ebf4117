/*
 * Moves a background sprite sideways by a fraction of the camera's x position and shifts its
 * anchor by one sprite width whenever the camera gets a full width away.
 */
using UnityEngine;

public class Parallax : MonoBehaviour
{
    private float length, startpos;
    public GameObject cam;
    public float parallaxEffect;
    void Start()
    {
        startpos = transform.position.x;
        length = GetComponent<SpriteRenderer>().bounds.size.x;
    }
    void Update()
    {
        // With parallaxEffect 1 the layer moves with the camera. With 0 it stays fixed.
        float dist = (cam.transform.position.x * (1 - parallaxEffect));
        float shift = cam.transform.position.x * parallaxEffect;
        transform.position = new Vector3(startpos + shift, transform.position.y, transform.position.z);

        // For example, with a width of 10 and startpos 0, the anchor moves to 10 once dist passes
        // 10.
        if (dist > startpos + length)
        {
            startpos += length;
        }
        else if(dist < startpos - length)
        {
            startpos -= length;
        }
    }
}
