/*
 * Fills the settings screen with the user name, note speed and offset stored in PlayerPrefs, and
 * returns to the Title scene after a one-second fade when Escape is pressed.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

/// <summary>
/// 設定用管理スクリプト
/// 設定画面内の文字等を適用
/// 現在設定されている情報をPlayerPrefsより取得
/// シーン移動を担当
/// </summary>
public class SettingManager : MonoBehaviour
{
    /// <summary>
    /// シーン遷移時に実行されるフェードアウト用オブジェクト
    /// </summary>
    [SerializeField]
    private GameObject fadeOutObj;
    /// <summary>
    /// シーン遷移時に実行されるフェードイン用オブジェクト
    /// </summary>
    [SerializeField]
    private GameObject fadeInObj;
    /// <summary>
    /// フェードアウト時に実行されるアニメーション
    /// </summary>
    [SerializeField]
    private Animation fadeOutAnime;
    /// <summary>
    /// 現在のユーザー名
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI currentName;
    /// <summary>
    /// 現在のノーツ速度
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI currentSpeed;
    /// <summary>
    /// 現在の音楽オフセット
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI currentOffset;

    private void Start() {
        // This replaces whatever was assigned to the serialized fadeOutAnime with the Animation
        // found on fadeOutObj.
        fadeOutAnime = fadeOutObj.GetComponent<Animation>();

        //PlayerPrefs情報をテキストに適用
        currentName.text = PlayerPrefs.GetString("UserName","名無し");
        // Speed and offset are read as strings with defaults "10" and "0", so they must be saved
        // with SetString. A value stored with SetInt under the same key would give the default
        // instead.
        currentSpeed.text = PlayerPrefs.GetString("NoteSpeed","10");
        currentOffset.text = PlayerPrefs.GetString("Offset","0");
    }
    void Update()
    {
        //ESCキーを押下した際タイトルシーンへ移動
        if(Input.GetKeyDown (KeyCode.Escape)){
            fadeOutObj.SetActive(true);
            fadeOutAnime.Play();
            // The string must match sceneChange exactly, and the delay lets the fade play before
            // Title loads.
            Invoke("sceneChange",1f);
        }
    }

    /// <summary>
    /// タイトルシーンへ移動
    /// </summary>
    void sceneChange()
    {
        SceneManager.LoadScene("Title");
    }
}
