/*
 * Shows a loading screen while scene 3 loads in the background, then reveals a tap button whose
 * handler calls LoadLevel(3).
 */
using UnityEngine;
using UnityEngine.UI;
public class loading : MonoBehaviour
{
    public Image im;
    public Text[] tips;
    public GameObject tapbtn;
    public Text loadingtxt;
    public Text taptxt;
    // Start is called before the first frame update
    void Start()
    {
        tapbtn.SetActive(false);
        loadingtxt.gameObject.SetActive(true);
        taptxt.gameObject.SetActive(false);
        Application.LoadLevelAsync(3);
    }

    // Update is called once per frame
    void Update()
    {
        // The bar grows by 0.002 per frame regardless of load progress, passing 0.99 after about
        // 500 frames.
        im.fillAmount += 0.002f;
        if (im.fillAmount > 0.99)
        {
            loadingtxt.gameObject.SetActive(false);
            taptxt.gameObject.SetActive(true);
            tapbtn.SetActive(true);
        }
    }
    public void runscene()
    {
        Application.LoadLevel(3);
    }
}
