using UnityEngine;

/// <summary>
/// The game's own patrol for a prey; Run is set while the player is close.
/// </summary>
public class ownPatrollingAi : MonoBehaviour
{
    public bool Run;
}
