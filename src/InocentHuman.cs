/*
 * Drives a bystander's reaction to an enemy from the enemy's distance to the Player-tagged object,
 * which is looked up again every frame. Beyond 20 units it disables the enemy's AI and patrol
 * components, clears their Run flag, crossfades this object's idle clip and stops its audio.
 * Within 18 units it sets Run, plays a camera cue once per approach and at most one alarm cue at a
 * time. At 20 units or less it enables the enemy AI and starts the Run clip. The int fields act as
 * once-flags that reset when the player moves past 20.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InocentHuman : MonoBehaviour
{
    public AnimationClip anim;
    private GameObject player;
    private GameObject mate;

    public GameObject enemy;
    public GameObject cam;
    public GameObject[] enemies;

    private float dist;

    private AudioClip attackSound;
    public AudioClip attackSound1;
    public static bool sound = false;

    public static bool soundstop;

    public static bool run;

    /// <summary>
    /// These are used as 0/1 flags rather than counts.
    /// </summary>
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
        // The lookups repeat every frame, so objects spawned or retagged later are picked up. If
        // nothing is tagged Player, the whole update is skipped.
        player = GameObject.FindGameObjectWithTag("Player");
        mate = GameObject.FindGameObjectWithTag("Ally");
        enemies = GameObject.FindGameObjectsWithTag("attack");
        cam = GameObject.FindGameObjectWithTag("MainCamera");
        if (player != null)
        {
            dist = Vector3.Distance(enemy.transform.position, player.transform.position);


            if (dist > 20)
            {
                run = false;
              // The enemy carries one of two AI kinds: ownAI pairs with ownPatrollingAi, and
              // AIsetC with PatrollingAiC. Each branch touches only its own pair.
              if (enemy.GetComponent<ownAI>())
                {
                    enemy.GetComponent<ownPatrollingAi>().Run = false;
                }
               if (enemy.GetComponent<AIsetC>())
                {
                    enemy.GetComponent<PatrollingAiC>().Run = false;
                }
                GetComponent<Animation>().CrossFade(anim.name);
              if (enemy.GetComponent<ownAI>())
                {
                    enemy.GetComponent<ownAI>().enabled = false;
                    enemy.GetComponent<ownPatrollingAi>().enabled = false;
                }
               if (enemy.GetComponent<AIsetC>())
                {
                    enemy.GetComponent<AIsetC>().enabled = false;
                    enemy.GetComponent<PatrollingAiC>().enabled = false;
                }
               
                GetComponent<AudioSource>().clip = null;
                GetComponent<AudioSource>().Stop();
                if (calm == 0)
                {
                    calm = 1;
                }
                runStarted = 0;
                cueStarted = 0;
                approached = 0;
            }

            else
            {
                // From 18 to 20 units this block is skipped but the enabling below still runs. For
                // example, at 19 units the enemy AI is on without Run being set.
                if (dist < 18)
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
                        // approached limits this camera cue to once per approach.
                        cam.GetComponent<AudioSource>().clip = attackSound;
                            cam.GetComponent<AudioSource>().Play();
                        approached = 1;
                    }

                    // The first enemy whose AudioSource has no clip sets cueStarted, so at most
                    // one alarm cue starts per pass.
                    for (int i = 0; i < enemies.Length; i++)
                    {
                        if (enemies[i].GetComponent<AudioSource>().clip == null && cueStarted == 0 && attackSound1 != null)
                        {
                            StartCoroutine(soundplay());
                            GetComponent<AudioSource>().clip = attackSound1;
                            GetComponent<AudioSource>().Play();
                            cueStarted = 1;
                        }
                    }
                }
                
                if (enemy.GetComponent<ownAI>())
                {
                  enemy.GetComponent<ownAI>().enabled = true;
                    // runStarted makes the Run clip start once per approach and is reset to 0 when
                    // the player moves past 20 units.
                    if (runStarted == 0)
                    {
                        GetComponent<Animation>().Play("Run");
                        runStarted = 1;
                    }
                   enemy.GetComponent<ownPatrollingAi>().enabled = true;
                }
                if (enemy.GetComponent<AIsetC>())
                {
                    enemy.GetComponent<AIsetC>().enabled = true;
                   enemy.GetComponent<PatrollingAiC>().enabled = true;
                }
            }
            
        }

    }

    /// <summary>
    /// Stops the alarm after 2 seconds and holds cueStarted at 1 for 7 more, so cues start at least
    /// 9 seconds apart. Leaving the 20-unit range clears cueStarted sooner.
    /// </summary>
    IEnumerator soundplay()
    {
        yield return new WaitForSeconds(2);
        GetComponent<AudioSource>().Stop();
        yield return new WaitForSeconds(7);
        cueStarted = 0;

    }
}
