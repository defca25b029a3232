/*
 * Shapes that JsonUtility fills from a chart file: song header values plus one entry per note.
 */
using System;

[Serializable]
public class Data
{
    public string name;
    public int maxBlock;
    public int BPM;
    public int offset;
    public Note[] notes;
}
[Serializable]
public class Note
{
    public int type;
    public int num;
    public int block;
    public int LPB;
}
