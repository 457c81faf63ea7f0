/*
 * Runs the game's rounds. The start button loads a block stage and the trees' apples, moves the
 * camera and shows the ready prompt 1.5 s later. GameStart starts the cannon and a 60-second
 * countdown, which Update runs down; Update calls GameOver 2 s after the countdown ends.
 * StageClear stops play and raises curStage and level, and Btn_NextStage loads a random later
 * layout under the new number. Restart, or Escape during play, destroys the stage and apples and
 * zeroes the counters; SetScore copies them into GState and saves level and experience to
 * PlayerPrefs.
 */
using UnityEngine;

public class GGameManager : MonoBehaviour {

    /// <summary>
    /// Shown and hidden together by BtnShow; GameOver takes an active btn[0] to mean the menu is
    /// already back, and then does nothing.
    /// </summary>
    public GameObject[] btn;
    public GameObject cannon;
    /// <summary>
    /// Set by BlockLoad to the number of boxes in the loaded stage; GameOver sets it back to 0.
    /// </summary>
    public int stageInfo;
    public int score;
    public int combo;
    public int bonus;
    public int boxTouchCnt;
    public UILabel label_score;
    /// <summary>
    /// Stage prefabs: block[curStage - 1] on the first load, and a random one from 1 to 13 after
    /// that, so at least 14 are needed.
    /// </summary>
    public GameObject[] block;
    public GameObject[] apple;
    public GameObject[] tree;
    public GameObject readyGo;
    public GameObject racket;
    public bool isPlaying;
    public int curStage = 1;
    /// <summary>
    /// Seconds left in the round; GameStart sets it back to 60 and TimeAdd can extend it.
    /// </summary>
    private float time = 60f;
    public int level = 1;
    private float comboCheckTime;
    /// <summary>
    /// Counts hits made while combo was 3 or more; SetScore stores it as GState.Combo, which
    /// multiplies the points.
    /// </summary>
    private int comboCnt;
    public UILabel label_time;
    public GGameOver gameOverComp;
    private GState state;
    private bool timeOn;
    private bool touch;
    private bool comboCheckTimeOn;
    public Material[] blockMat;
    public UIPanel panel_MainUI;
    public GameObject btn_NextStage;
    /// <summary>
    /// Decides what Escape does: during play it returns to the menu, otherwise it quits.
    /// </summary>
    private bool gamePlaying;
    public AudioSource bgSound;
    public GameObject panel_Explain;
    /// <summary>
    /// Never cleared here, so the explanation panel opens at most once while this component exists.
    /// </summary>
    private bool isFirstUserExplainOpen;
    public UISprite sp_Sound;
    public bool isSoundOn = true;

    public GStore panel_Store;

    /// <summary>
    /// Eleven names, the same count as the material indices 0 to 10 that BlockLoad draws from.
    /// </summary>
    public enum BlockColor
    { 
        black,
        blue,
        bluishviolet,
        gray,
        green,
        mint,
        orange,
        red,
        violet,
        white,
        yello
    }

    void Awake() {
        // Created here because SoundOnOff, called at the end of Awake, sets its volume.
        bgSound = gameObject.AddComponent<AudioSource>();
        bgSound.clip = (AudioClip)Resources.Load("Sound/Snd_Bg");
        if (state == null)
        {
            state = gameObject.GetComponent<GState>();
        }

        string soundCheck = PlayerPrefs.GetString("SoundOnOff");

        // An empty value means no choice has been saved yet, so sound defaults to on and "On" is
        // saved; any stored value other than "On" counts as off.
        if (soundCheck == string.Empty)
        {
            isSoundOn = true;
            PlayerPrefs.SetString("SoundOnOff", "On");
        }
        else if (soundCheck == "On")
        {
            isSoundOn = true;
        }
        else 
        {
            isSoundOn = false;        
        }

        // Applies the saved choice to the volume and the button sprite.
        SoundOnOff(isSoundOn);
    }

    public void Sound(GameObject gUi)
    {
        if (isSoundOn == true)
        {
            SoundOnOff(false);
            // The saved string is read in Awake, which saves "On" when nothing is saved yet, and by
            // GItem.PlaySound and GReflectForce, which play only when it is exactly "On".
            PlayerPrefs.SetString("SoundOnOff", "Off");
        }
        else
        {
            SoundOnOff(true);
            PlayerPrefs.SetString("SoundOnOff", "On");
        }
    }

    /// <summary>
    /// Muting works through volume, while GameStart and StageClear control play and stop. The
    /// button's normal sprite is changed as well as the current sprite.
    /// </summary>
    private void SoundOnOff(bool onOff)
    {
        if (onOff)
        {
            isSoundOn = true;
            // 사운드 켜기
            bgSound.volume = 1f;
            sp_Sound.spriteName = "Btn_Sound_On";
            sp_Sound.gameObject.GetComponent<UIButton>().normalSprite = "Btn_Sound_On";
        }
        else
        {
            isSoundOn = false;
            // 사운드 끄기
            bgSound.volume = 0f;
            sp_Sound.spriteName = "Btn_Sound_Off";
            sp_Sound.gameObject.GetComponent<UIButton>().normalSprite = "Btn_Sound_Off";
        }
    }

    /// <summary>
    /// Chooses the action by the clicked object's name; any other name does nothing.
    /// </summary>
    public void Btn_Clicked(GameObject ui)
    {
        if (ui.name == "btn_start")
        {
            // Restart and Escape turn the racket's collider off, so it is turned back on here.
            racket.GetComponent<BoxCollider>().enabled = true;
            BtnShow(false);
            BlockLoad(true);
            ///처음시작
            Camera.main.GetComponent<GCamera>().Cam_itween_event(11f, 00f, 00f, 00f, 00f, 00f, 00f, 2.5f, 1.5f);
            // Invoked by method name, so renaming ReadyGo stops the prompt without a compile
            // error.
            Invoke("ReadyGo", 1.5f);

        }
        else if (ui.name == "btn_ranking")
        {
            BtnShow(false);
            gameObject.GetComponent<GRanking>().ShowWindow();
        }
        else if (ui.name == "btn_howtoplay")
        {
            // Only hides the menu here.
            BtnShow(false);
        }

        else if (ui.name == "sp_close")
        {
            // BtnShow(true) also makes the main UI panel transparent.
            BtnShow(true);
            gameObject.GetComponent<GRanking>().CloseWindow();
        }

        else if (ui.name == "btn_Store")
        {
            BtnShow(false);
            panel_Store.ShowWindow();
        }

        else if (ui.name == "btn_popularGames")
        {
        }
    }

    public void Btn_NextStage() {
        // Loads one of the later layouts, block[1] to block[13], at random; StageClear has already
        // advanced curStage.
        BlockLoad(false);
        // Hiding the button keeps a second press from loading another layout.
        Invoke("ReadyGo", 0.5f);
        btn_NextStage.SetActive(false);
    }

    void ReadyGo() {
        // BtnShow(true) set this panel's alpha to 0, so the HUD becomes visible again only here.
        panel_MainUI.alpha = 1f;
        readyGo.GetComponent<GReadyGo>().ShowReady();
    }

    public void GameStart() {
        gamePlaying = true;
        // Each cleared stage raises level, so the cannon gets a higher value on later stages.
        cannon.GetComponent<GBallGenerate>().GameStart(this.level);
        time = 60f;
        timeOn = true;
        bgSound.Play();
        isPlaying = true;
    }

    public void BtnShow(bool isShow)
    {
        if (isShow)
        {
            foreach (GameObject _btn in btn)
            {
                _btn.SetActive(true);
            }
            // Only showing the menu changes the alpha; hiding it leaves the HUD invisible until
            // ReadyGo.
            panel_MainUI.alpha = 0f;
        }
        else
        {
            foreach (GameObject _btn in btn)
            {
                _btn.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Shows the buttons without BtnShow's change to the panel alpha.
    /// </summary>
    public void BtnAllShow() {
        foreach (GameObject _btn in btn) {
            _btn.SetActive(true);        
        }
    }

    public void StageClear()
    {
        // Must run before curStage is raised, because the stage object is named "Stage" plus the
        // current number and would no longer be found.
        if (GameObject.Find("Stage" + curStage.ToString()))
        {
            Destroy(GameObject.Find("Stage" + curStage.ToString()));
        }
        cannon.GetComponent<GBallGenerate>().GameStop();
        // For example, clearing stage 1 makes curStage 2, so the next layout is named "Stage2" and
        // each box gets 20 points added.
        curStage += 1;
        this.level += 1;
        btn_NextStage.SetActive(true);
        timeOn = false;
        this.isPlaying = false;
        time = 60f;
        bgSound.Stop();
    }

    /// <summary>
    /// Returns false while the countdown is not running, before GameStart, after StageClear or
    /// after time runs out, and GItem then keeps the item.
    /// </summary>
    public bool TimeAdd(int amount) {
        if (timeOn)
        {
            time += amount;
            return true;
        }
        else
        {
            return false;
        }
    }

    void Update() {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (gamePlaying)
            {
                if (GameObject.Find("Stage" + curStage.ToString()))
                {
                    Destroy(GameObject.Find("Stage" + curStage.ToString()));
                }
                // The apple objects are found by the name "apples" that BlockLoad gives them.
                Destroy(tree[0].transform.FindChild("apples").gameObject);
                Destroy(tree[1].transform.FindChild("apples").gameObject);
                this.curStage = 1;
                this.level = 1;
                score = 0;
                bonus = 0;
                combo = 0;
                comboCnt = 0;
                boxTouchCnt = 0;
                timeOn = false;
                time = 60f;

                // Run after the counters are zeroed, so GState's total drops to the level bonus
                // alone.
                SetScore();
                gameOverComp.CloseWindow();

                cannon.GetComponent<GBallGenerate>().GameStop();

                Camera.main.GetComponent<GCamera>().Cam_itween_event(11f, 00f, 00f, 00f, 00f, 00f, 00f, 15f, 1f);
                BtnShow(true);
                // As in Restart: no stray hits while the menu is open; btn_start turns it back on.
                racket.GetComponent<BoxCollider>().enabled = false;
                racket.transform.position = new Vector3(-0.8f, 1.85f, -8f);

                gamePlaying = false;
            }
            else
            {
                Application.Quit();
            }
        }
        label_score.text = this.score.ToString();

        if (timeOn) {
            // When time drops to 0 or below, the next frame turns timeOn off, so GameOver is
            // scheduled only once.
            if (time > 0f) {
                time -= Time.deltaTime;

                // The combo clock advances only after ComboSensing(true) and only while the
                // countdown runs.
                if (comboCheckTimeOn) {
                    comboCheckTime += Time.deltaTime;
                }

                // Only a player whom GState marks as FirstUser sees the explanation, and only once
                // fewer than 30 s remain.
                if (time < 30f)
                {
                    if (state.FirstUser)
                    {
                        if (!isFirstUserExplainOpen)
                        {
                            isFirstUserExplainOpen = true;
                            panel_Explain.SetActive(true);
                        }
                    }
                }
            }
            else
            {
                timeOn = false;
                Invoke("GameOver", 2f);
            }
        }
        label_time.text = time.ToString("0");
    }

    void CloseUserExplain()
    { 
        panel_Explain.SetActive(false);    
    }

    /// <summary>
    /// The total uses GState's player Level, not this class's stage level. Example: Point 500,
    /// Combo 2, Bonus 100, Level 3 gives LevelBonus 3000 and a total of 500*2+100+3000 = 4100. A
    /// Combo of 0 leaves the points unmultiplied.
    /// </summary>
    void SetScore()
    {
        state.Point = score;
        state.Bonus = bonus;
        state.Combo = comboCnt;

        state.LevelBonus = state.Level * 1000;
        if (state.Combo == 0)
        {
            state.TotalScore = state.Point + state.Bonus + state.LevelBonus;
        }
        else
        {
            state.TotalScore = state.Point * state.Combo + state.Bonus + state.LevelBonus;            
        }
        
        PlayerPrefs.SetInt("Level", state.Level);
        PlayerPrefs.SetInt("Exp", state.Exp);
        // Uses the same formula as AddExp, Level * 150.
        PlayerPrefs.SetInt("Totalexp", state.Level * 150);
    }

    /// <summary>
    /// Example: Level 2, TotalExp 300, Exp 280 plus 50 gives 330, which is at least 300, so Exp
    /// becomes 0 and the extra 30 is dropped; Level becomes 3 and TotalExp 450. The check allows a
    /// rise from 30 to 31.
    /// </summary>
    public void AddExp(int point)
    {
        if (state.Level <= 30)
        {
            state.Exp += point;
            if (state.Exp >= state.TotalExp)
            {
                state.Exp = 0;
                state.Level += 1;
                state.TotalExp = state.Level * 150;
            }
        }
    }

    public void ComboSensing(bool comboPossible) {
        if (comboPossible)
        {
            comboCheckTimeOn = true;
        }
        else {
            comboCheckTimeOn = false;
        }
    }

    /// <summary>
    /// Acts only while the combo clock runs. A hit within 2.5 s raises combo, for example 2 to 3,
    /// which also adds one to comboCnt; a slower hit resets combo to 1. Both paths stop and zero
    /// the clock, so another ComboSensing(true) is needed.
    /// </summary>
    public void AddCombo() {
        if (comboCheckTimeOn)
        {
            if (comboCheckTime < 2.5f)
            {
                combo += 1;
                if (combo >= 3)
                {
                    comboCnt += 1;
                }
                comboCheckTimeOn = false;
                comboCheckTime = 0f;
            }
            else
            {
                combo = 1;
                comboCheckTimeOn = false;
                comboCheckTime = 0f;
            }   
        }
    }

    /// <summary>
    /// Runs 2 s after time runs out. If Escape or Restart brought the menu back in that gap, it
    /// returns without showing a result. It leaves curStage as it is; Restart resets it.
    /// </summary>
    void GameOver() {
        if (btn[0].active == true)
        {
            return;
        }
        SetScore();
        cannon.GetComponent<GBallGenerate>().GameStop();
        gameOverComp.ShowWindow();
        stageInfo = 0;
        level = 1;
        gamePlaying = false;
        this.isPlaying = false;
    }

    public void Restart()
    {
        if (GameObject.Find("Stage" + curStage.ToString()))
        {
            Destroy(GameObject.Find("Stage" + curStage.ToString()));
        }
        Destroy(tree[0].transform.FindChild("apples").gameObject);
        Destroy(tree[1].transform.FindChild("apples").gameObject);
        this.curStage = 1;
        this.level = 1;
        score = 0;
        bonus = 0;
        combo = 0;
        comboCnt = 0;
        boxTouchCnt = 0;
        time = 60f;

        SetScore();
        gameOverComp.CloseWindow();

        Camera.main.GetComponent<GCamera>().Cam_itween_event(11f, 00f, 00f, 00f, 00f, 00f, 00f, 15f, 1f);
        BtnShow(true);
        racket.GetComponent<BoxCollider>().enabled = false;
        racket.transform.position = new Vector3(-0.8f, 1.85f, -8f);
    }

    /// <summary>
    /// Only the first load uses block[curStage - 1]; the stage object is named after curStage so
    /// that StageClear, Restart and Escape can find it.
    /// </summary>
    void BlockLoad(bool isFirst)
    {
        GameObject gObj;
        if (isFirst)
        {
            gObj = (GameObject)Instantiate(block[curStage - 1]);
            gObj.name = "Stage" + curStage.ToString();
        }
        else
        {
            // Later stages load a random layout from block[1] to block[13].
            int ranNum = Random.Range(1, 14);
            gObj = (GameObject)Instantiate(block[ranNum]);
            gObj.name = "Stage" + curStage.ToString();
        }

        int totalCnt = gObj.transform.childCount;
        stageInfo = gObj.GetComponent<GStage>().boxTotalCnt = totalCnt;
        for (int i = 0; i < totalCnt; i++)
        {
            // The integer Random.Range excludes its upper bound, so the index runs from 0 to 10
            // and blockMat needs at least 11 entries.
            int ranMat = Random.Range(0, 11);
            gObj.transform.GetChild(i).GetComponent<MeshRenderer>().material = blockMat[ranMat];

            string _point = blockMat[ranMat].name;
            int len = _point.Length;
            // The last two characters of the material name are read as a number. For example, a
            // name ending in "05" at stage 3 gives 5 + 30 = 35 points.
            _point = blockMat[ranMat].name.Substring(len - 2, 2);
            gObj.transform.GetChild(i).GetComponent<GBox>().point = int.Parse(_point) + curStage * 10;
        }

        // Apples are created only on the first load; later stages keep the same ones until Restart
        // or Escape destroys them.
        if (isFirst)
        {
            GameObject _gObj = (GameObject)GameObject.Instantiate(apple[0]);
            _gObj.transform.parent = tree[0].transform;
            _gObj.transform.localPosition = Vector3.zero;
            _gObj.transform.localRotation = Quaternion.Euler(new Vector3(1f, 1f, 1f));
            _gObj.transform.localScale = Vector3.one;
            _gObj.name = "apples";
            GameObject _gObj2 = (GameObject)GameObject.Instantiate(apple[1]);
            _gObj2.transform.parent = tree[1].transform;
            _gObj2.transform.localPosition = Vector3.zero;
            _gObj2.transform.localRotation = Quaternion.Euler(new Vector3(1f, 1f, 1f));
            _gObj2.transform.localScale = Vector3.one;
            _gObj2.name = "apples";
        }
    }
}
