using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The friend's score and picture that CanvasManager shows during a run.
/// </summary>
public class SampleFriendScore : MonoBehaviour
{
    public Text friendScore;
    public Image friendAvatar;
}
