using UnityEngine;
using System.Collections;

/// <summary>
/// On every tile prefab. Brings a new tile up into the place SpawnCube gave it.
/// </summary>
public class AnimationCube : MonoBehaviour
{
    public float riseHeight = 3f;
    public float riseTime = 0.3f;

    public void DoPosition()
    {
        StartCoroutine(Rise(transform.position));
    }

    IEnumerator Rise(Vector3 target)
    {
        Vector3 start = target - new Vector3(0f, riseHeight, 0f);
        float timer = 0;
        while (timer < riseTime)
        {
            transform.position = Vector3.Lerp(start, target, timer / riseTime);
            timer += Time.deltaTime;
            yield return null;
        }
        // Ends exactly where SpawnCube put the tile.
        transform.position = target;
    }
}
