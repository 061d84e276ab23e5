/*
 * Toggles family rest states inside the den. Each of sleep, stayinDen and SitinDen flips its own
 * bool and either plays a rest animation with the companions' controllers disabled, or plays the
 * end clip and re-enables them. Update shows the pati object only while enterINDen.denEntrance is
 * true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class InDen : MonoBehaviour
{
    public Animation Playeranim;
    /// <summary>
    /// Each flag is flipped by its own public method, so the first call starts that state and the
    /// second ends it. The three flags never affect each other.
    /// </summary>
    bool sleepplayer;

    bool stayFamily;
    bool Sit;




    public Animation Mateanim;
    public Animation Childanim;
    public AIfriendC mate;

    public AIfriendC child;

    public PlayerAnimationC player;

    public GameObject pati;

    public GameObject cfpp1;
    void Start()
    {
        pati.SetActive(false);
        Playeranim.GetComponent<Animation>();
        Mateanim.GetComponent<Animation>();
        Childanim.GetComponent<Animation>();

    }


    void Update()
    {
        // Checked every frame, so pati follows the shared static enterINDen.denEntrance flag
        // without any event.
        if (enterINDen.denEntrance)
        {
            pati.SetActive(true);
        }
        if (!enterINDen.denEntrance)
        {
            pati.SetActive(false);
        }
    }

    public void sleep()
    {
        sleepplayer = !sleepplayer;
        if (sleepplayer)
        {
            cfpp1.SetActive(false);
            Playeranim.Play("StartRest");
            Mateanim.Play("StartRest");
            Childanim.Play("StartRest");
            // startsleep replaces StartRest with Go To Sleep on all three animations one second
            // later.
            StartCoroutine(startsleep());

            // Here the player controller is disabled along with the mate and child, and all three
            // stay disabled until the next sleep call.
            player.enabled = false;
            mate.enabled = false;
            child.enabled = false;
        }
        if (!sleepplayer)
        {
            // A sleep loop still waiting to start is cancelled.
            StopAllCoroutines();
            cfpp1.SetActive(true);
            Playeranim.Play("EndRest");
            Mateanim.Play("EndRest");
            Childanim.Play("EndRest");
            player.enabled = true;
            mate.enabled = true;
            child.enabled = true;
        }
    }
    public void stayinDen()
    {
        stayFamily = !stayFamily;
        // Only the mate and child are affected; the player keeps control.
        if (stayFamily)
        {
            Mateanim.Play("StartRest");
            Childanim.Play("StartRest");
            mate.enabled = false;
            child.enabled = false;
        }
        if (!stayFamily)
        {
            mate.enabled = true;
            child.enabled = true;
            Mateanim.Play("EndRest");
            Childanim.Play("EndRest");
            mate.enabled = true;
            child.enabled = true;
        }



    }
    public void SitinDen()
    {
        Sit = !Sit;
        if (Sit)
        {
            Playeranim.Play("Rest");
            Mateanim.Play("Rest");
            Childanim.Play("Rest");
            mate.enabled = false;
            child.enabled = false;
        }
        if (!Sit)
        {
            mate.enabled = true;
            child.enabled = true;
            Playeranim.Play("End Rest");
            Mateanim.Play("End Rest");
            Childanim.Play("End Rest");
            mate.enabled = true;
            child.enabled = true;
        }
    }



    IEnumerator startsleep()
    {
        yield return new WaitForSeconds(1);
        Playeranim.Play("Go To Sleep");
        Mateanim.Play("Go To Sleep");
        Childanim.Play("Go To Sleep");
    }



}
