using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Attached to a prey animal: compares its distance to the player each frame, makes it run inside
/// 18 units and calm down beyond 20, and plays one alarm cue per approach.
/// </summary>
public class idleinocent : MonoBehaviour
{
    private GameObject player;
    private GameObject mate;

    public GameObject enemy;
    public GameObject cam;
    public GameObject[] enemies;

    private float dist;

    private AudioClip natureSound;
    public AudioClip attackSound1;
    public static bool sound = false;

    public static bool soundstop;

    public static bool run;

    private int runStarted;
    private int cueStarted;
    private int approached;
    private int calm;



    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Tags are looked up again every frame, so objects spawned or swapped in later are picked
        // up; with no tagged Player the whole update does nothing.
        player = GameObject.FindGameObjectWithTag("Player");
        mate = GameObject.FindGameObjectWithTag("Ally");
        enemies = GameObject.FindGameObjectsWithTag("attack");
        cam = GameObject.FindGameObjectWithTag("MainCamera");
        if (player != null)
        {
            dist = Vector3.Distance(enemy.transform.position, player.transform.position);


            // The gap between 18 and 20 units is a dead band: nothing changes there, so the prey
            // does not flip between states at the edge.
            if (dist > 20)
            {
                run = false;
              // The presence of one component is tested but its partner component is the one
              // changed, so both must sit on the same object.
              if (enemy.GetComponent<ownAI>())
                {
                    enemy.GetComponent<ownPatrollingAi>().Run = false;
                }
               if (enemy.GetComponent<AIsetC>())
                {
                    enemy.GetComponent<PatrollingAiC>().Run = false;
                }
                GetComponent<AudioSource>().clip = null;
                GetComponent<AudioSource>().Stop();
                // calm makes the ambient clip start on the camera only once per calm spell; it is
                // reset to 0 when the player comes back within 18.
                if (calm == 0)
                {
                    natureSound = (AudioClip)Resources.Load("naturesounds 1", typeof(AudioClip));
                    cam.GetComponent<AudioSource>().clip = natureSound;
                    cam.GetComponent<AudioSource>().Play();
                    calm = 1;
                }
                // Clearing cueStarted here lets the alarm cue play again on the next approach.
                runStarted = 0;
                cueStarted = 0;
                approached = 0;
            }

            else if (dist < 18)
            {
              if (enemy.GetComponent<ownAI>())
                {
                    enemy.GetComponent<ownPatrollingAi>().Run = true;
                }
                if (enemy.GetComponent<AIsetC>())
                {
                    enemy.GetComponent<PatrollingAiC>().Run = true;
                }

                calm = 0;
                if (approached == 0)
                {
                    approached = 1;
                }

                for (int i = 0; i < enemies.Length; i++)
                {
                    // cueStarted stays 1 from the first match until soundplay resets it, so at most
                    // one cue starts even when several attackers qualify.
                    if (enemies[i].GetComponent<AudioSource>().clip == null && cueStarted == 0 && attackSound1 != null)
                    {
                        StartCoroutine(soundplay());
                        GetComponent<AudioSource>().clip = attackSound1;
                        GetComponent<AudioSource>().Play();
                        cueStarted = 1;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Cuts the cue after 2 seconds, then holds cueStarted at 1 for 7 more, so cues start at least
    /// 9 seconds apart.
    /// </summary>
    IEnumerator soundplay()
    {
        yield return new WaitForSeconds(2);
        GetComponent<AudioSource>().Stop();
        yield return new WaitForSeconds(7);
        cueStarted = 0;

    }
}
