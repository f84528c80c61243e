/*
 * Drives the result screen. Awake records a new high score and picks a row of the distance table
 * from this run's score; that row sets the background sprite, the enemy's reaction name and any
 * special effects. Start updates the rank, shows the new-record marker and the banner, and swaps
 * the harisen using the old rank. Update counts the shown distance up to the score over co_max
 * seconds and starts the enemy landing near the end. It then shows the exact score and, after a
 * delay, the button canvas, sometimes with an interstitial ad.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ResultScript : SE_Inheritance
{
    public GameObject enemy;//相手のオブジェクト

    public GameObject btn_canvas;//ボタン諸々が表示される大元のキャンバス

    public GameObject _new;//新記録の表示

    public GameObject BG;//背景のオブジェクト
    public GameObject skip;//スキップボタン

    public GameObject inseki_Eff;//隕石特殊背景用のエフェクト

    public GameObject belt;//背景にベルトコンベアを追加
    public GameObject cake;//同

    public GameObject deepsea_Eff;//深海特殊背景用のエフェクト tag;sea_eff

    public GameObject harisen;//設置済みのはりせん（対応した武器があればそれが入る）

    public Text dist_text;
    public Text prev_dist_text;

    private Animator anim;
    private Animator canvas_anim;//表示用のコルーチン作ったので、そことは別で作りました

    public GameObject canvas_anim_pc;

    JsonSave_Load save;
    FileLoad sys;
    AdMob ad;
    RankUPScript rank;
    /// <summary>
    /// Rank before this result's RankUP. The harisen swap and the rank-up call in Update compare it
    /// with the new rank.
    /// </summary>
    private int prevRank;
    

    /// <summary>
    /// Seconds spent counting; once this passes co_max, Update leaves the counting phase.
    /// </summary>
    private float count;
    /// <summary>
    /// Distance added per second, so total reaches the score after co_max seconds.
    /// </summary>
    private float distframe;
    private bool btn_display;
    private bool enemyanime;

    private float dist;
    private float total;

    private float co_max = 1.2f;//カウントコルーチンの秒数
    private bool finishCoroutine = true;


    protected override void Awake()
    {
        base.Awake();
        save = GameObject.Find("Singleton/SaveLoadManager").GetComponent<JsonSave_Load>();

        //新記録かどうか判定
        if (save.nowscore > save.data.score)
        {
            // Only a strictly higher score counts as a record; a tie changes neither the stored
            // score nor newflg.
            save.data.score = save.nowscore;
            save.newflg = true;
        }

        sys = GameObject.Find("Singleton/SystemManager").GetComponent<FileLoad>();
        rank = btn_canvas.GetComponent<RankUPScript>();

        // Row 0 is skipped. With ascending thresholds in column 1, row is the last row reached:
        // thresholds 0, 100, 500 with a score of 250 give row 2. int.Parse throws on a non-numeric
        // cell.
        int row = 0;
        for (int i = 1; i < sys.dist.filedata.GetLength(0); i++)
        {
            if (save.nowscore >= int.Parse(sys.dist.filedata[i, 1]))
            {
                row++;
            }
        }

        Sprite bgsprite = Resources.Load<Sprite>("resultBG/" + sys.dist.filedata[row, 0]);
        BG.GetComponent<SpriteRenderer>().sprite = bgsprite;

        // SetEnemyAnime reads this name later to choose the landing trigger.
        enemy.GetComponent<Re_EnemyScript>().reaction_name = sys.dist.filedata[row, 0];
        
        //背景が隕石になっていたら、隕石エフェクト再生。深海と同じようなギミック
        if (sys.dist.filedata[row, 0] == "result_BG_meteorite")
        {
            inseki_Eff.SetActive(true);
        }

        //ベルトコンベア
        if (sys.dist.filedata[row, 0] == "result_BG_conveyor_belt")
        {
            belt.SetActive(true);
            cake.SetActive(true);
        }

        //深海エフェクト再生・泡エフェクト再生
        if (sys.dist.filedata[row, 0] == "result_BG_deep_sea")
        {
            deepsea_Eff.SetActive(true);
            GameObject.Find("bubble_eff").GetComponent<ParticleScript>().play = true;

        }
    }

    private void Start()
    {
        anim = enemy.GetComponent<Animator>();
        canvas_anim = btn_canvas.GetComponent<Animator>();
        // Read before RankUP overwrites save.data.rank.
        prevRank = save.data.rank;
        save.data.rank = RankUP(save.data.rank, sys.rank, save.data.tsukkomiCount,save.data.score);

        if (save.newflg)
        {
            _new.SetActive(true);
            // Cleared so the marker appears for this result only.
            save.newflg = false;
        }

        //保存フラグ
        save.saveflg = true;



        dist = save.nowscore;
        // This call also writes save.commaScore. The later call with nowscore in Update overwrites
        // it, so commaScore ends up holding this run's score.
        prev_dist_text = DistanceCountFinish(prev_dist_text, save.prev_HiScore);
      

        //バナー表示
        ad = GameObject.Find("Singleton/AdMobManager").GetComponent<AdMob>();
        ad.BannerShow();

        ChangeHarisen harisendb = GameObject.Find("Singleton/HarisenDB").GetComponent<ChangeHarisen>();
        harisen = harisendb.HarisenChange(harisen, prevRank);
        // Example: a score of 600 with co_max 1.2 gives 500 per second.
        distframe = dist / co_max;
    }

    private void Update()
    {
        //ポーズ中停止
        if (SystemManager.pause > 0)
        {
            return;
        }

        if (count <= co_max)
        {
            count += Time.deltaTime;
            total = DistanceCount(total, distframe);
            if (finishCoroutine)
            {
                // StartCoroutine runs Count up to its yield at once, so the text updates in this
                // frame and finishCoroutine is true again afterwards.
                StartCoroutine("Count");
            }
            // Fires once, at 90% of co_max (1.08 s by default), so the landing plays before the
            // count ends.
            if (count >= (co_max * 0.9f) && !enemyanime)//完成
            {
                SetEnemyAnime();
                enemyanime = true;
            }
        }
        else
        {
            // btn_display makes this finishing step run only once.
            if (!btn_display && finishCoroutine)
            {
                skip.SetActive(false);
                // Replaces the frame-based count, which can stop short of the score, with the
                // exact value.
                dist_text = DistanceCountFinish(dist_text, save.nowscore);
                StartCoroutine("UI_Display");
                btn_display = true;

                rank.EventSystemFalse(prevRank, save.data.rank);
            }
        }
    }

    //敵のアニメーション再生
    void SetEnemyAnime()
    {
        // The fighter background uses land3, deep sea plays sound 10 with land2, and every other
        // background uses land.
        Re_EnemyScript reenemy = enemy.GetComponent<Re_EnemyScript>();
        //戦艦だったら３の方を再生
        if (reenemy.reaction_name == "result_BG_fighter")
        {
            anim.SetTrigger("land3");
        }
        //深海
        else if (reenemy.reaction_name == "result_BG_deep_sea")
        {
            PlaySE(10);
            anim.SetTrigger("land2");
        }
        else
        {
            anim.SetTrigger("land");
        }
    }

    //点数カウントのスキップ
    public void SkipCount()
    {
        // Moves count to the point where the landing fires. total is not advanced; after the
        // remaining 10% of co_max, the finishing step writes the exact score.
        count = co_max * 0.9f;
        skip.SetActive(false);
    }

    //点数カウント
    private float DistanceCount(float goukei,float distframe)
    {
        //もっと早く数え終わるように
        goukei += distframe * Time.deltaTime;
        return goukei;
    }
    /// <summary>
    /// Draws total, capped at nowscore, by taking the last three digits on each pass: 1234567 gives
    /// 567, then 234, then 1, which reads as 1,234,567. A middle group such as 005 keeps its zeros
    /// because it is cut from a longer string.
    /// </summary>
    private void DistanceCount_2(float goukei)
    {
        string sKeisan = null;
        string sYoyaku;
        int iRest = (int)goukei;

        if (iRest > save.nowscore)
        {
            iRest = save.nowscore;
        }

        if (iRest == 0)
        {
            sKeisan = "0";
        }
        while (iRest != 0)
        {
            if (sKeisan != null)
            {
                sKeisan = "," + sKeisan;
            }
            sYoyaku = iRest.ToString();
            if (3 < sYoyaku.Length)
            {
                sYoyaku = sYoyaku.Substring(sYoyaku.Length - 3, 3);
            }
            sKeisan = sYoyaku + sKeisan;

            iRest /= 1000;
        }
        dist_text.text = "<color=yellow>" + sKeisan + "</color> <color=white>Km</color>";
    }

    /// <summary>
    /// Builds the string one digit at a time from the right and puts a comma before every fourth
    /// digit: 12345 gives 12,345, and zero gives 0. The result also goes into save.commaScore.
    /// </summary>
    private Text DistanceCountFinish(Text tex, int dis)
    {
        string sKeisan = null;

        int iRest = dis;
        int dg = 0;
        if (iRest == 0)
        {
            sKeisan = "0";
        }
        while (iRest != 0)
        {
            if (dg >= 3)
            {
                sKeisan = "," + sKeisan;
                dg = 0;
            }
            sKeisan = (iRest % 10).ToString() + sKeisan;

            iRest /= 10;
            dg++;
        }
        tex.text = "<color=yellow>" + sKeisan + "</color> <color=white>Km</color>";

        save.commaScore = sKeisan;
        return tex;
    }


    //ランクアップ
    private int RankUP(int rank, FileData rankData,int count,int score)
    {

        if (rank < rankData.filedata.GetLength(0))
        {
            Debug.Log("処理開始");
            int i = rank;
            bool loopend = false;
            while (loopend == false)
            {
                //countの条件を達成したら
                if (count < int.Parse(rankData.filedata[i,1]))
                {
                    loopend = true;
                }

                //scoreの条件を達成したら
                if (score < int.Parse(rankData.filedata[i, 2]))
                {
                    loopend = true;
                }


                //countもscoreも達成したら
                if (loopend == false)
                {
                    rank++;
                    i++;

                    //rankの上限を超えそうになったら、ランク足すの終了
                    if (rank >= rankData.filedata.GetLength(0))
                    {
                        loopend = true;
                    }
                }
            }
        }
        Debug.Log("ランク：" + rank);
        return rank;
    }

    //UI表示コルーチン
    IEnumerator UI_Display()
    {
        // Gives the final score a moment on screen before the buttons. Every fifth display shows
        // an interstitial and resets the shared counter.
        yield return new WaitForSeconds(1.2f);

        SystemManager.adcount++;
        if (SystemManager.adcount == 5)
        {
            ad.InterstitialShow();
            SystemManager.adcount = 0;
        }

        canvas_anim_pc.SetActive(true);
        canvas_anim.SetTrigger("display");
        
    }

    //カウントコルーチン
    IEnumerator Count()
    {
        // Cleared during the redraw so Update won't start another Count while it runs.
        finishCoroutine = false;
        DistanceCount_2(total);
        finishCoroutine = true;
        yield return null;
    }
}
