// Stand-in for the outside first-person kit: only the members that the game's scripts call.
// Weapons hold ammo and reload; nothing moves, aims or shoots.
using System;
using UnityEngine;

public class WeaponBehavior : MonoBehaviour
{
    public bool haveWeapon;
    public int ammo;
    public int bulletsLeft;
    public int bulletsPerClip;

    /// <summary>Refills the clip from the spare ammo, as far as the ammo lasts.</summary>
    public void WeaponReload()
    {
        int taken = Math.Min(bulletsPerClip - bulletsLeft, ammo);
        bulletsLeft += taken;
        ammo -= taken;
    }
}

public class PlayerWeapons : MonoBehaviour
{
    public int firstWeapon;
    public WeaponBehavior CurrentWeaponBehaviorComponent;

    // The weapons are the children of this object, in slot order.
    void Start()
    {
        CurrentWeaponBehaviorComponent = transform.GetChild(firstWeapon).GetComponent<WeaponBehavior>();
    }
}

public class FPSPlayer : MonoBehaviour
{
    public bool autoFire;
    public float hitPoints = 100;
    public bool regenerateHealth;
    public GameObject painFadeObj;
    public GameObject crosshairUiObj;
    public GameObject hitmarkerUiObj;
}

public class AI : MonoBehaviour
{
    public float pickNextDestDist;
}
