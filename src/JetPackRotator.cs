using UnityEngine;

public class JetPackRotator : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // This turns 5 degrees about Y each frame, not scaled by deltaTime.
        transform.Rotate(new Vector3(0f, 5f, 0f));
    }
}
