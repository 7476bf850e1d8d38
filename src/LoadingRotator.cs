using UnityEngine;

public class LoadingRotator : MonoBehaviour
{

    // Update is called once per frame
    void Update()
    {
        // This turns 5 degrees about Z each frame, not scaled by deltaTime.
        transform.Rotate(new Vector3(0f, 0f, 5f));
    }
}
