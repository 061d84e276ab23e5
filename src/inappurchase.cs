/*
 * Runs the character shop. It steps through sets of player models and their skins, shows the
 * selected skin's price, and chooses between a buy button and a play button from ownership flags
 * stored in PlayerPrefs under each skin's GameObject name. Purchases spend coins held by
 * SIS.DBManager; when coins fall short, a rewarded video grants 500. Start resets or unlocks
 * ownership and subscribes the reward handler. Update does the first-frame setup and keeps the
 * coin text and saved selection current, and the button methods change playerNo and textureNo.
 */
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;
using GameAnalyticsSDK;

public class inappurchase : MonoBehaviour
{
    public static int count = 0;

    public GameObject buyy;
    public GameObject BuyPnl;

    public GameObject[] otherThings;

    public GameObject[] PlayerSets;
    public GameObject[] TexturePnls;

    public GameObject playbtn;

    public GameObject InAppCamera;

    public Text scoretxt;
    public Text Playerprice;

    public int textureNo;

    public GameObject watchVideoPanel;

    string setTexture;

    int playerNo;
    int scorecount;

    public Transform[] camPos;

    public playerSetting[] playerData = new playerSetting[3];

    bool initialized;

    public static int set;
    // Start is called before the first frame update
    void Start()
    {
        initialized = false;
        playbtn.SetActive(true);
        // At game end, skins from index 1 onward in every set are marked unowned and quest
        // progress restarts. The j loop starts at 1, so index 0 of each set keeps its saved flag.
        if (PlayerPrefs.GetInt("gameEnd") == 1)
        {
            for (int i = 0; i < playerData.Length; i++)
            {
                for (int j = 1; j < playerData[i].player.Length; j++)
                {
                    PlayerPrefs.SetInt(playerData[i].player[j].name, 0);
                }
            }
            PlayerPrefs.SetInt("currentQuest", 0);
            PlayerPrefs.SetInt("gameEnd", 0);
        }
        // Reaching quest 13 or later unlocks the second skin of the first set. This check runs
        // after the reset, so a finished game with its quest set back to 0 does not unlock it.
        if (PlayerPrefs.GetInt("currentQuest") >= 13)
        {
            PlayerPrefs.SetInt(playerData[0].player[1].name, 1);
        }
        // Paired with the unsubscribe in OnDestroy, so a destroyed shop no longer receives reward
        // callbacks.
        ConsoliAds.onRewardedVideoAdCompletedEvent += onRewardedVideoCompleted;
    }

    void OnDestroy()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent -= onRewardedVideoCompleted;
    }

    // Update is called once per frame
    void Update()
    {
        // The first-frame setup runs in Update rather than Start, with initialized making it run
        // once.
        if (!initialized)
        {
            buyy.SetActive(false);
            scorecount = SIS.DBManager.GetFunds("coins");
            scoretxt.text = scorecount.ToString();
            count = 0;
            playerNo = 0;
            textureNo = 0;
            TexturePnls[playerNo].SetActive(true);
            PlayerSets[playerNo].SetActive(true);
            playerData[playerNo].player[textureNo].SetActive(true);
            // The first skin of the first set is marked owned on every setup.
            PlayerPrefs.SetInt(playerData[0].player[textureNo].name, 1);
            initialized = true;
        }
        scorecount = SIS.DBManager.GetFunds("coins");
        scoretxt.text = scorecount.ToString();
        // Writing the selection every frame keeps PlayerPrefs matching what is shown when play
        // loads the Loading scene.
        PlayerPrefs.SetInt("setTexture", textureNo);
        PlayerPrefs.SetInt("Player", playerNo);

        // otherThings[1] is hidden on the last set and otherThings[0] on the first, and both are
        // shown in between. With a single set, only the first branch runs.
        if (playerNo == playerData.Length - 1)
        {
            otherThings[1].SetActive(false);
        }
        else if (playerNo == 0)
        {
            otherThings[0].SetActive(false);
        }
        else
        {
            otherThings[0].SetActive(true);
            otherThings[1].SetActive(true);
        }


    }

    public void nexttextures()
    {

        // Moving forward hides every skin in the new set, swaps the panels from the previous set,
        // selects skin 0 and shows its price. That skin's ownership flag then picks buy or play.
        // PlayerPrefs.GetInt gives 0 for a skin never saved, so such a skin shows as for sale.
        if (playerNo < playerData.Length - 1)
        {
            playerNo++;
            textureNo = 0;
            for (int i = 0; i < playerData[playerNo].player.Length; i++)
            {
                playerData[playerNo].player[i].SetActive(false);
            }
            PlayerSets[playerNo].SetActive(true);
            TexturePnls[playerNo].SetActive(true);
            PlayerSets[playerNo - 1].SetActive(false);
            TexturePnls[playerNo - 1].SetActive(false);
            playerData[playerNo].player[textureNo].SetActive(true);
            Playerprice.text = playerData[playerNo].prices[textureNo].ToString();
            if (PlayerPrefs.GetInt(playerData[playerNo].player[textureNo].name) == 0)
            {
                buyy.SetActive(true);
                playbtn.SetActive(false);
            }
            if (PlayerPrefs.GetInt(playerData[playerNo].player[textureNo].name) == 1)
            {
                buyy.SetActive(false);
                playbtn.SetActive(true);
            }
        }
    }
    public void bcktextures()
    {

        // Works like nexttextures but steps back one set and hides the following set's panels.
        if (playerNo > 0)
        {
            playerNo--;
            textureNo = 0;
            for (int i = 0; i < playerData[playerNo].player.Length; i++)
            {
                playerData[playerNo].player[i].SetActive(false);
            }
            PlayerSets[playerNo].SetActive(true);
            TexturePnls[playerNo].SetActive(true);
            PlayerSets[playerNo + 1].SetActive(false);
            TexturePnls[playerNo + 1].SetActive(false);
            playerData[playerNo].player[textureNo].SetActive(true);
            Playerprice.text = playerData[playerNo].prices[textureNo].ToString();
            if (PlayerPrefs.GetInt(playerData[playerNo].player[textureNo].name) == 0)
            {
                buyy.SetActive(true);
                playbtn.SetActive(false);
            }
            if (PlayerPrefs.GetInt(playerData[playerNo].player[textureNo].name) == 1)
            {
                buyy.SetActive(false);
                playbtn.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Relies on openbuyy having compared the coins with the price first.
    /// </summary>
    public void buy()
    {
        playbtn.SetActive(true);
        buyy.SetActive(false);
        BuyPnl.SetActive(false);

        PlayerPrefs.SetInt(playerData[playerNo].player[textureNo].name, 1);
        // Spending is done as a negative increase; for example, 800 coins and a price of 500 leave
        // 300.
        SIS.DBManager.IncreaseFunds("coins", -playerData[playerNo].prices[textureNo]);
        scorecount = SIS.DBManager.GetFunds("coins");
    }
    public void play()
    {
        SceneManager.LoadScene("Loading");
    }
    public void openbuyy()
    {
        // scorecount is refreshed from the store every Update, so this compares against the
        // current balance. For example, 300 coins against a 500 price opens the video panel
        // instead.
        if (scorecount >= playerData[playerNo].prices[textureNo])
        {
            buy();
        }
        else
        {
            watchVideoPanel.SetActive(true);
            BuyPnl.SetActive(false);
        }
    }
    public void close()
    {
        watchVideoPanel.SetActive(false);
        // Restores buy or play from the saved ownership flag when the video panel closes.
        buyy.SetActive(PlayerPrefs.GetInt(playerData[playerNo].player[textureNo].name) == 0);
        playbtn.SetActive(PlayerPrefs.GetInt(playerData[playerNo].player[textureNo].name) == 1);
    }
    public void getCoins()
    {
        watchVideoPanel.SetActive(true);
    }
    public void watchVideo()
    {
        ConsoliAds.Instance.LoadRewarded(3);
        ConsoliAds.Instance.ShowRewardedVideo(3);
    }
    /// <summary>
    /// Raised by the ads SDK after a rewarded video finishes. It adds 500 coins to both the local
    /// count and the store, logs a completed progression event named reward500, and loads the next
    /// rewarded ad.
    /// </summary>
    void onRewardedVideoCompleted()
    {

        buyy.SetActive(PlayerPrefs.GetInt(playerData[playerNo].player[textureNo].name) == 0);
        playbtn.SetActive(PlayerPrefs.GetInt(playerData[playerNo].player[textureNo].name) == 1);
        watchVideoPanel.SetActive(false);
        scorecount += 500;
        SIS.DBManager.IncreaseFunds("coins", 500);
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, "Video", "reward" + 500);
        ConsoliAds.Instance.LoadRewarded(3);
    }
    public void NoWatchVideo()
    {
        watchVideoPanel.SetActive(false);
        buyy.SetActive(PlayerPrefs.GetInt(playerData[playerNo].player[textureNo].name) == 0);
        playbtn.SetActive(PlayerPrefs.GetInt(playerData[playerNo].player[textureNo].name) == 1);
    }

    public void GotoHome()
    {
        SceneManager.LoadScene("mainmenu");
    }
    public void openBuyPnl()
    {
        BuyPnl.SetActive(true);
    }

    public void BuyLater()
    {
        BuyPnl.SetActive(false);
        buyy.SetActive(true);
    }

    /// <summary>
    /// x indexes the current set's player and prices arrays. The previous skin is hidden before the
    /// new one is shown, so only one model is visible.
    /// </summary>
    public void ChooseTexture(int x)
    {

        playerData[playerNo].player[textureNo].SetActive(false);
        textureNo = x;
        Playerprice.text = playerData[playerNo].prices[textureNo].ToString();
        playerData[playerNo].player[textureNo].SetActive(true);

        if (PlayerPrefs.GetInt(playerData[playerNo].player[textureNo].name) == 0)
        {
            buyy.SetActive(true);
            playbtn.SetActive(false);
        }
        if (PlayerPrefs.GetInt(playerData[playerNo].player[textureNo].name) == 1)
        {
            buyy.SetActive(false);
            playbtn.SetActive(true);
        }
    }
}
