using UnityEngine;

public class DisabledPanel : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Hides this panel one second after the scene starts.
        Invoke("disabledPanel",1.0f);
    }
    void disabledPanel()
    {
        gameObject.SetActive(false);
    }
}
