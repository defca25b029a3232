/*
 * Hides the fade overlay at start; FadeInScene shows it and loads the Inspector-named scene one
 * second later, so the overlay has time to play.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FadeIn : MonoBehaviour
{
    [SerializeField]
    private GameObject fadeInObj;

    [SerializeField]
    private string scene;
    // Start is called before the first frame update
    void Start()
    {
        fadeInObj.SetActive(false);
    }
    public void FadeInScene()
    {
        Invoke("Scene", 1.0f);
        fadeInObj.SetActive(true);
    }

    public void Scene()
    {
        SceneManager.LoadScene(scene);
    }
}
