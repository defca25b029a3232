/*
 * Inspector-made asset for one song: display name, artist, level, jacket, and the name its music
 * clip and chart file share in Resources.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "SongData",menuName = "楽曲データを作成")]

public class SongData : ScriptableObject
{
    [SerializeField]
    public string songID;
    [SerializeField]
    public string songName;
    [SerializeField]
    public string songMusic;
    [SerializeField]
    public string songArtist;
    [SerializeField]
    public int songLevel;
    [SerializeField]
    public int highScore;
    [SerializeField]
    public Sprite songImage;
}
