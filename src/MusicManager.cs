/*
 * Looks up the selected song, loads its clip from Resources/Musics, plays the fade-in, and 1.5 s
 * later starts the music while setting GManager's isStart and StartTime. Judge measures note times
 * from that StartTime and Notes start moving on isStart, so music and notes share one start
 * moment.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour
{
    [SerializeField]
    SongDataBase dataBase;

    //AudioClip
    AudioSource audio;
    AudioClip Music;
    string songMusic;
    bool played;

    [SerializeField]
    GameObject fadeInPanel;
    Animation fadeInAnime;

    [SerializeField]
    private float StartTime;
    // Start is called before the first frame update
    void Start()
    {
        songMusic = dataBase.songData[GManager.instance.songID].songMusic;

        audio = GetComponent<AudioSource>();
        Music = (AudioClip)Resources.Load("Musics/" + songMusic);

        played = false;

        fadeInAnime = fadeInPanel.GetComponent<Animation>();
        fadeInPanel.SetActive(true);
        fadeInAnime.Play();


        Invoke("MusicStart", 1.5f);

    }

    private void MusicStart()
    {
        GManager.instance.isStart = true;
        GManager.instance.StartTime = Time.time;

        played = true;

        audio.PlayOneShot(Music);
    }
}
