/*
 * Raises a car's top speed for a limited time as a power-up. Hit scales the car controller's
 * m_Topspeed and remembers the old value; FixedUpdate then counts lifetime down and restores it.
 */
using UnityEngine;
using UnityStandardAssets.Vehicles.Car;

public class CollectableEffectMaxSpeed : CollectableEffect
{
    GameObject car;
    float oldMaxSpeed;
    public float maxSpeedMultiplier = 1f;
    public float lifetime = 5f;

    public override CollectableEffect.CollectableType GetCollectableType()
    {
        return CollectableEffect.CollectableType.PowerUp;
    }

    public override void Hit(GameObject car)
    {
        this.car = car;
        // Example: a top speed of 150 with a multiplier of 1.5 becomes 225, then returns to 150
        // once lifetime runs out.
        oldMaxSpeed = this.car.GetComponent<UnityStandardAssets.Vehicles.Car.CarController>().m_Topspeed;
        this.car.GetComponent<UnityStandardAssets.Vehicles.Car.CarController>().m_Topspeed = oldMaxSpeed * maxSpeedMultiplier;
    }

    public void FixedUpdate()
    {
        if (car)
        {
            // The countdown only starts after Hit has set car, so an unused collectable keeps its
            // full lifetime.
            lifetime -= Time.fixedDeltaTime;
            if(lifetime <= 0)
            {
                car.GetComponent<UnityStandardAssets.Vehicles.Car.CarController>().m_Topspeed = oldMaxSpeed;
                PreFinish();
            }
        }
    }
}
