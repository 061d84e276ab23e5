/*
 * Drives the player's health and energy bars and their number labels from a StatusC component.
 * Start launches a coroutine that waits one second, finds the player (by the Player tag if none is
 * assigned), caches its StatusC and shows the level from gameplay.ins. Update then reads health
 * and mana each frame, eases the fill images toward the current ratios and writes the values as
 * text.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;


public class HealthEnergy : MonoBehaviour
{

    [SerializeField]
    public GameObject targetPlayer;
    public Image healthSlider;
    public Image energySlider;
    public Text hpText;
    public Text mpText;
    public Text LevelTxt;

    StatusC statusC;
    int _maxHealth;
    int _maxEnergy;
    float _health;
    float _energy;
    // Use this for initialization
    void Start()
    {
        StartCoroutine(waitAndLoadPlayer(1));
    }

    IEnumerator waitAndLoadPlayer(float t)
    {
        // Until this wait ends, targetPlayer stays unset (unless assigned in the Inspector), so
        // Update returns early and leaves both bars alone.
        yield return new WaitForSeconds(t);
        if (!targetPlayer)
        { targetPlayer = GameObject.FindGameObjectWithTag("Player"); }
        statusC = targetPlayer.GetComponent<StatusC>();

        _maxHealth = statusC.maxHealth;
        _maxEnergy = statusC.maxMana;
        LevelTxt.text = gameplay.ins.Currentlevel.ToString();

    }

    // Update is called once per frame
    void Update()
    {
        if (!targetPlayer)
        {
            return;
        }

        if (statusC)
        {
            _maxHealth = statusC.maxHealth;
            _health = statusC.health;
            _maxEnergy = statusC.maxMana;
            _energy = statusC.mana;
            if (healthSlider)
            {
                // Lerp moves the fill 1.5 × deltaTime of the way to the target ratio each frame.
                // At 60 fps, with fill 1.0 and health 50 of 100, the bar goes to about 0.9875, so
                // drops animate rather than jump.
                healthSlider.fillAmount = Mathf.Lerp(healthSlider.fillAmount, _health / (_maxHealth), Time.deltaTime * 1.5F);
            }
            if (energySlider)
            {
                energySlider.fillAmount = Mathf.Lerp(energySlider.fillAmount, _energy / (_maxEnergy), Time.deltaTime * 1.5F);
            }

        }


        if (hpText)
        {
            hpText.text = _health + "/" + _maxHealth;
        }
        if (mpText)
        {
            mpText.text = Mathf.FloorToInt(_energy) + "/" + _maxEnergy;
        }
    }
}
