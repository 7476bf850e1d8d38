using UnityEngine;

/// <summary>
/// On the prize wheel's pointer. Stores the label (the segment's name) of each wheel segment whose trigger passes
/// under it, so SpinWheel pays out the segment the wheel stops on.
/// </summary>
public class WheelPointer : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        PlayerPrefs.SetString("WheelValue", other.gameObject.name);
    }
}
