using UnityEngine;
using TMPro;

// This tooltip can be used to give the player hints at specific points.
public class TooltipInfo : MonoBehaviour
{
    private TMP_Text tooltipText;

    // On first startup.
    void Awake()
    {
        tooltipText = GetComponentInChildren<TMP_Text>();
    }

    // On first startup after Awake().
    void Start()
    {
        gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
