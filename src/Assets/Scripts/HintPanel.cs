using UnityEngine;
using TMPro;

public class HintPanel : MonoBehaviour
{
    private TMP_Text _hintText;

    private void Awake()
    {
        _hintText = GetComponentInChildren<TMP_Text>();
    }

    void Start()
    {
        // Show some helpful text at the start - only once 
        if (MainManager.Instance.level == 1)
        {
            _hintText.text = Hints.hints[0];
        }
        //Otherwise show messages randomly
        else
        {
            int randomIndex = Random.Range(1, Hints.hints.Count);
            _hintText.text = Hints.hints[randomIndex];
        }


    }

    void Update()
    {

    }
}
