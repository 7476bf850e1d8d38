using UnityEngine;

/// <summary>
/// Static flags that outlive scene reloads. SignInPending is true at launch, so SocialManager signs in once per launch.
/// </summary>
public class UseGetterSetter : MonoBehaviour
{
    public static bool SignInPending = true;
}
