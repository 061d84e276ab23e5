// Stand-ins for outside editor and gameplay kits: AdvancedInspector's Separator attribute, the
// bl_MiniMap minimap (it draws nothing) and the RPG kit's components, whose combat and AI are not
// rebuilt: they hold the fields that the game's scripts read and set.
using System;
using UnityEngine;

namespace AdvancedInspector
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SeparatorAttribute : Attribute
    {
        public SeparatorAttribute(string title) { }
    }
}

public class bl_MiniMap : MonoBehaviour
{
    public Transform Target;
}

public class StatusC : MonoBehaviour
{
    public int maxHealth = 100;
    public int maxMana = 100;
    public int health = 100;
    public int mana = 100;
    public bool dead;

    /// <summary>Raises health and mana by the amounts, up to their max.</summary>
    public void Heal(int hp, int mp)
    {
        health = Math.Min(health + hp, maxHealth);
        mana = Math.Min(mana + mp, maxMana);
    }
}

public class AIsetC : MonoBehaviour
{
    public Transform followTarget;
}

public class PatrollingAiC : MonoBehaviour
{
    public bool Run;
}

public class AIfriendC : MonoBehaviour { }

public class PlayerAnimationC : MonoBehaviour { }
