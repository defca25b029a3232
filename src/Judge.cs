/*
 * Judges key presses against the upcoming notes in NotesManager's parallel lists and keeps the
 * stats on GManager.instance. Update recolors the gauge and combo text, maps D, F, J, K and the
 * D+F and J+K pairs to lanes 1–4, 0 and 5, and hands the absolute timing error of the matching
 * note to Judgement. Judgement grades it and adjusts score ratio, combo, slash streak and gauge;
 * deleteData then drops the note from the lists and redraws the texts. Update also handles unhit
 * notes, the chart's end and an empty gauge, each ending in a fade and the Result scene.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Judge : MonoBehaviour
{
    /// <summary>
    /// Grade effects indexed by message: 0 excellent, 1 nice, 2 ok, 3 miss for lane notes, and the
    /// same grades four places later for slash notes, so eight entries are needed.
    /// </summary>
    [SerializeField]
    GameObject[] MessageObj;
    [SerializeField]
    NotesManager notesManager;

    [SerializeField]
    TextMeshProUGUI comboText;
    [SerializeField]
    TextMeshProUGUI scoreText;
    [SerializeField]
    TextMeshProUGUI slashRenText;

    [SerializeField]
    GameObject slashMax;

    [SerializeField]
    GameObject finish;
    [SerializeField]
    GameObject clear;
    [SerializeField]
    GameObject fcFinish;
    [SerializeField]
    GameObject aExcFinish;
    [SerializeField]
    GameObject aSlashFinish;

    [SerializeField]
    GameObject noteObj;
    [SerializeField]
    GameObject slashObj;

    [SerializeField]
    AudioSource finishSE;
    [SerializeField]
    AudioClip clearSE;
    [SerializeField]
    AudioClip fullComboSE;
    [SerializeField]
    AudioClip allExcSE;
    

    [SerializeField]
    GameObject hpGaugeObj;
    [SerializeField]
    Slider hpGauge;
    [SerializeField]
    GameObject hpTextObj;
    [SerializeField]
    Image hpImage;

    /// <summary>
    /// Sets the slider's top; startHp and minHp are replaced in Start for gauge modes 0 and 1 and
    /// keep their Inspector values otherwise.
    /// </summary>
    [SerializeField]
    float maxHp;
    [SerializeField]
    float startHp;
    [SerializeField]
    float minHp;

    [SerializeField]
    GameObject fadeOutObj;
    Animation fadeAnimation;

    //AudioSource
    bool finishSEPlayed = false;
    AudioSource audio;
    [SerializeField]
    AudioClip hitSound;
    [SerializeField]
    AudioClip slashSound;

    /// <summary>
    /// Chart time of the last note, measured from song start; it has to be read before judging
    /// begins removing entries.
    /// </summary>
    float endTime;

    // Start is called before the first frame update
    void Start()
    {
        audio = GetComponent<AudioSource>();
        // NotesManager fills NotesTime in OnEnable, which Unity runs before any Start in the
        // scene, so the list is populated here; the chart needs at least one note or the index is
        // −1.
        endTime = notesManager.NotesTime[notesManager.NotesTime.Count - 1];

        fadeAnimation = fadeOutObj.GetComponent<Animation>();

        hpGauge = hpGauge.GetComponent<Slider>();
        hpGauge.maxValue = maxHp;

        // Mode 0 starts full at 100 with a floor of 0; mode 1 starts at 20 with a floor of 1, so
        // its value can never reach the empty-gauge finish at 0; mode 2 only hides the gauge.
        if(GManager.instance.gaugeMode == 0)
        {
            minHp = 0;
            startHp = 100;
        }
        else if(GManager.instance.gaugeMode == 1)
        {
            minHp = 1;
            startHp = 20;
        }
        else if (GManager.instance.gaugeMode == 2)
        {
            hpGaugeObj.SetActive(false);
            hpTextObj.SetActive(false);
        }

        hpGauge.minValue = minHp;
        hpGauge.value = startHp;

    }

    // Update is called once per frame
    void Update()
    {
        // Thresholds: 20 or below shows orange-red in any mode; above 20 up to 80 shows green in
        // mode 1 and blue in mode 0; above 80 shows blue, so exactly 80 in mode 1 stays green
        // because that branch is tested first.
        if (hpGauge.value <= 20)
        {
            hpImage.color = new Color32(255, 69, 0, 255);
            
        }
        else if(hpGauge.value <= 80 && GManager.instance.gaugeMode == 1)
        {
            hpImage.color = new Color32(123, 252, 0, 255);
            
        }
        else if(hpGauge.value <= 80 && GManager.instance.gaugeMode == 0)
        {
            hpImage.color = new Color32(0, 191, 255, 255);
            
        }
        else if(hpGauge.value >= 80)
        {
            hpImage.color = new Color32(0, 191, 255, 255);
            
        }

        // slashRen is capped at 10 in Judgement, so the tint marks a full streak and any lower
        // streak sets the text back to white.
        if(GManager.instance.slashRen==10)
        {
            comboText.color = new Color(1f, 0.7372549f, 0.33333334f, 255f);
        }
        else if (GManager.instance.slashRen <= 10)
        {
            comboText.color = Color.white;
        }

        //スタートしてたら -> 1
        if (GManager.instance.isStart)
        {
            // GetKeyDown is true only on the frame a key goes down, so a pair counts only when
            // both keys land in the same frame. Each block checks index 0 first and falls back to
            // index 1, so a press can hit the second upcoming note when the first lies in another
            // lane; a press matching neither is ignored.
            if (Input.GetKeyDown(KeyCode.D) && Input.GetKeyDown(KeyCode.F))
            {
                if (notesManager.LaneNum.Count > 0 && notesManager.LaneNum[0] == 0)
                {
                    // The error is taken against the note time shifted by the song start: with
                    // StartTime 5.0 and the note at 2.0, a press at Time.time 7.03 gives |7.03 −
                    // 7.0| = 0.03 and grades excellent.
                    Judgement(GetABS(Time.time - (notesManager.NotesTime[0] + GManager.instance.StartTime)), 0);
                }
                else 
                    if (notesManager.LaneNum.Count > 1 && notesManager.LaneNum[1] == 0)
                    {
                        Judgement(GetABS(Time.time - (notesManager.NotesTime[1] + GManager.instance.StartTime)), 1);
                    }
            }
            if (Input.GetKeyDown(KeyCode.J) && Input.GetKeyDown(KeyCode.K))
            {
                if (notesManager.LaneNum.Count > 0 && notesManager.LaneNum[0] == 5)
                {
                    Judgement(GetABS(Time.time - (notesManager.NotesTime[0] + GManager.instance.StartTime)), 0);
                }
                else if (notesManager.LaneNum.Count > 1 && notesManager.LaneNum[1] == 5)
                {
                    Judgement(GetABS(Time.time - (notesManager.NotesTime[1] + GManager.instance.StartTime)), 1);
                }
            }
            if (Input.GetKeyDown(KeyCode.D))
            {
                if (notesManager.LaneNum.Count > 0 && notesManager.LaneNum[0] == 1)
                {
                    Judgement(GetABS(Time.time - (notesManager.NotesTime[0] + GManager.instance.StartTime)), 0);
                }
                else if (notesManager.LaneNum.Count > 1 && notesManager.LaneNum[1] == 1)
                {
                    Judgement(GetABS(Time.time - (notesManager.NotesTime[1] + GManager.instance.StartTime)), 1);
                }
            }
            if (Input.GetKeyDown(KeyCode.F))
            {
                if (notesManager.LaneNum.Count > 0 && notesManager.LaneNum[0] == 2)
                {
                    Judgement(GetABS(Time.time - (notesManager.NotesTime[0] + GManager.instance.StartTime)), 0);
                }
                else if (notesManager.LaneNum.Count > 1 && notesManager.LaneNum[1] == 2)
                {
                    Judgement(GetABS(Time.time - (notesManager.NotesTime[1] + GManager.instance.StartTime)), 1);
                }
            }
            if (Input.GetKeyDown(KeyCode.J))
            {
                if (notesManager.LaneNum.Count > 0 && notesManager.LaneNum[0] == 3)
                {
                    Judgement(GetABS(Time.time - (notesManager.NotesTime[0] + GManager.instance.StartTime)), 0);
                }
                else if (notesManager.LaneNum.Count > 1 && notesManager.LaneNum[1] == 3)
                {
                    Judgement(GetABS(Time.time - (notesManager.NotesTime[1] + GManager.instance.StartTime)), 1);
                }
            }
            if (Input.GetKeyDown(KeyCode.K))
            {
                if (notesManager.LaneNum.Count > 0 && notesManager.LaneNum[0] == 4)
                {
                    Judgement(GetABS(Time.time - (notesManager.NotesTime[0] + GManager.instance.StartTime)), 0);
                }
                else if (notesManager.LaneNum.Count > 1 && notesManager.LaneNum[1] == 4)
                {
                    Judgement(GetABS(Time.time - (notesManager.NotesTime[1] + GManager.instance.StartTime)), 1);
                }
            }
            // Past the last note time, once every note is judged or missed, the finish banner is
            // chosen by priority: all excellent, then no misses and no imperfect slashes, then no
            // misses, then gauge clear, then failed.
            if(Time.time > endTime + GManager.instance.StartTime && notesManager.NotesTime.Count == 0)
            {
                // An excellent on every note means the excellent count equals the chart's note
                // count.
                if(GManager.instance.excelent == notesManager.noteNum)
                {
                    aExcFinish.SetActive(true);
                    if(!finishSEPlayed)
                    {
                        finishSEPlayed = true;
                        finishSE.PlayOneShot(allExcSE);
                    }
                }
                else if(GManager.instance.omg == 0 && GManager.instance.noSlash == 0)
                {
                    aSlashFinish.SetActive(true);
                    if (!finishSEPlayed)
                    {
                        finishSEPlayed = true;
                        finishSE.PlayOneShot(fullComboSE);
                    }
                }
                else if(GManager.instance.omg ==0 && GManager.instance.noSlash >= 1)
                {
                    fcFinish.SetActive(true);
                    if (!finishSEPlayed)
                    {
                        finishSEPlayed = true;
                        finishSE.PlayOneShot(fullComboSE);
                    }
                }
                else if(GManager.instance.gaugeMode == 0 || hpGauge.value >= 80 && GManager.instance.gaugeMode ==1)
                {
                    clear.SetActive(true);
                    if (!finishSEPlayed)
                    {
                        finishSEPlayed = true;
                        finishSE.PlayOneShot(clearSE);
                    }
                }
                else
                {
                    finish.SetActive(true);
                    if (!finishSEPlayed)
                    {
                        finishSEPlayed = true;
                        finishSE.PlayOneShot(clearSE);
                    }
                }
                // This block keeps running every frame after the end, so finishSEPlayed limits
                // each sound to one play, and the return skips the miss and empty-gauge checks
                // below.
                Invoke("ResultScene",3.0f);
                Invoke("endFadeOut",2.0f);
                return;
            }
            // In mode 0 the floor is 0 and the slider clamps there, so misses that drain the gauge
            // land on exactly 0 and end the play early with the failed banner.
            if(hpGauge.value == 0)
            {
                finish.SetActive(true);
                if (!finishSEPlayed)
                {
                    finishSEPlayed = true;
                    finishSE.PlayOneShot(clearSE);
                }
                Invoke("ResultScene", 3.0f);
                Invoke("endFadeOut", 2.0f);
            }
            // A note counts as missed once 0.2 s has passed its time unhit, twice the widest
            // judging window; only index 0 is checked, so several overdue notes are cleared one
            // per frame.
            if (notesManager.NotesTime.Count > 0 && Time.time > notesManager.NotesTime[0] + 0.2f + GManager.instance.StartTime)
            {
                // message runs before deleteData so it can still read the missed note's lane at
                // index 0 to pick a lane or slash effect.
                message(3);
                deleteData(0);
                Debug.Log("omg");

                //ノーツ通過によるゲーム数値の変動-----------------------------
                //Statsの初期化
                GManager.instance.omg++;
                GManager.instance.slashRen =0 ;
                GManager.instance.combo =0;

                // A miss costs 8 in mode 0 and 3 in mode 1; mode 2 leaves the gauge unchanged.
                if(GManager.instance.gaugeMode == 0)
                {
                    hpGauge.value -= 8;
                }
                else if(GManager.instance.gaugeMode == 1)
                {
                    hpGauge.value -= 3;
                }
                slashMax.SetActive(false);
                slashRenText.enabled = true;
            }
        }
    }
    /// <summary>
    /// Invoked 2 s after the finish, one second before ResultScene, so the fade-out animation plays
    /// before the scene changes.
    /// </summary>
    void endFadeOut()
    {
        fadeOutObj.SetActive(true);
        fadeAnimation.Play();
    }

    //Judgement(判定のための時間,当該ノーツ)
    void Judgement(float timeLag, int numOffset)
    {
        //Laneがスラッシュじゃなければ、Hitsoundを再生させる
        if (notesManager.LaneNum[numOffset] == 1 || notesManager.LaneNum[numOffset] == 2 || notesManager.LaneNum[numOffset] == 3 || notesManager.LaneNum[numOffset] == 4)
        {
            audio.PlayOneShot(hitSound);
        }
        //Laneがスラッシュだったら、slashsoundを再生
        else if(notesManager.LaneNum[numOffset] == 0 || notesManager.LaneNum[numOffset] == 5)
        {
            audio.PlayOneShot(slashSound);
            //スラッシュは同時押しが成功しているため、スラッシュゲージに+１
            // A press outside every window judges nothing, so it counts no slash.
            if (timeLag <= 0.1)
            {
                GManager.instance.slashRen++;
                GManager.instance.slash++;
            }
            // The streak is held at 10; reaching it swaps the counter text for the max indicator,
            // and anything lower swaps them back.
            if(GManager.instance.slashRen>=10)
            {
                GManager.instance.slashRen = 10;
                slashRenText.enabled = false;
                slashMax.SetActive(true);
            }
            else if(GManager.instance.slashRen < 10)
            {
                slashMax.SetActive(false);
                slashRenText.enabled = true;
            }
        }

        // Windows on the absolute error: 0.05 s or less is excellent, up to 0.08 nice, up to 0.1
        // ok; a larger error grades nothing and leaves the note for the miss check in Update.
        if (timeLag <= 0.05)
        {
            Debug.Log("Perfect");
            
            message(0, numOffset);
            //スコア計算のためにノーツ数+１
            GManager.instance.ratioScore += 5;

            GManager.instance.excelent ++;

            if(GManager.instance.gaugeMode == 0)
            {
                hpGauge.value += 2;
            }
            else if(GManager.instance.gaugeMode == 1)
            {
                hpGauge.value += 5;
            }
            
            // On a slash excellent the combo grows by the streak, which already includes this hit.
            // While combo is at or above maxCombo the gain is capped at 5 and maxCombo rises with
            // it: streak 3 with both at 10 gives 13 and 13, streak 7 gives 15 and 15. Below
            // maxCombo the full streak is added without the cap.
            if(notesManager.LaneNum[numOffset]==0 || notesManager.LaneNum[numOffset] ==5)
            {
                if(GManager.instance.slashRen == 0 )
                {
                    if(GManager.instance.maxCombo <= GManager.instance.combo)
                    {
                        GManager.instance.combo += 1;
                        GManager.instance.maxCombo += 1;
                    }
                    else
                    {
                        GManager.instance.combo += 1;
                    }
                }
                else if(GManager.instance.maxCombo <= GManager.instance.combo)
                {
                    if(GManager.instance.slashRen <= 5)
                    {
                        GManager.instance.combo += GManager.instance.slashRen;
                        GManager.instance.maxCombo += GManager.instance.slashRen;
                    }
                    else if(GManager.instance.slashRen >= 5)
                    {
                        GManager.instance.combo += 5;
                        GManager.instance.maxCombo += 5;
                    }
                }
                else
                {
                    GManager.instance.combo += GManager.instance.slashRen;
                }

            }
            //もしスラッシュじゃなければ
            else if(notesManager.LaneNum[numOffset] != 0 || notesManager.LaneNum[numOffset] != 5)
            {
                // A lane-note excellent during a full slash streak of 10 adds 2 to the combo
                // instead of 1.
                if(GManager.instance.slashRen == 10)
                {
                    if(GManager.instance.maxCombo <= GManager.instance.combo)
                    {
                        GManager.instance.combo += 2;
                        GManager.instance.maxCombo += 2;
                    }
                    else
                    {
                        GManager.instance.combo += 2;
                    }
                }
                else if(GManager.instance.maxCombo <= GManager.instance.combo)
                {
                    GManager.instance.combo += 1;
                    GManager.instance.maxCombo += 1;
                }
                else
                {
                    GManager.instance.combo += 1;
                }
                
            }
            

            deleteData(numOffset);

        }
        else if (timeLag <= 0.08)
        {
            // Nice adds 0.5 to the gauge in mode 0 and 3 in mode 1, against 2 and 5 for excellent;
            // ok changes no gauge value.
            if(GManager.instance.gaugeMode == 0)
            {
                hpGauge.value += 0.5f;
            }
            else if(GManager.instance.gaugeMode == 1)
            {
                hpGauge.value += 3;
            }
            Debug.Log("nice");
            message(1, numOffset);

            //スコア計算のためにノーツ数+１
            GManager.instance.ratioScore += 3;
            
            GManager.instance.nice++;

            if (GManager.instance.maxCombo <= GManager.instance.combo)
            {
                GManager.instance.combo += 1;
                GManager.instance.maxCombo += 1;
            }
            else
            {
                GManager.instance.combo += 1;
            }

            // A slash judged nice or ok resets the streak and adds to noSlash, which rules out the
            // all-slash finish banner.
            if (notesManager.LaneNum[numOffset] == 0 || notesManager.LaneNum[numOffset] == 5)
            {
                GManager.instance.slashRen=0;
                GManager.instance.noSlash+=1;
                slashMax.SetActive(false);
                slashRenText.enabled = true;
            }

            deleteData(numOffset);
        }
        else if (timeLag <= 0.1)
        {
            Debug.Log("ok");
            message(2, numOffset);

            //スコア計算のためにノーツ数+１
            GManager.instance.ratioScore += 1;

            GManager.instance.ok++;

            if (GManager.instance.maxCombo <= GManager.instance.combo)
            {
                GManager.instance.combo += 1;
                GManager.instance.maxCombo += 1;
            }
            else
            {
                GManager.instance.combo += 1;
            }

            if (notesManager.LaneNum[numOffset] == 0 || notesManager.LaneNum[numOffset] == 5)
            {
                GManager.instance.slashRen=0;
                GManager.instance.noSlash+=1;
                slashMax.SetActive(false);
                slashRenText.enabled = true;
            }

            deleteData(numOffset);
        }

    }

    //楽曲ステータス計算のための絶対値計算
    float GetABS(float num)
    {
        if (num >=0)
        {
            return num;
        }
        return -num;
    }
    //当該ノーツのデータを削除
    void deleteData(int numOffset)
    {
        // The three lists lose the same index together so each index still names one note in all
        // of them; the spawned note objects are not removed here.
        notesManager.NotesTime.RemoveAt(numOffset);
        notesManager.LaneNum.RemoveAt(numOffset);
        notesManager.NoteType.RemoveAt(numOffset);
        
        // Score is the ratio truncated to five decimals and scaled to 1,000,000: ratioScore 37 of
        // maxScore 50 gives 0.74, 74000 after the floor, back to 0.74, then 740000. The floor
        // makes the score move in steps of 10 and reach 1,000,000 only when every note is
        // excellent.
        GManager.instance.score = (int)System.Math.Round(1000000 * System.Math.Floor(GManager.instance.ratioScore / GManager.instance.maxScore * 100000) / 100000);

        comboText.text = GManager.instance.combo.ToString();
        scoreText.text = GManager.instance.score.ToString();
        slashRenText.text = GManager.instance.slashRen.ToString();
    }
    //判定ごとのエフェクト生成
    void message(int judge, int numOffset = 0)
    {
        //slashか否か
        if (notesManager.LaneNum[numOffset] == 1 || notesManager.LaneNum[numOffset] == 2 || notesManager.LaneNum[numOffset] == 3 || notesManager.LaneNum[numOffset] == 4)
        {
            // Lane-note effects use MessageObj[judge]; slash effects use the entry four places
            // later and spawn slightly higher at the same tilt.
            Instantiate(MessageObj[judge], new Vector3(0.0f, 0.75f, 0.8f), Quaternion.Euler(65.0f, 0.0f, 0.0f));
        }
        else if(notesManager.LaneNum[numOffset] == 0 || notesManager.LaneNum[numOffset] == 5)
        {
            Instantiate(MessageObj[judge + 4], new Vector3(0.0f,0.76f, 0.8f), Quaternion.Euler(65.0f, 0.0f, 0.0f));
        }
    }
    void ResultScene()
    {
        SceneManager.LoadScene("Result");
    }
}
