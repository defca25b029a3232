/*
 * Shows the end-of-play result screen. When the object is enabled, it copies the score, judgement
 * counts and max combo from the shared GManager.instance into the text fields and activates one
 * rank object chosen by score. Retry (also reached by pressing Space) and BackSelect each show the
 * fade-out, schedule a scene load one second later and meanwhile zero the play counters and the
 * isStart flag on GManager.instance. Both rely on Start having already cached the fade animation.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

/// <summary>
/// リザルト表示
/// </summary>
public class Result : MonoBehaviour
{
    /// <summary>
    /// スコア用テキスト
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI scoreText;
    /// <summary>
    /// EXCELENT用テキスト
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI excText;
    /// <summary>
    /// NICE用テキスト
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI niceText;
    /// <summary>
    /// OK用テキスト
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI okText;
    /// <summary>
    /// OMG用テキスト
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI omgText;
    /// <summary>
    /// スラッシュ用テクスト
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI slashText;
    /// <summary>
    /// 最大コンボ用テキスト
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI maxComboText;
    /// <summary>
    /// ハイスコア用テキスト
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI highScoreText;
    /// <summary>
    /// シーン遷移時に実行されるフェードアウト用オブジェクト
    /// </summary>
    [SerializeField]
    private GameObject fadeOutObj;
    /// <summary>
    /// Fランクオブジェクト
    /// </summary>
    [SerializeField]
    private GameObject rankF;
    /// <summary>
    /// Eランクオブジェクト
    /// </summary>
    [SerializeField]
    private GameObject rankE;
    /// <summary>
    /// Dランクオブジェクト
    /// </summary>
    [SerializeField]
    private GameObject rankD;
    /// <summary>
    /// Cランクオブジェクト
    /// </summary>
    [SerializeField]
    private GameObject rankC;
    /// <summary>
    /// Bランクオブジェクト
    /// </summary>
    [SerializeField]
    private GameObject rankB;
    /// <summary>
    /// Aランクオブジェクト
    /// </summary>
    [SerializeField]
    private GameObject rankA;
    /// <summary>
    /// Sランクオブジェクト
    /// </summary>
    [SerializeField]
    private GameObject rankS;
    /// <summary>
    /// SSランクオブジェクト
    /// </summary>
    [SerializeField]
    private GameObject rankSS;
    /// <summary>
    /// Exランクオブジェクト
    /// </summary>
    [SerializeField]
    private GameObject rankEX;

    private Animation fadeOutAnime;
    private NotesManager notesManager;

    void Start()
    {
        // The fade overlay stays hidden here until a transition begins, so it does not cover the
        // result screen while it is shown.
        fadeOutObj.SetActive(false);
        fadeOutAnime = fadeOutObj.GetComponent<Animation>();
    }

    void Update()
    {
        // Space is a keyboard shortcut for the retry button and goes through the same reset and
        // delayed load.
        if(Input.GetKeyDown(KeyCode.Space))
        {
            Retry();
        }
    }
    //テキスト等をを適用
    void OnEnable()
    {
        // OnEnable runs each time the object becomes active, so these texts show whatever GManager
        // holds at that moment. Retry and BackSelect later clear those values without rewriting
        // the texts, so the old numbers stay visible during the fade.
        scoreText.text = GManager.instance.score.ToString();
        excText.text = GManager.instance.excelent.ToString();
        niceText.text = GManager.instance.nice.ToString();
        okText.text = GManager.instance.ok.ToString();
        omgText.text = GManager.instance.omg.ToString();
        slashText.text = GManager.instance.slash.ToString();
        maxComboText.text = GManager.instance.maxCombo.ToString();
        //ランクをスコアに応じて表示
        if(GManager.instance.score >= 1000000){
            // Thresholds step down by 50000 and the first match wins, so only one rank object is
            // activated. For example, a score of 920000 fails the 1000000 and 950000 checks and
            // activates rankS.
            rankEX.SetActive(true);
        }else if(GManager.instance.score >= 950000){
            rankSS.SetActive(true);
        }else if(GManager.instance.score >= 900000){
            rankS.SetActive(true);
        }else if(GManager.instance.score >= 850000){
            rankA.SetActive(true);
        }else if(GManager.instance.score >= 800000){
            rankB.SetActive(true);
        }else if(GManager.instance.score >= 750000){
            rankC.SetActive(true);
        }else if(GManager.instance.score >= 700000){
            rankD.SetActive(true);
        }else if(GManager.instance.score >= 650000){
            rankE.SetActive(true);
        }else{
            // Reached for every score below 650000, including zero.
            rankF.SetActive(true);
        }
    }
    /// <summary>
    /// リトライ用ボタンを押下
    /// </summary>
    public void Retry()
    {
        fadeOutObj.SetActive(true);
        fadeOutAnime.Play();
        // Invoke finds the method by its string name, so renaming changeSceneGame without updating
        // this string stops the load from happening. The one-second delay gives the fade animation
        // time to play.
        Invoke("changeSceneGame",1f);
        
        //各情報の初期化
        GManager.instance.excelent = 0;
        GManager.instance.nice = 0;
        GManager.instance.ok = 0;
        GManager.instance.omg = 0;
        GManager.instance.maxScore = 0f;
        GManager.instance.ratioScore = 0f;
        GManager.instance.score = 0;
        //リザルト時までコンボが切れていないのでその際にも初期化
        GManager.instance.combo = 0;
        GManager.instance.maxCombo = 0;
        GManager.instance.slashRen = 0;
        GManager.instance.slash = 0;
        GManager.instance.noSlash = 0;

        // All these resets take effect at once, while the fade is still playing, before the
        // delayed load runs.
        GManager.instance.isStart = false;
    }
    /// <summary>
    /// 戻るボタンを押下
    /// </summary>
    public void BackSelect()
    {
        fadeOutObj.SetActive(true);
        fadeOutAnime.Play();
        // Uses the same fade and one-second delay as Retry but targets changeSceneSelect. The
        // reset below mirrors Retry field for field, so a field added to one should be added to
        // the other.
        Invoke("changeSceneSelect",1f);
        
        //各情報の初期化
        GManager.instance.excelent = 0;
        GManager.instance.nice = 0;
        GManager.instance.ok = 0;
        GManager.instance.omg = 0;
        GManager.instance.maxScore = 0f;
        GManager.instance.ratioScore = 0f;
        GManager.instance.score = 0;
        //リザルト時までコンボが切れていないのでその際にも初期化
        GManager.instance.combo = 0;
        GManager.instance.maxCombo = 0;
        GManager.instance.slashRen = 0;
        GManager.instance.slash = 0;
        GManager.instance.noSlash = 0;

        GManager.instance.isStart = false;
    }
    /// <summary>
    /// ゲームシーンへ移動
    /// </summary>
    void changeSceneGame()
    {
        // The scene name must match a scene included in the build settings, or LoadScene fails at
        // runtime.
        SceneManager.LoadScene("Game");
    }
    /// <summary>
    /// 楽曲選択画面へ移動
    /// </summary>
    void changeSceneSelect()
    {
        SceneManager.LoadScene("MusicSelect");
    }
}
