using UnityEngine;

public class FadeInB : MonoBehaviour
{
    [SerializeField]
    private GameObject fadeInObj;
    // Start is called before the first frame update
    void Start()
    {
        // Shows the fade object on start, then hides this object after one second.
        FadeInScene();
        Invoke("DisabledFade", 1.0f);
    }
    public void FadeInScene()
    {
        fadeInObj.SetActive(true);
    }

    public void DisabledFade()
    {
        gameObject.SetActive(false);
    }
}
