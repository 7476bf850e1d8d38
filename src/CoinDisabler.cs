/*
 * Sets the Animator's reset parameter true and added false, the reverse of what CoinCollector and
 * HealthCollector set on pickup.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;

public class CoinDisabler : MonoBehaviour 
{
    void DisableCoin()
    {
        gameObject.GetComponent<Animator>().SetBool("reset", true);
        gameObject.GetComponent<Animator>().SetBool("added", false);
    }
}
