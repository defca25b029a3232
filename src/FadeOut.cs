/*
 * Hides the fade-out overlay at start; FadeOutScene shows it and loads the Inspector-named scene
 * one second later, leaving time for the overlay to animate.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FadeOut : MonoBehaviour
{
    [SerializeField]
    private GameObject fadeOutObj;

    [SerializeField]
    private string scene;
    // Start is called before the first frame update
    void Start()
    {
        fadeOutObj.SetActive(false);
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
