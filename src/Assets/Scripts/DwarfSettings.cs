using UnityEngine;

public class DwarfSettings : MonoBehaviour
{
    public GameObject HealthBar;
    public GameObject ManaBar;

    public GameObject IndicatorHealth;
    public GameObject IndicatorMana;

    void Start()
    {
        // if settingShowHP is on - show healthbars w manabars
        if (SaveDataManager.Instance.IsSettingOn("settingShowHP"))
        {
            IndicatorHealth.SetActive(false);
            IndicatorMana.SetActive(false);

            HealthBar.SetActive(true);
            ManaBar.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
