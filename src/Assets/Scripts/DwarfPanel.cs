using UnityEngine;
using UnityEngine.EventSystems;

public class DwarfPanel : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public DwarfItem dwarfItem;
    private TooltipStats tooltip;

    private void Awake()
    {
        tooltip = GameObject.Find("TooltipStats").GetComponent<TooltipStats>();
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (dwarfItem != null)
        {
            tooltip.GenerateTooltip(dwarfItem);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        tooltip.gameObject.SetActive(false);
    }
}
