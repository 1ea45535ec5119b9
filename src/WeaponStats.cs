using UnityEngine;

/// <summary>
/// A weapon asset: the damage range a hit rolls from, and the sprite shown while it is held.
/// </summary>
public class WeaponStats : ScriptableObject
{
    public float damageMin;
    public float damageMax;

    public Sprite image;
}
