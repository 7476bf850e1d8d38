using UnityEngine;

public class MoveForward : MonoBehaviorHelper {
    public int speedCheck = 0;
    public float sensitivity = 1;
    void Start()
    {
        // Start overrides any inspector value, so the base speed is always 4.
        sensitivity = 4f;
        // The base speed that SpeedReset restores after a slow or fast tile.
        PlayerPrefs.SetFloat("Speed", sensitivity);
    }


    // Update is called once per frame
    void Update()
    {
        if (player.isGameOver)
        {
            return;
        }

        // This moves along local forward at sensitivity units per second, independent of frame
        // rate.
        transform.Translate(Vector3.forward * sensitivity  * Time.deltaTime);
    }
}
