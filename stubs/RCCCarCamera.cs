// Plain stand-in for the car-controller package's follow camera (RCCCarCamera): it keeps the target,
// distance and height that the scripts set; nothing is rendered here.
using UnityEngine;

public class RCCCarCamera : MonoBehaviour
{
    public Transform playerCar;
    public float distance, height;
}
