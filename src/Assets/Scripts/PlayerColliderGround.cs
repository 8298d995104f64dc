using UnityEngine;
using XInputDotNetPure;

/// <summary>
/// Only logs landings on the collider under the car.
/// </summary>
public class PlayerColliderGround : MonoBehaviour
{
    //collisions with extra collider below player to detect landing
    void OnCollisionEnter(Collision other)
    {
        print("hit ground");
    }
}
