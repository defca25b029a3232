using UnityEngine;

/// <summary>
/// タップ判定
/// </summary>
public class TapJudge : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// This is public so a UI event can call it. It only writes a log line.
    /// </summary>
    public void onClickAct()
    {
        Debug.Log("Touch!");
    }
}
