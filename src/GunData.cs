using UnityEngine;
using UnityEngine.UI;

// serialisable - updatable in unity inspector
[System.Serializable]
public class GunData {

    // serialise fields
    public string name;
    /// <summary>
    /// The name above is the key FindGun matches on. A default GunData has unlocked false, so
    /// ChangeGun ignores it.
    /// </summary>
    public string actualName;
    public int maxAmmo;
    public Color colour;
    public int currentAmmo;
    public bool unlocked;
    public Sprite activeSprite;
    public Sprite inactiveSprite;
    public Image imageUI;
    public BulletData bullets;

    public void DecreaseAmmo () {

        // take away an ammunition
        currentAmmo--;
    }

    public void Unlock () {
        // unlock the gun
        unlocked = true;
    }

}
