/*
 * Once the public fadeStart flag is set true, activates the fade object on every frame that
 * follows.
 */
using UnityEngine;

public class FadeOutStart : MonoBehaviour
{
    [SerializeField]
    private GameObject fadeOutObj;

    [SerializeField]
    private string scene;
    public bool fadeStart;

    void Update()
    {
        if(fadeStart)
        {
            fadeOutObj.SetActive(true);
        }
    }
}
