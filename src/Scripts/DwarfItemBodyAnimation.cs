using System;
using UnityEngine;

// Script that controls the body breathing animation including the items.
public class DwarfItemBodyAnimation : MonoBehaviour
{
    // Links to all the sprites of the items.
    public GameObject Offhand;
    public GameObject WeaponOffhand;
    public GameObject Face;
    public GameObject Helmet;
    public GameObject WeaponMainhand;
    public GameObject Mainhand;
    public GameObject Shoulders;
    public GameObject Shield;

    // The animation will be simpler with predefined arrays.
    private float[] _bodyMovement = new float[8] {0, 0, -1, -2, -1, 0, 0, 0};
    private float[] _helmetOffset = new float[8] {0, 0, 0, -3, -2, -1, 0, 0};

    // Called by the Animator.
    public void UpdateBodyBreathingFrame(int frameNum)
    {
        Vector3 newPosMain = transform.position;
        newPosMain.y += _bodyMovement[frameNum];
        Offhand.transform.position = newPosMain;
        WeaponOffhand.transform.position = newPosMain;
        Face.transform.position = newPosMain;
        WeaponMainhand.transform.position = newPosMain;
        Mainhand.transform.position = newPosMain;
        Shoulders.transform.position = newPosMain;
        Shield.transform.position = newPosMain;

        Vector3 newPosHelmet = transform.position;
        newPosHelmet.y += _helmetOffset[frameNum];
        Helmet.transform.position = newPosHelmet;
    }

    // Creates a randomized animation start.
    void Start()
    {
        float random = UnityEngine.Random.Range(0.0f, 1.0f);
        Animator animator = GetComponent<Animator>();
        animator.Play(animator.GetCurrentAnimatorStateInfo(0).fullPathHash, 0, random);
    }
}
