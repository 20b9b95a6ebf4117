/*
 * Cycles through six rarity particle effects in order, from normal to mythic, playing each for
 * about three seconds and announcing its name, then stops. Awake finds the effects in the scene by
 * name and stores them in a list. The list order matches the numbers that NumberToAnnouncement
 * maps to names. Update moves a counter forward on a three-second timer and stops the previous
 * effect before it starts the next one.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemDropBehaviourTest : MonoBehaviour
{
    /// <summary>
    /// The index order here must match the cases in NumberToAnnouncement, so that the announced
    /// rarity fits the effect that is playing.
    /// </summary>
    private List<ParticleSystem> _particleSystems = new List<ParticleSystem>();
    private ParticleSystem _normalPS;
    private ParticleSystem _goodPS;
    private ParticleSystem _rarePS;
    private ParticleSystem _epicPS;
    private ParticleSystem _legendaryPS;
    private ParticleSystem _mythicPS;

    private float _timestamp;
    private int counter;

    private bool _stop;
    private void Awake()
    {
        _normalPS = GameObject.Find("NormalPS").GetComponent<ParticleSystem>();
        _goodPS = GameObject.Find("GoodPS").GetComponent<ParticleSystem>();
        _rarePS = GameObject.Find("RarePS").GetComponent<ParticleSystem>();
        _epicPS = GameObject.Find("EpicPS").GetComponent<ParticleSystem>();
        _legendaryPS = GameObject.Find("LegendaryPS").GetComponent<ParticleSystem>();
        _mythicPS = GameObject.Find("MythicPS").GetComponent<ParticleSystem>();
        _particleSystems.Add(_normalPS);
        _particleSystems.Add(_goodPS);
        _particleSystems.Add(_rarePS);
        _particleSystems.Add(_epicPS);
        _particleSystems.Add(_legendaryPS);
        _particleSystems.Add(_mythicPS);
    }

    // Start is called before the first frame update
    void Start()
    {
        // The first effect starts three seconds after Start, because Update waits until Time.time
        // passes this timestamp plus 3.
        _timestamp = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        if(!_stop && Time.time > _timestamp + 3)
        {
            // counter is the index of the next effect, so counter-1 is the one now playing. On the
            // first tick nothing is playing yet.
            if(counter > 0)
            {
                _particleSystems[counter-1].Stop();
            }
            // Ticks one to six play indexes 0 to 5. The seventh tick, with counter 6, only stops
            // index 5 and sets _stop, which ends the cycle.
            if(counter >= _particleSystems.Count)
            {
                _stop = true;
            }
            else
            {
                NumberToAnnouncement(counter);
                _particleSystems[counter].Play();
                counter++;
                _timestamp = Time.time;
            }
        }
    }
    private void NumberToAnnouncement(int number)
    {
        string announcement = "";
        switch(number)
        {
            case 0:
            announcement = "normal";
            break;
            case 1:
            announcement = "good";
            break;
            case 2:
            announcement = "rare";
            break;
            case 3:
            announcement = "epic";
            break;
            case 4:
            announcement = "legendary";
            break;
            case 5:
            announcement = "mythic";
            break;
            default:
            announcement = "default";
            break;
        }
        BattleManager.Instance.DisplayAnnouncement(announcement, Color.white, 0);
    }
}
