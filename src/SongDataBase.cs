/*
 * Asset listing the songs; GManager.instance.songID indexes into songData.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "SongDataBase",menuName = "楽曲データベースを作成")]

public class SongDataBase : ScriptableObject
{
    [SerializeField]
    public SongData[]songData;
}
