/*
 * Spins the pack 5 degrees about Y per frame, like CoinRotator.
 */
using UnityEngine;

public class HealthPackRotator : MonoBehaviour {

    void Start()
    {

    }

    void Update()
    {
        transform.Rotate(new Vector3(0, 5f, 0));
    }
}
