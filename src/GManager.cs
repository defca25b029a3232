/*
 * Keeps one persistent GManager across scene loads as the shared state of a play: selected song,
 * note speed, timing offset, start flag and the stats that Judge, Notes, NotesManager and
 * MusicManager read and write through the static instance. Awake keeps the first instance and
 * destroys later duplicates, so loading a scene that also holds one does not replace the existing
 * stats. Start loads the player name, note speed and offset from PlayerPrefs.
 */
using System.Globalization;
using UnityEngine;

public class GManager : MonoBehaviour
{
    public static GManager instance; //インスタンス

    [SerializeField]
    NotesManager notesManager;
    NameinputField nameinputField;


    /// <summary>
    /// Set by NotesManager to five points per note, and used in Judge as the divisor for ratioScore
    /// when the displayed score is computed.
    /// </summary>
    public float maxScore = 0;
    public float ratioScore;
    public int songID;
    public float noteSpeed;
    public float offset;

    //楽曲がスタートしてるか否かの判断
    public bool isStart;
    public float StartTime;

    #region stats
    public int combo;
    public int score;
    public int highScore;

    public int slashRen;

    public int excelent;
    public int nice;
    public int ok;
    public int omg;
    public int slash;

    public int maxCombo;
    public int noSlash;

    /// <summary>
    /// Judge treats 0 and 1 as two gauge rule sets with different start, floor, gains and losses,
    /// and 2 as no gauge at all.
    /// </summary>
    public int gaugeMode;
    public string playerName;
    #endregion
    void Start()
    {
        playerName = PlayerPrefs.GetString("UserName","NoName");
        // The settings screen stores whatever was typed, so text that is not a number (read the
        // same on every device) falls back to the default.
        noteSpeed = float.TryParse(PlayerPrefs.GetString("NoteSpeed", "10"), NumberStyles.Float, CultureInfo.InvariantCulture, out float savedSpeed) ? savedSpeed : 10;
        offset = float.TryParse(PlayerPrefs.GetString("Offset","0"), NumberStyles.Float, CultureInfo.InvariantCulture, out float savedOffset) ? savedOffset : 0;

        Debug.Log(playerName);
        Debug.Log(noteSpeed);
        Debug.Log(offset);
    }
    public void Awake()
    {
        // アプリケーション起動時に一度だけ初期化する
        if (instance == null)
        {
            instance = this;
            //シーン遷移しても破棄しない
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }
    void Update()
    {
        // GetKey stays true while the key is held, so the quit call repeats each frame until the
        // application exits; it does nothing in the editor.
        if(Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
}
