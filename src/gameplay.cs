/*
 * Runs one level of the snake game: picks the player snake and the level's enemies, tracks
 * progress and coins, and opens the success, fail and pause screens. Start keeps one shared
 * instance in ins, reads the snake and level from PlayerPrefs and hides every enemy. Update
 * enables the level's enemies once and turns each Isdead signal into a progress step plus 300
 * coins. It starts success when the bar is full, or fail on playerdead. Completing or restarting
 * reloads the scene, so per-scene counters reset while PlayerPrefs and the SIS coin balance carry
 * over.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using AdvancedInspector;
using GameAnalyticsSDK;

public class gameplay : MonoBehaviour
{

    [Separator("General")]
    [HideInInspector]
    public static bool Isdead = false;
    [HideInInspector]
    public static bool playerdead;
    float myTimer;
    int ScoreOnDead;
    int EnemyLeft;
    int TotalScore;
    public GameObject cfpp;
    public GameObject MainCanases;
    public GameObject IAPCanvas;




    public Text totalScoreScene;
    public Text totalScoreSucces;
    public Text totalScorefail;
    public Text totalScorepaz;
    public Text LevelScoreSucces;
    public Text LevelScorefail;
    public Text LevelScorepaz;


    public Text AttacksLeft;
    indexinfo indexscript;


    public GameObject SceneCam;
    public GameObject InfoCam;
    public GameObject human;

    /// <summary>
    /// Index into Snake, read from the Player key in PlayerPrefs; TagPlayer, GoToShop and
    /// RevivePlayer all act on Snake[playerNo].
    /// </summary>
    int playerNo;


    [Separator("Arrays")]
    public GameObject[] Enemy;
    public Transform[] Snake;

    [Separator("GUI")]
    public GameObject Success;
    public GameObject fail;
    public GameObject pause;
    public GameObject AllCanvases;
    public GameObject Leaves;
    public Canvas Map;
    public GameObject scorecanvas;
    public GameObject HealthTimerCanvas;
    public GameObject watchVideo;
    public GameObject DblRwrd;


    public Image lvlimg;
    public Text lvltxt;

    Color col;

    /// <summary>
    /// Level number loaded from PlayerPrefs; it selects the enemy set, the progress step, the ad
    /// timing and the even-level double reward, and HealthEnergy displays it.
    /// </summary>
    public int Currentlevel = 1;
    int startlevel = 1;
    float dist;
    [HideInInspector]
    public static gameplay ins;

    [HideInInspector]
    public static bool find;
    [HideInInspector]
    public static int restart;
    [HideInInspector]
    public static bool leaf;

    float sec;
    bl_MiniMap minimap;

    [HideInInspector]
    public bool completed;

    /// <summary>
    /// enemiesSet and successStarted are 0/1 latches that only return to 0 when the scene reloads
    /// and builds a new instance.
    /// </summary>
    int enemiesSet = 0, successStarted = 0, m = 0;
    int sky;
    /// <summary>
    /// Coins earned in this scene, 300 per Isdead signal; shown on the result panels and used as
    /// the amount for DoubleReward.
    /// </summary>
    int lvlScore;
    int time;
    bool skybox = true;
    GameObject mainModel;
    /// <summary>
    /// Reward picked before a rewarded ad, read in ifVideoWatched: 1 revive, 2 double reward, 3
    /// refill attacks.
    /// </summary>
    int value;

    // Use this for initialization
    void Start()
    {
        cfpp.SetActive(true);
        if (!Map.enabled)
        {
            Map.enabled = true;
        }
        scorecanvas.SetActive(true);
        minimap = FindObjectOfType(typeof(bl_MiniMap)) as bl_MiniMap;

        col = new Color();


        // Only the first live instance becomes ins and finishes setup; any other returns here.
        // Unity's == treats a destroyed object as null, so the instance in a reloaded scene
        // replaces the stale reference.
        if (ins == null)
        {
            ins = this;
        }
        else
        {
            return;
        }



        // exit sets timeScale to 0, and that value survives a scene load, so it is restored to 1
        // here.
        Time.timeScale = 1;
        find = false;
        leaf = false;
        indexscript = FindObjectOfType(typeof(indexinfo)) as indexinfo;


        // Every snake and enemy starts hidden. The chosen snake is re-enabled below, and
        // SetEnemies enables the level's enemies on the first Update.
        for (int i = 0; i < Snake.Length; i++)
        {
            Snake[i].gameObject.SetActive(false);


        }

        for (int i = 0; i < Enemy.Length; i++)
        {
            Enemy[i].SetActive(false);


        }

        human.SetActive(false);


        TotalScore = SIS.DBManager.GetFunds("coins");
        totalScoreScene.text = TotalScore.ToString();
        playerNo = PlayerPrefs.GetInt("Player");
        // GetInt returns 0 for a missing key, so the first snake is the default; the stored index
        // must lie within Snake.
        Snake[playerNo].gameObject.SetActive(true);
        minimap.Target = Snake[playerNo];
        Success.SetActive(false);
        pause.SetActive(false);
        fail.SetActive(false);
        watchVideo.SetActive(false);



        startlevel = PlayerPrefs.GetInt("StartLevel");
        Currentlevel = PlayerPrefs.GetInt("Level");
        // StartLevel reads 0 on a first run, so Level is forced to 1 and StartLevel is set to 2 as
        // a marker that this setup has been done.
        if (startlevel < 1)
        {
            PlayerPrefs.SetInt("Level", 1);
            Currentlevel = PlayerPrefs.GetInt("Level");
            PlayerPrefs.SetInt("StartLevel", 2);
        }

        // An interstitial is shown at the start of every third level (3, 6, 9, ...) unless no_ads
        // has been bought.
        if (Currentlevel % 3 == 0)
        {
            if (!SIS.DBManager.isPurchased("no_ads"))
            { ConsoliAds.Instance.ShowInterstitial(0); }
        }



        AttacksLeft.text = PlayerPrefs.GetInt("AttackCount").ToString();
        playerNo = PlayerPrefs.GetInt("Player");

    }
    // Update is called once per frame
    void Update()
    {

        // Runs every frame, but enemiesSet limits enemy activation to one pass per scene.
        SetEnemies();
        // Each Isdead signal adds a step that shrinks as levels rise: 1.0 at level 1, 0.5 at 2,
        // 0.3 at 3–4, 0.2 at 5–6, 0.1 at 7–14 and 0.05 at 15–20. At level 3, three steps give
        // about 0.9, so a fourth fills the bar. Levels outside 1–20 add no step but still pay
        // coins.
        if (Isdead)
        {

            {
                if (Currentlevel == 1)
                {
                    lvlimg.fillAmount += 1.0f;
                    float s = lvlimg.fillAmount * 100;
                    lvltxt.text = s.ToString() + "%";

                }
                if (Currentlevel == 2)
                {
                    lvlimg.fillAmount += 0.5f;
                    float s = lvlimg.fillAmount * 100;
                    lvltxt.text = s.ToString() + "%";

                }

                if (Currentlevel == 3)
                {
                    lvlimg.fillAmount += 0.3f;
                    float s = lvlimg.fillAmount * 100;
                    lvltxt.text = s.ToString() + "%";

                }

                if (Currentlevel == 4)
                {
                    lvlimg.fillAmount += 0.3f;
                    float s = lvlimg.fillAmount * 100;
                    lvltxt.text = s.ToString() + "%";

                }

                if (Currentlevel == 5)
                {
                    lvlimg.fillAmount += 0.2f;
                    float s = lvlimg.fillAmount * 100;
                    lvltxt.text = s.ToString() + "%";

                }

                if (Currentlevel == 6)
                {
                    lvlimg.fillAmount += 0.2f;
                    float s = lvlimg.fillAmount * 100;
                    lvltxt.text = s.ToString() + "%";

                }
                if (Currentlevel == 7)
                {
                    lvlimg.fillAmount += 0.1f;
                    float s = lvlimg.fillAmount * 100;
                    lvltxt.text = s.ToString() + "%";

                }
                if (Currentlevel == 8)
                {
                    lvlimg.fillAmount += 0.1f;
                    float s = lvlimg.fillAmount * 100;
                    lvltxt.text = s.ToString() + "%";

                }
                if (Currentlevel == 9)
                {
                    lvlimg.fillAmount += 0.1f;
                    float s = lvlimg.fillAmount * 100;
                    lvltxt.text = s.ToString() + "%";

                }
                if (Currentlevel == 10)
                {
                    lvlimg.fillAmount += 0.1f;
                    float s = lvlimg.fillAmount * 100;
                    lvltxt.text = s.ToString() + "%";

                }
                if (Currentlevel == 11)
                {
                    lvlimg.fillAmount += 0.1f;
                    float s = lvlimg.fillAmount * 100;
                    lvltxt.text = s.ToString() + "%";

                }
                if (Currentlevel == 12)
                {
                    lvlimg.fillAmount += 0.1f;
                    float s = lvlimg.fillAmount * 100;
                    lvltxt.text = s.ToString() + "%";

                }
                if (Currentlevel == 13)
                {
                    lvlimg.fillAmount += 0.1f;
                    float s = lvlimg.fillAmount * 100;
                    lvltxt.text = s.ToString() + "%";

                }
                if (Currentlevel == 14)
                {
                    lvlimg.fillAmount += 0.1f;
                    float s = lvlimg.fillAmount * 100;
                    lvltxt.text = s.ToString() + "%";

                }
                if (Currentlevel == 15)
                {
                    lvlimg.fillAmount += 0.05f;
                    float s = lvlimg.fillAmount * 100;
                    lvltxt.text = s.ToString() + "%";

                }
                if (Currentlevel == 16)
                {
                    lvlimg.fillAmount += 0.05f;
                    float s = lvlimg.fillAmount * 100;
                    lvltxt.text = s.ToString() + "%";

                }
                if (Currentlevel == 17)
                {
                    lvlimg.fillAmount += 0.05f;
                    float s = lvlimg.fillAmount * 100;
                    lvltxt.text = s.ToString() + "%";

                }
                if (Currentlevel == 18)
                {
                    lvlimg.fillAmount += 0.05f;
                    float s = lvlimg.fillAmount * 100;
                    lvltxt.text = s.ToString() + "%";

                }
                if (Currentlevel == 19)
                {
                    lvlimg.fillAmount += 0.05f;
                    float s = lvlimg.fillAmount * 100;
                    lvltxt.text = s.ToString() + "%";

                }

                if (Currentlevel == 20)
                {
                    lvlimg.fillAmount += 0.05f;
                    float s = lvlimg.fillAmount * 100;
                    lvltxt.text = s.ToString() + "%";

                }
              
                // Every signal pays 300 coins into the stored balance and adds 300 to lvlScore, so
                // two kills at level 2 give lvlScore 600. All three result panels show that same
                // figure.
                lvlScore += 300;
                SIS.DBManager.IncreaseFunds("coins", 300);
                TotalScore = SIS.DBManager.GetFunds("coins");
                totalScoreScene.text = TotalScore.ToString();
                LevelScoreSucces.text = lvlScore.ToString();
                LevelScorepaz.text = lvlScore.ToString();
                LevelScorefail.text = lvlScore.ToString();
              
               
            }
            Isdead = false;
        }


        // successStarted makes sure the success coroutine starts only once per scene, even though
        // the bar stays full on later frames.
        if (lvlimg.fillAmount >= 1 && successStarted == 0)
        {

            print(lvlimg.fillAmount);
            StartCoroutine("successwait");
            successStarted = 1;
        }


        // playerdead is cleared right after failwind starts, so each raise of the flag opens the
        // fail window once.
        if (playerdead)
        {
            totalScorefail.text = lvlScore.ToString();

            StartCoroutine("failwind");
            playerdead = false;
        }

        // The balance is reread every frame, which keeps TotalScore current for RevivePlayer's
        // 500-coin check.
        TotalScore = SIS.DBManager.GetFunds("coins");
        totalScorepaz.text = TotalScore.ToString();
        totalScoreSucces.text = TotalScore.ToString();
        totalScorefail.text = TotalScore.ToString();

    }

    // New player Level choice
    public void CompleteMission()
    {
        if (!SIS.DBManager.isPurchased("no_ads"))
        { ConsoliAds.Instance.ShowInterstitial(1); }
        Time.timeScale = 1;
        Currentlevel++;
        // Level 20 is the last one; after it, play starts again at level 1.
        if (Currentlevel > 20)
        {
            Currentlevel = 1;
        }
        // The level is saved before the reload because the new scene's Start reads it back from
        // PlayerPrefs; the field resets below are redone by the reload anyway.
        PlayerPrefs.SetInt("Level", Currentlevel);
        Currentlevel = PlayerPrefs.GetInt("Level");
        find = false;
        enemiesSet = 0;
        m = 0;

        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Logs completion to analytics and waits three seconds of scaled time. It then shows the
    /// success panel, with the double-reward button only on even levels. It pays 300 more coins
    /// that are not added to lvlScore, and hides cfpp, the map and the score canvas.
    /// </summary>
    IEnumerator successwait()
    {
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, "Levels", "Level" + Currentlevel, "Score " + TotalScore);
        yield return new WaitForSeconds(3);
        Success.SetActive(true);
        if(Currentlevel%2==0 )
        {
            DblRwrd.SetActive(true);
        }
        else
        {
            DblRwrd.SetActive(false);
        }

        SIS.DBManager.IncreaseFunds("coins", 300);
        TotalScore = SIS.DBManager.GetFunds("coins");


        cfpp.SetActive(false);
        Map.enabled = false;
        scorecanvas.SetActive(false);

    }

    /// <summary>
    /// Logs the failure and waits two seconds. It then shows the fail panel, untags the player so
    /// enemies drop it as a follow target, and hides cfpp, the map and the score canvas.
    /// </summary>
    public IEnumerator failwind()
    {
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Fail, "Levels", "Level" + Currentlevel, "Score " + TotalScore);
        yield return new WaitForSeconds(2);
        fail.SetActive(true);
        TagPlayer(false);
        cfpp.SetActive(false);
        Map.enabled = false;
        scorecanvas.SetActive(false);

    }
    #region  cross adds

    /// <summary>
    /// Opens this game's store page; the next three methods open store pages of other apps.
    /// </summary>
    public void rateWindow()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.snakegame");

    }

    public void FuriousSnake()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.crossapp1");
    }
    public void FuriousBear()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.crossapp2");
    }
    public void Furiousdragon()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.crossapp3");
    }
    #endregion

    /// <summary>
    /// Swaps the main canvas for the purchase canvas; if the snake is active, it is untagged so
    /// enemies stop following it.
    /// </summary>
    public void GoToShop()
    {
        MainCanases.SetActive(false);
        IAPCanvas.SetActive(true);
        if (Snake[playerNo].gameObject.activeSelf)
            TagPlayer(false);
    }

    /// <summary>
    /// false removes the Player tag from the chosen snake and clears followTarget on every
    /// Enemy-tagged object that has AIsetC. true only restores the tag and does not set
    /// followTarget here.
    /// </summary>
    public void TagPlayer(bool val)
    {
        if (!val)
        {
            Snake[playerNo].gameObject.tag = "Untagged";
            GameObject[] ens= GameObject.FindGameObjectsWithTag("Enemy");
            if (ens.Length > 0)
            {
                for ( int i = 0; i < ens.Length; i++)
                {
                    if (ens[i].GetComponent<AIsetC>())
                    {
                        ens[i].GetComponent<AIsetC>().followTarget = null;
                    }
                }
            }

        }
        else
        {
            Snake[playerNo].gameObject.tag = "Player";

        }
    }

    /// <summary>
    /// Shows a rewarded ad and records in value which reward a finished view grants; if no ad is
    /// ready, ShowAd does nothing and no reward follows.
    /// </summary>
    public void WatchVideoForReviveAndReward(int val)
    {
        ShowAd();
        value = val;

    }

    // retrieves the player reward and revives him aswell
    public void ifVideoWatched()
    {
        // Runs only from a finished ad view. Values 1, 2 and 3 pick revive, double reward or
        // attack refill; any other value grants nothing. A rewarded ad is loaded in every case.
        if (value == 1)
        {
            RevivePlayer(false);
        }
        else if (value == 2)
        {
            DoubleReward();
        }
        else if (value == 3)
        {
            Attackadded();
        }
        ConsoliAds.Instance.LoadRewarded(3);
    }

    /// <summary>
    /// Pays lvlScore again into the balance and doubles the shown level score: 600 becomes 1200,
    /// with 600 more coins. The button is then hidden.
    /// </summary>
    public void DoubleReward()
    {
        SIS.DBManager.IncreaseFunds("coins", lvlScore);
        lvlScore += lvlScore;
        TotalScore = SIS.DBManager.GetFunds("coins");
        LevelScoreSucces.text = lvlScore.ToString();
        totalScoreSucces.text = TotalScore.ToString();
        DblRwrd.SetActive(false);
    }
    /// <summary>
    /// With useCash, the revive costs 500 coins and heals 210 health and 70 mana; below 500 coins
    /// it opens the shop and stops. Without cash, after an ad, it heals 120 and 40. Both paths
    /// re-tag and enable the snake, clear its dead flag and playerdead, and restore what failwind
    /// hid.
    /// </summary>
    public void RevivePlayer(bool useCash)
    {
        int hp = 0, mp = 0;
        if (useCash)
        {
            if (TotalScore >= 500)
            {
                SIS.DBManager.IncreaseFunds("coins", -500);
                TotalScore = SIS.DBManager.GetFunds("coins");
                hp = 210;
                mp = 70;
            }
            else {
                GoToShop();
                return;
            }
        }
        else
        {
            hp = 120;
            mp = 40;
        }
        Snake[playerNo].gameObject.tag = "Player";
        Snake[playerNo].gameObject.SetActive(true);
        Snake[playerNo].GetComponent<StatusC>().Heal(hp, mp);
        Snake[playerNo].GetComponent<StatusC>().dead = false;
        playerdead = false;
        fail.SetActive(false);
        cfpp.SetActive(true);
        Map.enabled = true;
        scorecanvas.SetActive(true);
    }
    #region OtherButtonEvents

    /// <summary>
    /// Opens the pause panel and freezes the game with timeScale 0; Resume undoes each step.
    /// </summary>
    public void exit()
    {
        TotalScore = SIS.DBManager.GetFunds("coins");
        pause.SetActive(true);
        cfpp.SetActive(false);
        AllCanvases.SetActive(false);
        Map.enabled = false;
        Time.timeScale = 0;
    }

    public void Resume()
    {

        Time.timeScale = 1;
        pause.SetActive(false);
        cfpp.SetActive(true);
        AllCanvases.SetActive(true);

        Map.enabled = true;

    }


    /// <summary>
    /// Reloads the scene at the same stored level, with the Restart key set in PlayerPrefs, after
    /// an interstitial unless no_ads is owned.
    /// </summary>
    public void Restart()
    {
        if (!SIS.DBManager.isPurchased("no_ads"))
        { ConsoliAds.Instance.ShowInterstitial(2); }
        Currentlevel = PlayerPrefs.GetInt("Level");
        PlayerPrefs.SetInt("Restart", 1);
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        fail.SetActive(false);

    }
    public void mainmenu()
    {

        SceneManager.LoadScene("mainmenu");


    }

    #endregion
    /// <summary>
    /// Sets the stored attack count to 2 rather than adding to it, then closes the video offer,
    /// re-tags the player and shows the map.
    /// </summary>
    public void Attackadded()
    {
        PlayerPrefs.SetInt("AttackCount", 2);

        AttacksLeft.text = PlayerPrefs.GetInt("AttackCount").ToString();
        watchVideo.SetActive(false);
        cfpp.SetActive(true);
       
        TagPlayer(true);
        Map.enabled = true;

    }

    public void ifVideoNotWatched()
    { }
    public void watchVideo1()
    {


    }
    /// <summary>
    /// Declining the offer restores the same view as Attackadded but leaves the attack count
    /// unchanged.
    /// </summary>
    public void NowatchVideo()
    {
        watchVideo.SetActive(false);
        cfpp.SetActive(true);
        TagPlayer(true);
        Map.enabled = true;



    }
    /// <summary>
    /// This runs on every frame, but enemiesSet makes each level's enemy set be enabled only once
    /// per scene; the human is on only from level 3. The listed indices must exist in Enemy.
    /// Levels 10 to 20 enable the whole array.
    /// </summary>
    public void SetEnemies()
    {

        if (Currentlevel < 3) 
        {
            human.SetActive(false);
        }
        else { human.SetActive(true); }
        if (Currentlevel == 1 && enemiesSet == 0)
        {
            int[] active = { 8, 9 };
            for (int j = 0; j < active.Length; j++)
            {
                Enemy[active[j]].SetActive(true);
            }


            enemiesSet = 1;
        }

        if (Currentlevel == 2 && enemiesSet == 0)
        {
            int[] active = { 0, 3, 4 };
            for (int j = 0; j < active.Length; j++)
            {
                Enemy[active[j]].SetActive(true);
            }

            enemiesSet = 1;
        }
        if (Currentlevel == 3 && enemiesSet == 0)
        {
            int[] active = { 0, 10, 11, 15, 16, 17, 18 };
            for (int j = 0; j < active.Length; j++)
            {
                Enemy[active[j]].SetActive(true);
            }
            enemiesSet = 1;
        }

        if (Currentlevel == 4 && enemiesSet == 0)
        {
            int[] active = { 0, 4, 3, 23, 15, 16, 17, 18 };
            for (int j = 0; j < active.Length; j++)
            {
                Enemy[active[j]].SetActive(true);
            }
            enemiesSet = 1;
        }

        if (Currentlevel == 5 && enemiesSet == 0)
        {
            int[] active = { 0, 3, 11, 8, 9, 24, 21, 15, 16, 17 };
            for (int j = 0; j < active.Length; j++)
            {
                Enemy[active[j]].SetActive(true);
            }
           
            enemiesSet = 1;
        }

        if (Currentlevel == 6 && enemiesSet == 0)
        {
            int[] active = { 1, 2, 6, 7, 5, 8, 9, 24, 21, 15 };
            for (int j = 0; j < active.Length; j++)
            {
                Enemy[active[j]].SetActive(true);
            }
            
            enemiesSet = 1;
        }
        if (Currentlevel == 7 && enemiesSet == 0)
        {
            int[] active = { 1, 2, 6, 7, 5, 8, 9, 12, 13, 24, 21, 15 };
            for (int j = 0; j < active.Length; j++)
            {
                Enemy[active[j]].SetActive(true);
            }
           
            enemiesSet = 1;
        }
        if (Currentlevel == 8 && enemiesSet == 0)
        {
            int[] active = { 1, 2, 6, 7, 5, 8, 9, 12, 13, 24, 21, 15, 16, 17, 18 };
            for (int j = 0; j < active.Length; j++)
            {
                Enemy[active[j]].SetActive(true);
            }
            
            enemiesSet = 1;
        }

        if (Currentlevel == 9 && enemiesSet == 0)
        {
            int[] active = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15 };
            for (int j = 0; j < active.Length; j++)
            {
                Enemy[active[j]].SetActive(true);
            }
            
            enemiesSet = 1;
        }

        if (Currentlevel == 10 && enemiesSet == 0)
        {
            for (int j = 0; j < Enemy.Length; j++)
            {

                Enemy[j].SetActive(true);
            }
            enemiesSet = 1;
        }

        if (Currentlevel == 11 && enemiesSet == 0)

        {

            for (int j = 0; j < Enemy.Length; j++)
            {

                Enemy[j].SetActive(true);

            }

            enemiesSet = 1;

        }

        if (Currentlevel == 12 && enemiesSet == 0)

        {

            for (int j = 0; j < Enemy.Length; j++)
            {

                Enemy[j].SetActive(true);

            }

            enemiesSet = 1;

        }

        if (Currentlevel == 13 && enemiesSet == 0)
        {
            for (int j = 0; j < Enemy.Length; j++)
            {

                Enemy[j].SetActive(true);

            }

            enemiesSet = 1;
        }

        if (Currentlevel == 14 && enemiesSet == 0)
        {
            for (int j = 0; j < Enemy.Length; j++)
            {

                Enemy[j].SetActive(true);

            }

            enemiesSet = 1;
        }

        if (Currentlevel == 15 && enemiesSet == 0)
        {
            for (int j = 0; j < Enemy.Length; j++)
            {

                Enemy[j].SetActive(true);

            
            }

            enemiesSet = 1;
        }

        if (Currentlevel == 16 && enemiesSet == 0)

        {

            for (int j = 0; j < Enemy.Length; j++)
            {

                Enemy[j].SetActive(true);

            }

            enemiesSet = 1;

        }

        if (Currentlevel == 17 && enemiesSet == 0)

        {

            for (int j = 0; j < Enemy.Length; j++)
            {

                Enemy[j].SetActive(true);

            }

            enemiesSet = 1;

        }

        if (Currentlevel == 18 && enemiesSet == 0)
        {
            for (int j = 0; j < Enemy.Length; j++)
            {

                Enemy[j].SetActive(true);

            }

            enemiesSet = 1;
        }

        if (Currentlevel == 19 && enemiesSet == 0)
        {
            for (int j = 0; j < Enemy.Length; j++)
            {

                Enemy[j].SetActive(true);

            }

            enemiesSet = 1;
        }

        if (Currentlevel == 20 && enemiesSet == 0)
        {
            for (int j = 0; j < Enemy.Length; j++)
            {

                Enemy[j].SetActive(true);

            }

            enemiesSet = 1;
        }

    }


    /// <summary>
    /// Shows a Unity Ads placement, rewardedVideo by default, with AdCallbackHandler as the result
    /// callback. If the placement is not ready, the call is skipped and no callback runs.
    /// </summary>
    public void ShowAd(string zone = "rewardedVideo")
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = AdCallbackHandler;
        if (Advertisement.IsReady(zone))
        {
            Advertisement.Show(zone, options);
        }

    }
    /// <summary>
    /// Only a finished view calls ifVideoWatched. Skipped or failed views just log, and value stays
    /// set until the next request.
    /// </summary>
    private void AdCallbackHandler(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                ifVideoWatched();
                // rewards
                break;
            case ShowResult.Skipped:
                Debug.Log("Ad Skipped");
                break;
            case ShowResult.Failed:
                Debug.Log("Ad failed");
                break;
        }
    }
}
