using UnityEngine;

/// <summary>
/// The den's trigger: denEntrance is true while the Player-tagged collider is inside it.
/// </summary>
public class enterINDen : MonoBehaviour
{
    public static bool denEntrance;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            denEntrance = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            denEntrance = false;
        }
    }
}
