using UnityEngine;

/// <summary>
/// Keeps two indices and finds the gameplay and purchase components when the scene starts.
/// </summary>
public class indexinfo : MonoBehaviour
{
    public int Indexno;
    public int Textureno;

    public gameplay gp;

    public inappurchase inapp;
    // Start is called before the first frame update
    void Start()
    {
        gp = FindObjectOfType(typeof(gameplay)) as gameplay;
        inapp = FindObjectOfType(typeof(inappurchase)) as inappurchase;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// This assignment leaves the value as it was.
    /// </summary>
    public void button1()
    {
        Indexno = Indexno;
    }
    public void button2()
    {
        Textureno = Textureno;
    }
}
