/*
 * Loads the selected song's chart and turns it into parallel lists that Judge consumes: NotesTime,
 * LaneNum and NoteType share one index per note, in chart order. Awake fills title, artist, level
 * and jacket from the song database; OnEnable then reads note speed, parses the JSON from
 * Resources, sets GManager's maxScore and spawns a lane note or slash object for each entry at a
 * distance of its time times the speed. Judge removes entries from the front as notes are hit or
 * missed.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
public class NotesManager : MonoBehaviour
{

    /// <summary>
    /// Lane per note: 1 to 4 are the D, F, J and K lanes, 0 and 5 the two slash lanes.
    /// </summary>
    public List<int> LaneNum = new List<int>();
    public List<int> NoteType = new List<int>();
    public List<float> NotesTime = new List<float>();
    /// <summary>
    /// Spawned objects are kept in two lists by kind, so their indices do not line up with
    /// NotesTime.
    /// </summary>
    public List<GameObject> NotesObj = new List<GameObject>();
    public List<GameObject> SlashObj = new List<GameObject>();

    /// <summary>
    /// Compared in Judge against the excellent count to decide the all-excellent finish.
    /// </summary>
    public int noteNum;  // ノーツ数

    // 楽曲名
    public string songName;
    public string songMusic;
    public string artistName;
    public int songLevel;

    //SongSelect script のデータを取得
    SongSelect songSelect;
    int select;

    public int id;

    [SerializeField]
    float NotesSpeed;

    [SerializeField]
    GameObject noteObj;
    [SerializeField]
    GameObject slashObj;

    [SerializeField]
    TextMeshProUGUI title, levelText, artistText;

    [SerializeField]
    Image jacket;

    //=====どの楽曲が選択されているか＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝
    [SerializeField]
    SongDataBase dataBase;


    /// <summary>
    /// Unity runs this after Awake on the same object; it needs GManager.instance to exist and
    /// songID to index a valid database entry.
    /// </summary>
    void OnEnable()
    {
        Debug.Log(GManager.instance.isStart);
        NotesSpeed = GManager.instance.noteSpeed;

        noteNum = 0;

        songMusic = dataBase.songData[GManager.instance.songID].songMusic;
        //jsonファイル
        Load(songMusic);
    }

    private void Awake()
    {
        //タイトル・アーティスト名取得
        
        songName = dataBase.songData[GManager.instance.songID].songName;
        artistName = dataBase.songData[GManager.instance.songID].songArtist;
        levelText.text = System.Convert.ToString(dataBase.songData[GManager.instance.songID].songLevel);
        jacket.sprite = dataBase.songData[GManager.instance.songID].songImage;

        title.text = songName;
        artistText.text = artistName;

        //レベル20は赤色で表示
        if(dataBase.songData[GManager.instance.songID].songLevel == 20)
        {
            levelText.color = Color.red;
        }
    }
   
    void Load(string songMusic)
    {
        //jsonファイル パース
        string inputJson = Resources.Load<TextAsset>(songMusic).ToString();//jsonファイル取得

        // The chart asset is loaded under the songMusic name itself, while MusicManager loads the
        // clip from Musics/ under the same name, so both files share it.
        Data input = JsonUtility.FromJson<Data>(inputJson);//jsonファイルを型に合わせて取得
        noteNum = input.notes.Length;

        // Five points per note matches an excellent in Judge, so ratioScore equals maxScore only
        // on an all-excellent run.
        GManager.instance.maxScore = noteNum * 5;

        for (int i = 0; i < input.notes.Length; i++)
        {
            //楽曲とノーツを同時に再生させるためのオフセット
            //楽曲を基準要素としてノーツの出てくるタイミングを調整
            float timer = 60f / (input.BPM * input.notes[i].LPB) * input.notes[i].LPB * input.notes[i].num / input.notes[i].LPB + input.offset*0.01f + (float.TryParse(PlayerPrefs.GetString("Offset","0"), NumberStyles.Float, CultureInfo.InvariantCulture, out float savedOffset) ? savedOffset : 0);
            // The time reduces to 60 × num / (BPM × LPB) seconds plus the chart offset in
            // hundredths and the saved offset: BPM 120, LPB 4, num 8, offset 5 and saved 0 give
            // 1.0 + 0.05 = 1.05 s.
            NotesTime.Add(timer);

            LaneNum.Add(input.notes[i].block);

            NoteType.Add(input.notes[i].type);

            // Rotated 90° about x, a spawned object's up axis points along +z, so Notes moves it
            // toward z 0 at the same speed and it arrives at its time after the start: 1.05 s at
            // speed 10 spawns at z 10.5.
            float notesPos = NotesTime[i] * NotesSpeed;

            //1.スラッシュ以外のSpawn
            //メモリ1が最初の4レーンの左端(D)
            if (input.notes[i].block == 1)
            {
                // x = block − 2.5 places lanes 1 to 4 at −1.5, −0.5, 0.5 and 1.5.
                NotesObj.Add(Instantiate(noteObj, new Vector3(input.notes[i].block - 2.5f, 0.6f, notesPos), Quaternion.Euler(90f, 0f, 0f)));
            }
            //メモリ2が最初の４レーンで左から２(F)
            if (input.notes[i].block == 2)
            {
                NotesObj.Add(Instantiate(noteObj, new Vector3(input.notes[i].block - 2.5f, 0.6f, notesPos), Quaternion.Euler(90f, 0f, 0f)));
            }
            //メモリ3が最初の４レーンで左から３(J)
            if (input.notes[i].block == 3)
            {
                NotesObj.Add(Instantiate(noteObj, new Vector3(input.notes[i].block - 2.5f, 0.6f, notesPos), Quaternion.Euler(90f, 0f, 0f)));
            }
            //メモリ4が最初の４レーンで一番右(K)
            if (input.notes[i].block == 4)
            {
                NotesObj.Add(Instantiate(noteObj, new Vector3(input.notes[i].block - 2.5f, 0.6f, notesPos), Quaternion.Euler(90f, 0f, 0f)));
            }
            //メモリ0は左スラッシュ
            if (input.notes[i].block == 0)
            {
                // Slash x is 0 − 1 = −1 here and 5 − 4 = 1 below, centered over the D/F and J/K
                // lane pairs.
                SlashObj.Add(Instantiate(slashObj, new Vector3(input.notes[i].block - 1f, 0.6f, notesPos), Quaternion.Euler(90f, 0f, 0f)));
            }
            //メモリ5は右スラッシュ
            if (input.notes[i].block == 5)
            {
                SlashObj.Add(Instantiate(slashObj, new Vector3(input.notes[i].block - 4.0f, 0.6f, notesPos), Quaternion.Euler(90f, 0f, 0f)));
            }


        }
    }
}
