/*
 * Handles the main menu. It starts the ad SDK and an analytics session, loads the inaap scene to
 * play, toggles sound and runs the exit flow. ExitGame hides the menu behind a rate prompt and
 * disables its buttons. noRate or rateNow then open the quit prompt, where YesPress ends the
 * session and quits and NoPress brings the menu back.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GameAnalyticsSDK;

public class guimenu : MonoBehaviour
{

    public GameObject Mainmenu;
    public GameObject quitMenu;
    public Button play;

    
    public Button more;
  
    public Button rate;
    public Button volumeBtn;
    public Button exit;
    public GameObject rateUs;
  
    Color col;
    int i = 0;
    int j = 0;
    int sky;
    /// <summary>
    /// Running count of seconds that starts at 200; Update uses it to step i once per even-numbered
    /// second.
    /// </summary>
    public float myTimer = 200;
    bool skybox = true;
    
    // Use this for initialization
    void Start()
    {
        Time.timeScale = 1;
        play = play.GetComponent<Button>();
        more = more.GetComponent<Button>();
        rate = rate.GetComponent<Button>();
        exit = exit.GetComponent<Button>();
        quitMenu.SetActive(false);
        rateUs.SetActive(false);
        volumeBtn = volumeBtn.GetComponent<Button>();
        ConsoliAds.Instance.initialize(true);
        GameAnalytics.Initialize();
        GameAnalytics.StartSession();

    }

    public void PlayGame()
    {
        SceneManager.LoadScene("inaap");
    }
    /// <summary>
    /// j latches so i grows only once per even second. At 200 i becomes 1, at 201 j resets, and at
    /// 202 i becomes 2. When i reaches 4 it wraps to 0, so i cycles 1, 2, 3, 0.
    /// </summary>
    void Update()
    {
        myTimer += Time.deltaTime;
        int num = Mathf.FloorToInt(myTimer);
        if (num % 2 == 0)
        {
            if(j==0)
            {
                i++;
                j = 1;
            }
            if (i == 4)
            {
                i = 0;
            }
        }
        if (num % 2 != 0)
        {
            j = 0;
        }


    }
    /// <summary>
    /// Mutes all audio when volume is above zero, otherwise sets full volume, and swaps the button
    /// sprite loaded from Resources to match.
    /// </summary>
    public void triggerAudio()
    {

        if (AudioListener.volume > 0)
        {
            AudioListener.volume = 0;
            volumeBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("off");
        }
        else
        {
            AudioListener.volume = 1;
            volumeBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("on");
        }

    }
    /// <summary>
    /// Hides the menu and shows the rate prompt. The buttons stay disabled until NoPress or ok
    /// enables them again.
    /// </summary>
    public void ExitGame()
    {

        Mainmenu.SetActive(false);
        rateUs.SetActive(true);
        play.enabled = false;
        rate.enabled = false;
        more.enabled = false;
        exit.enabled = false;
        volumeBtn.enabled = false;

    }

    public void NoPress()

    {

        quitMenu.SetActive(false);
        Mainmenu.SetActive(true);
        play.enabled = true;
        rate.enabled = true;
        more.enabled = true;
        volumeBtn.enabled = true;
        exit.enabled = true;

    }
    public void YesPress()
    {
        GameAnalytics.EndSession();
        Application.Quit();
    }
    public void rateWindow()
    {
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Rate, "Rate", "Yes");
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.snakegame");
    }

    public void moreApps()
    {

        Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
    }

    public void noRate()
    {

        Mainmenu.SetActive(false);
        rateUs.SetActive(false);
        quitMenu.SetActive(true);
    }

    public void rateNow()
    {

        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Rate, "Rate", "Yes");
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.snakegame");
        rateUs.SetActive(false);
        quitMenu.SetActive(true);
    }

    /// <summary>
    /// Enables the menu buttons again without changing which panels are shown.
    /// </summary>
    public void ok()
    {

        play.enabled = true;
        rate.enabled = true;
        more.enabled = true;

        volumeBtn.enabled = true;
        exit.enabled = true;

    }
}
