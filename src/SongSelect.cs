/*
 * Lets the player pick a song and a gauge mode: Start takes the song index kept on
 * GManager.instance, each arrow key moves the song or the mode with wrap-around, and SongUpdate
 * writes the index back to GManager and refreshes the four texts.
 */
using UnityEngine;
using TMPro;

/// <summary>
/// 選曲画面
/// 上下キーで楽曲、左右キーでゲージの種類を選ぶ
/// </summary>
public class SongSelect : MonoBehaviour
{
    [SerializeField]
    SongDataBase dataBase;

    [SerializeField]
    TextMeshProUGUI title, artistText, levelText, gaugeText;

    int select;

    void Start()
    {
        select = GManager.instance.songID;
        SongUpdate();
    }

    void Update()
    {
        // Up and down wrap around the database, whose order defines the song IDs.
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            // Adding Length - 1 keeps the value non-negative before the modulo: with two songs, up
            // from 0 gives (0 + 1) % 2 = 1.
            select = (select + dataBase.songData.Length - 1) % dataBase.songData.Length;
            SongUpdate();
        }
        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            select = (select + 1) % dataBase.songData.Length;
            SongUpdate();
        }
        // Gauge modes 0, 1 and 2 are the three that Judge handles.
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            // Adding 2 steps back by one: mode 0 goes to 2.
            GManager.instance.gaugeMode = (GManager.instance.gaugeMode + 2) % 3;
            SongUpdate();
        }
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            GManager.instance.gaugeMode = (GManager.instance.gaugeMode + 1) % 3;
            SongUpdate();
        }
    }

    //選択中の楽曲とゲージを表示
    void SongUpdate()
    {
        GManager.instance.songID = select;
        title.text = dataBase.songData[select].songName;
        artistText.text = dataBase.songData[select].songArtist;
        levelText.text = dataBase.songData[select].songLevel.ToString();
        gaugeText.text = GManager.instance.gaugeMode.ToString();
    }
}
