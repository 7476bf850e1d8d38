using UnityEngine;

/// <summary>
/// Static flags that outlive scene reloads. Ship is true at launch, so SocialManager signs in once per launch.
/// </summary>
public class UseGetterSetter : MonoBehaviour
{
    public static bool Ship = true;
}
