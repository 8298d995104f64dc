// Stand-in for the UnityCar vehicle physics asset: the components on a car that the project reads or tunes.
// Nothing is simulated: a driver (the host or a test) sets the fields, as the physics would each frame.
using UnityEngine;

public class Wheel : MonoBehaviour
{
    // Sideways slip speed of the tyre, m/s.
    public float slipVelo;

    // Stand-in only: whether this wheel touches the ground.
    public bool onGround = true;
}

public class Axles : MonoBehaviour
{
    public Wheel[] allWheels = new Wheel[0];
}

public class CarDynamics : MonoBehaviour
{
    // True when every wheel of the car's Axles is on the ground (and when the car has no wheels to lift).
    public bool AllWheelsOnGround()
    {
        Axles axles = GetComponent<Axles>();
        if (axles == null || axles.allWheels == null)
        {
            return true;
        }
        foreach (Wheel wheel in axles.allWheels)
        {
            if (wheel != null && !wheel.onGround)
            {
                return false;
            }
        }
        return true;
    }
}

public class Drivetrain : MonoBehaviour
{
    // Gear 0 is reverse, 1 neutral, 2 first.
    public float[] gearRatios = { -2.66f, 0f, 2.66f, 1.78f, 1.3f, 1f, 0.74f };
    public int gear = 1;
    public float finalDriveRatio = 3.09f;
    public float maxPower = 210f;
    public float maxTorque = 360f;
    public float maxRPM = 7000f;
    public float rpm;
}

public class CarController : MonoBehaviour
{
    // Driver inputs, 0..1.
    public float throttleInput;
    public float handbrakeInput;

    // True while the car is driving backwards in reverse gear.
    public bool reverse;
}

public class AxisCarController : CarController
{
}
