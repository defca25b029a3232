/*
 * Shows the fade-out overlay as soon as the object starts and loads the Inspector-named scene one
 * second later, with no call from elsewhere.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FadeOutB : MonoBehaviour
{
    [SerializeField]
    private GameObject fadeOutObj;

    [SerializeField]
    private string scene;
    // Start is called before the first frame update
    void Start()
    {
        FadeOutScene();
    }
    public void FadeOutScene()
    {
        Invoke("Scene", 1.0f);
        fadeOutObj.SetActive(true);
    }

    public void Scene()
    {
        SceneManager.LoadScene(scene);
    }
}
