/*
 * Button handlers that load the song-select scene or the settings scene by name, so both names
 * must be in the build's scene list.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GoGame : MonoBehaviour
{
    //選曲画面に移動させる
    public void GameScene()
    {
        SceneManager.LoadScene("MusicSelect");
    }
    public void Setting()
    {
        SceneManager.LoadScene("Setting");
    }
}
