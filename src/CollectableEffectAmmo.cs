/*
 * An ammo pickup: on hit it asks the car's WeaponManager to refill ammount, naming the weapon or
 * passing null when none is set, then calls PreFinish.
 */
using UnityEngine.Networking;
using UnityEngine;

public class CollectableEffectAmmo : CollectableEffect
{
    public Weapon weapon;
    public int ammount = 1;

    public override CollectableEffect.CollectableType GetCollectableType()
    {
        return CollectableType.Ammo;
    }

    public override void Hit(GameObject car)
    {
        car.GetComponent<WeaponManager>().Refill(weapon != null ? weapon.name : null, ammount);
        PreFinish();
    }
}
