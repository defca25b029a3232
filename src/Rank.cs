/*
 * A component with an empty Update, so it has no effect while attached.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class Rank : MonoBehaviour
{
    void Update()
    {
    }
}
