/*
 * Groups player model variants with their prices; the component holds three groups by default.
 */
using UnityEngine;
[System.Serializable]
public class playerSetting
{
    public GameObject[] player;
    public int[] prices;
}
public class InAppPlyersData : MonoBehaviour
{
    public playerSetting[] playerData = new playerSetting[3];


}
