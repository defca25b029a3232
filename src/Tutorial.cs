using UnityEngine;

/// <summary>
/// チュートリアル表示と初回起動判定
/// </summary>
public class Tutorial : MonoBehaviour
{
    /// <summary>
    /// チュートリアル表示用オブジェクト.飛ばす/次へ/終わるのボタンで表示を行う
    /// </summary>
    [SerializeField]
    private GameObject[] display;
    /// <summary>
    /// 「飛ばす」ボタン用オブジェクト
    /// </summary>
    [SerializeField]
    private GameObject skip;
    /// <summary>
    /// 「次へ」ボタン用オブジェクト
    /// </summary>
    [SerializeField]
    private GameObject next;
    /// <summary>
    /// 「終わる」ボタン用オブジェクト
    /// </summary>
    [SerializeField]
    private GameObject end;
    /// <summary>
    /// 全要素を管轄する親オブジェクト
    /// </summary>
    [SerializeField]
    private GameObject tutorialObj;
    /// <summary>
    /// チュートリアルが終了したか
    /// </summary>
    public bool isTutorialEnd;
    /// <summary>
    /// 表示状況を順番通りにするためのカウント
    /// </summary>
    public int count;
    public int isTutorialDisp;

    void Start()
    {
        // 0 is also the value when the key was never saved, so the first launch shows the
        // tutorial. Only notDisp writes 1.
        isTutorialDisp = PlayerPrefs.GetInt("isDisp",0);

        if(isTutorialDisp == 0)
        {
            tutorialObj.SetActive(true);
        }else{
            tutorialObj.SetActive(false);
        }
    }
    /// <summary>
    /// 次回から表示しない
    /// </summary>
    public void notDisp(){
        // This only affects later launches and leaves the current tutorial open.
        PlayerPrefs.SetInt("isDisp", 1);
    }

    /// <summary>
    /// 「次へ」ボタンが押された時、次表示へ変更
    /// </summary>
    public void ClickButon(){
        // count starts at 0, so display[0] must be the page visible at start. Going past the last
        // index throws.
        display[count].SetActive(false);
        count++;
        display[count].SetActive(true);

        // For example, with 5 pages the end button replaces skip and next when display[4] is
        // shown.
        if(count == display.Length-1){
            skip.SetActive(false);
            next.SetActive(false);
            end.SetActive(true);
        }
    }
    /// <summary>
    /// 「飛ばす」「終わる」ボタンが押された時、チュートリアルを終了
    /// 表示系を非表示にし、isTutorialEndをtrueにする
    /// </summary>
    public void EndButton(){
        // Both skip and end call this, and it hides the whole parent at once.
        tutorialObj.SetActive(false);
        isTutorialEnd = true;
    }
}
