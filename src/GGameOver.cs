/*
 * Shows the result window after a round. ShowWindow fills its labels from GState, plays the scale
 * and alpha tweens forward, and marks a new best score. CloseWindow plays them in reverse and adds
 * the round's gold to the saved Coin total. Gold is 1.5 times the points, and a finished rewarded
 * video raises it by a fifth. Uploading a score hides this panel behind the ID panel, and IDOK
 * passes the total score and the entered ID to GRanking.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class GGameOver : MonoBehaviour {

    public TweenScale scaleComp;
    public TweenAlpha alphaComp;
    public bool isShowToggle;
    public GState stateComp;
    public GameObject panel_RankingID;

    public UILabel label_Id;
    public UILabel label_CheckMessage;
    public UILabel label_Message;
    
    public UILabel label_point;
    public UILabel label_combo;
    public UILabel label_bonus;
    public UILabel label_levelbonus;
    public UILabel label_totalscore;
    public UILabel label_level;
    public UILabel label_exp;
    public UILabel label_gold;
    

    public UIProgressBar progress_Exp;
    public GGameManager gMng;
    /// <summary>
    /// Cleared each time the window opens; ScoreUpload refuses to open the ID panel while it is
    /// true.
    /// </summary>
    public bool isUploadOK;
    public GameObject sp_BestScore;
    /// <summary>
    /// Recomputed by SetScore and added to the stored coins only when the window closes.
    /// </summary>
    private int gold;

    public GameObject btn_watchVideo;

    void Awake()
    {
        if (!Advertisement.isInitialized)
        {
            Advertisement.Initialize("YOUR_GAME_ID", false);
        }
    }

    /// <summary>
    /// Resets the tweens only while the window is hidden, so a second ShowWindow does not snap an
    /// open window shut.
    /// </summary>
    void InitWindow()
    {
        if (!isShowToggle)
        {
            // TweenScale 컴포넌트를 할당하지 않았다면 할당
            if (scaleComp == null)
            {
                scaleComp = gameObject.GetComponent<TweenScale>();
            }

            // TweenAlpha 컴포넌트를 할당하지 않았다면 할당
            if (alphaComp == null)
            {
                alphaComp = gameObject.GetComponent<TweenAlpha>();
            }

            // Window를 비활성화하기 위해 사용되는 메소드는 기본적으로 SetActive를 사용하지 않고, alpha, scale의 조절을 통해 비활성화합니다.
            if (alphaComp)
            {
                alphaComp.ResetToBeginning();
            }
            if (scaleComp)
            {
                scaleComp.value = Vector3.zero;
            }
            label_Message.text = string.Empty;
        }
    }

    public void ShowWindow()
    {
        gold = 0;
        // Shown again because a finished video hides it.
        btn_watchVideo.SetActive(true);
        InitWindow();
        
        // Runs even when the window is already open, which refreshes the labels and recomputes
        // gold.
        SetScore();
        
        if (isShowToggle == false)
        {
            if (scaleComp)
            {
                scaleComp.PlayForward();
            }
            if (alphaComp)
            {
                alphaComp.PlayForward();
            }
            isShowToggle = true;
            isUploadOK = false;

            // The check is strictly greater, so a score equal to the best does not show the
            // marker.
            if (stateComp.TotalScore > stateComp.BestScore)
            {
                Debug.Log(stateComp.TotalScore);
                Debug.Log(stateComp.BestScore);
                sp_BestScore.SetActive(true);
                stateComp.BestScore = stateComp.TotalScore;
            }
            else
            {
                sp_BestScore.SetActive(false);
            }
        }
    }

	// Update is called once per frame
	void Update () {
        if (Input.GetKeyUp(KeyCode.F1))
        {
            ShowWindow();
        }
        if (Input.GetKeyUp(KeyCode.F2))
        {
            CloseWindow();
        }

	}

    public void CloseWindow()
    {
        // 현재 Window가 비활성화되어있는 상태가 아니라면 비활성화 시켜줍니다.
        if (isShowToggle)
        {
            if (scaleComp)
            {
                scaleComp.PlayReverse();
            }
            if (alphaComp)
            {
                alphaComp.PlayReverse();
            }
            // Example: gold 150 plus a saved 1000 stores 1150. This runs only while the window is
            // shown, so closing it twice does not add the gold twice.
            gold += PlayerPrefs.GetInt("Coin");
            PlayerPrefs.SetInt("Coin", gold);
            sp_BestScore.SetActive(false);
            isShowToggle = false;
        }
    }

    public void ScoreUpload()
    {
        if (isUploadOK)
        {
            label_Message.text = "Has already been registered";
        }
        else
        { 
            //Score 등록 팝업창
            gameObject.GetComponent<UIPanel>().alpha = 0f;
            panel_RankingID.SetActive(true);
        }
    }

    public void IDOK()
    {
        // An empty ID or the text "touch" is refused, and the ID panel stays open.
        if (label_Id.text == string.Empty || label_Id.text == "touch")
        {
            label_CheckMessage.text = "Invalid Text. Please change ID";
        }
        else
        {
            gMng.GetComponent<GRanking>().UploadData(stateComp.TotalScore, label_Id.text);
            panel_RankingID.SetActive(false);
            gameObject.GetComponent<UIPanel>().alpha = 1f;
        }
    }

    public void IDCancel()
    {
        gameObject.GetComponent<UIPanel>().alpha = 1f;
        panel_RankingID.SetActive(false);
    }

    void SetScore()
    {
        label_level.text = "Lv. " + stateComp.Level.ToString();

        label_point.text = stateComp.Point.ToString();
        label_combo.text = stateComp.Combo.ToString();
        label_bonus.text = stateComp.Bonus.ToString();
        label_levelbonus.text = stateComp.LevelBonus.ToString();
        label_totalscore.text = stateComp.TotalScore.ToString();

        label_exp.text = stateComp.Exp.ToString() + " / " + stateComp.TotalExp.ToString();

        // Example: 333 points times 1.5 is 499.5, which truncates to 499.
        gold = (int)(stateComp.Point * 1.5f);
        label_gold.text = gold.ToString();

        // Dividing as floats keeps the value fractional.
        progress_Exp.value = (float)stateComp.Exp / stateComp.TotalExp;
    }

    public void ShowAd()
    {
        // Without a connection, or with no ad ready, nothing happens.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (Advertisement.isReady())
            { 
                string showID = "rewardedVideoZone";
                ShowOptions options = new ShowOptions();
                options.resultCallback = HandleShowResult;
                Advertisement.Show(showID, options);
            }
        }
    }

    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                // Example: 499 * 1.2 = 598.8, stored as 598. Hiding the button allows one reward
                // each time the window is shown.
                gold = (int)(gold*1.2f);
                label_gold.text = gold.ToString();
                btn_watchVideo.SetActive(false);
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }
}
