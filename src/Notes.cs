using UnityEngine;

public class Notes : MonoBehaviour
{
    bool start = false;

    //=====Notesの時間と速さの調整=============================

    float NoteSpeed;

    // Start is called before the first frame update
    void Start()
    {
        // Speed is read once at start, so changes made mid-song are ignored.
        NoteSpeed = GManager.instance.noteSpeed;
    }

    // Update is called once per frame
    void Update()
    {
        // start latches true, so notes keep moving even if isStart is later cleared.
        if (GManager.instance.isStart)
        {
            start = true;
        }

        if (start)
        {
            // Units per second. It must match the spawn distance in NotesManager, which is time ×
            // speed, for a note to arrive on time.
            transform.position -= transform.up * Time.deltaTime * NoteSpeed;
        }
    }
}
