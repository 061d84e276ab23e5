using UnityEngine;

/// <summary>
/// The game's own AI marker for a prey: the prey scripts turn it on near the player and off far away.
/// </summary>
public class ownAI : MonoBehaviour
{
}
