// Stand-in for the first-person weapons kit's WeaponPickup and WeaponBehavior: weapons are the children of the
// player's weapons object, weapon n at child n (as WeaponsToActive maps them); picking one up marks it owned.
using UnityEngine;

/// <summary>One weapon the player can carry.</summary>
public class WeaponBehavior : MonoBehaviour
{
    /// <summary>Whether the player owns this weapon.</summary>
    public bool haveWeapon;
}

/// <summary>Gives the player the weapon numbered weaponNumber.</summary>
public class WeaponPickup : MonoBehaviour
{
    public int weaponNumber;

    /// <summary>Marks weapon weaponNumber owned: child weaponNumber of the object holding the weapons.</summary>
    public void PickUpItem()
    {
        WeaponBehavior anyWeapon = FindObjectOfType<WeaponBehavior>();
        anyWeapon.transform.parent.GetChild(weaponNumber).GetComponent<WeaponBehavior>().haveWeapon = true;
    }
}
