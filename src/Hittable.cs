using UnityEngine;

/// <summary>
/// Anything a weapon can hit; the hitter is the object holding the weapon.
/// </summary>
public interface Hittable
{
    void Hit(Weapon weapon, GameObject hitter);
}
