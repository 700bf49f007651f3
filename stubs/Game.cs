// Stand-in for the game's own types (the host). The game is not rebuilt here: these are plain
// components with the fields and methods the mod reads, writes and patches, set up by whoever
// plays the host's part. Each component starts with neutral values: multipliers at 1.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class CardInfo : MonoBehaviour
{
    public enum Rarity
    {
        Common,
        Uncommon,
        Rare
    }

    public string cardName;
    public string cardDescription;
    public Rarity rarity;
    public CardThemeColor.CardThemeColorType colorTheme;
    public CardInfoStat[] cardStats;
    public GameObject cardArt;
    public GameObject cardBase;
    public bool allowMultiple;
}

public class CardThemeColor
{
    public enum CardThemeColorType
    {
        FirepowerYellow,
        DefensiveBlue,
        EvilPurple
    }
}

/// <summary>
/// One row of a card's stat list.
/// </summary>
public class CardInfoStat
{
    public enum SimpleAmount
    {
        Some,
        lower
    }

    public string stat;
    public string amount;
    public bool positive;
    public SimpleAmount simepleAmount;
}

public class Gun : MonoBehaviour
{
    public float damage = 1f;
    public float attackSpeed = 1f;
    public float reloadTime = 1f;
    public float projectileSpeed = 1f;
    public float projectileSize = 1f;
    public float explodeNearEnemyRange;
    public float explodeNearEnemyDamage;
    public float destroyBulletAfter;
    public int ammo;
    public int numberOfProjectiles = 1;
    public int reflects;
    public int bulletPortal;
    public bool ignoreWalls;
    public GunAmmo gunAmmo;
}

public class GunAmmo : MonoBehaviour
{
    public int maxAmmo = 3;
    public int currentAmmo = 3;
}

public class CharacterStatModifiers : MonoBehaviour
{
    public float movementSpeed = 1f;
    public float health = 1f;
    public float gravity = 1f;
    public float jump = 1f;
}

public class Block : MonoBehaviour
{
    public float cdMultiplier = 1f;
    public CharacterData data;

    /// <summary>
    /// The game's block, which here has nothing of its own to do: the mod's patch runs after it.
    /// Kept out of line so that a patch on it is always reached.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void DoBlockAtPosition(Vector3 position)
    {
    }
}

public class Player : MonoBehaviour
{
    public int playerID;
    public int teamID;
    public CharacterData data;
}

public class CharacterData : MonoBehaviour
{
    public Player player;
    public WeaponHandler weaponHandler;
    public CharacterStatModifiers stats;
    public HealthHandler healthHandler;
    public PlayerVelocity playerVel;
    public Vector3 aimDirection;
    public bool dead;
    public List<CardInfo> currentCards = new List<CardInfo>();
}

public class WeaponHandler : MonoBehaviour
{
    public Gun gun;
}

public class HealthHandler : MonoBehaviour
{
    public float health = 100f;

    public void Heal(float healAmount)
    {
        health += healAmount;
    }

    /// <summary>
    /// Takes the length of the damage vector off the health.
    /// </summary>
    public void CallTakeDamage(Vector2 damage, Vector2 position, GameObject damagingWeapon, Player damagingPlayer, bool lethal)
    {
        health -= damage.magnitude;
    }
}

public class Gravity : MonoBehaviour
{
}

public class PlayerVelocity : MonoBehaviour
{
    public Vector2 velocity;
}

/// <summary>
/// Applies a card's stats to its holder in the game; here ApplyStats only counts its runs.
/// </summary>
public class ApplyCardStats : MonoBehaviour
{
    public int timesApplied;

    public void ApplyStats()
    {
        timesApplied++;
    }
}

public class CardChoice : MonoBehaviour
{
    public static CardChoice instance;

    /// <summary>
    /// The pool the game draws its cards from.
    /// </summary>
    public CardInfo[] cards = Array.Empty<CardInfo>();

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// A random card object from the pool. Kept out of line so that a patch on it is always
    /// reached.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public GameObject GetRanomCard()
    {
        return cards[UnityEngine.Random.Range(0, cards.Length)].gameObject;
    }
}

/// <summary>
/// The bar that shows each team's cards.
/// </summary>
public class CardBarHandler : MonoBehaviour
{
    public static CardBarHandler instance;

    public readonly List<(int teamId, CardInfo card)> bar = new List<(int teamId, CardInfo card)>();

    private void Awake()
    {
        instance = this;
    }

    public void ResetCardBards()
    {
        bar.Clear();
    }

    public void AddCard(int teamId, CardInfo card)
    {
        bar.Add((teamId, card));
    }
}
