using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class RerollButton : MonoBehaviour
{
    public GameObject optionButton1;
    public GameObject optionButton2;
    public GameObject optionButton3;

    public GoldCounter goldCounter;

    public TMP_Text costText;

    private int _rerollCost;
    private int _rerollCostArtifact;

    //Used to delay our update to cost, since our optionbuttons wont have had the chance to roll properly
    //Could also be done if we had a scripted order to when start continues after awake in each instance individually
    private bool checkedFirstCost;
    private bool allRollsReady;


    void Awake()
    {
        _rerollCost = 15;   //Start price
        _rerollCostArtifact = 0;
    }

    void Start()
    {

    }

    void Update()
    {
        if (!checkedFirstCost)
        {
            // The first cost is set on the second Update. The buttons' first RollEvent runs in
            // their own Update, and the order of Update between objects is not fixed.
            if (!allRollsReady)
            {
                allRollsReady = true;
            }
            else
            {
                UpdateRerollCosts();
                checkedFirstCost = true;
            }
        }

        if (Input.GetKeyDown(KeyCode.R))
        {
            // R does nothing while build scene 6 or the battle scene 2 is loaded.
            if(!SceneManager.GetSceneByBuildIndex(6).isLoaded)
            {
                if (!SceneManager.GetSceneByBuildIndex(2).isLoaded)
                {
                    Reroll();
                }
            }
        }
    }

    public void Reroll()    //Re-rolled by the button (or shortcut R). Called from button
    {
        //Only if we acquire the gold we reroll the three buttons
        if (MainManager.Instance.ReduceGold(_rerollCost))
        {
            SoundManager.Instance.PlaySound("reroll", false);
            optionButton1.GetComponent<ButtonCreator>().RollEvent();
            optionButton2.GetComponent<ButtonCreator>().RollEvent();
            optionButton3.GetComponent<ButtonCreator>().RollEvent();

            // Hover is checked only after all three rolls, because every RollEvent ends by hiding
            // all tooltips.
            optionButton1.GetComponent<ButtonCreator>().CheckHover();
            optionButton2.GetComponent<ButtonCreator>().CheckHover();
            optionButton3.GetComponent<ButtonCreator>().CheckHover();

            goldCounter.UpdateGoldCount();
            UpdateRerollCosts();
        }
    }

    public void RerollAfterArtifactEvent()
    {
        optionButton1.GetComponent<ButtonCreator>().isArtifactEvent = false;
        optionButton2.GetComponent<ButtonCreator>().isArtifactEvent = false;
        optionButton3.GetComponent<ButtonCreator>().isArtifactEvent = false;
        optionButton1.GetComponent<ButtonCreator>().RollEvent();
        optionButton2.GetComponent<ButtonCreator>().RollEvent();
        optionButton3.GetComponent<ButtonCreator>().RollEvent();

        UpdateRerollCosts();
    }

    public void UpdateRerollCosts()       //called after reroll button is pressed and first initial awake. Updates the cost value
    {
        // Levels 1 to 4 cost 15 and level 5 costs 20. Levels 15 and 20 both cost 30, and level 30
        // costs 50.
        int fiveLevels = Mathf.FloorToInt(MainManager.Instance.level / 5.0f);
        if(fiveLevels < 4) //Fast damping
        {
            _rerollCost = 15 + 5 * (fiveLevels);
        }
        else    //Slow again
        {
            _rerollCost = 30 + 10 * (fiveLevels - 4);
        }
        

        //If we are trying to reroll an artifact event, the game doesn't allow cheesing
        //Starting cost is per event 10x current reroll cost
        if (optionButton1.GetComponent<ButtonCreator>().isArtifactEvent)
        {
            // The first time, the artifact cost is ten times the base: 250 at level 11. Every
            // later call doubles it, so 500, then 1000.
            if (!checkedFirstCost)
            {
                _rerollCostArtifact = _rerollCost * 10;
            }
            else//Doubles after each reroll
            {
                _rerollCostArtifact = _rerollCostArtifact * 2;
            }
            
            _rerollCost = _rerollCostArtifact;
        }
        

        //Can't reroll battles, make rerolling free. Unless it's an artifact event, in which it becomes everyting to reroll another artifact event
        else if (optionButton1.GetComponent<ButtonCreator>().eventNumber != 0 && optionButton2.GetComponent<ButtonCreator>().eventNumber != 0 && optionButton3.GetComponent<ButtonCreator>().eventNumber != 0)
        {
            _rerollCost = 0;
        }
        

        costText.text = "Reroll Cost: " + _rerollCost;
    }
}
