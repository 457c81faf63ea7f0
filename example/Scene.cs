// The scene that the Unity editor held for the game: objects, components, their wiring, prefabs,
// Resources assets and what each tap is bound to (NGUI's onClick). Art and sound are blank placeholders.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Build can run again for a fresh game: the old scene, taps and Resources assets are replaced.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Layer 5 holds the UI: the UI camera's culling mask takes only this layer, and the main
    /// camera's takes every other layer.
    /// </summary>
    public const int uiLayer = 5;
    /// <summary>
    /// Tap handlers by object name; Program's click command looks the tapped name up here, so
    /// objects sharing a name share a binding.
    /// </summary>
    public static readonly Dictionary<string, Action<GameObject>> taps = new Dictionary<string, Action<GameObject>>();

    /// <summary>
    /// A child gets its parent's layer, so anything built under a Ui object is on the UI layer; the
    /// position given is local to the parent.
    /// </summary>
    static GameObject Obj(string name, GameObject parent, float x = 0f, float y = 0f, float z = 0f)
    {
        var g = new GameObject(name);
        if (parent != null)
        {
            g.transform.parent = parent.transform;
            g.layer = parent.layer;
        }
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    static UILabel Label(string name, GameObject parent)
    {
        return Obj(name, parent).AddComponent<UILabel>();
    }

    static GameObject Ui(string name, GameObject parent = null)
    {
        // The layer is set after Obj, so a root Ui object with no parent is on layer 5 as well.
        GameObject g = Obj(name, parent);
        g.layer = uiLayer;
        return g;
    }

    // A window starts scaled to zero; its scale and alpha tweens come after its scripts, which run first.
    static GameObject Window(string name)
    {
        GameObject g = Ui(name);
        // Zero scale makes Program.Visible count the window and everything under it as hidden
        // until a TweenScale grows it.
        g.transform.localScale = Vector3.zero;
        return g;
    }

    static void Tweens(GameObject window)
    {
        window.AddComponent<TweenScale>();
        window.AddComponent<TweenAlpha>();
    }

    static GameObject Hidden(GameObject g)
    {
        // Inactive objects get no Awake at Load and no Start or Update in frames, and
        // Program.Visible counts them as hidden.
        g.SetActive(false);
        return g;
    }

    /// <summary>
    /// Takes the object and all its children out of Host.scene, so they get no messages and Find
    /// skips them; callers keep the object as a template.
    /// </summary>
    static GameObject Prefab(GameObject g)
    {
        Host.Prefab(g);
        return g;
    }

    public static void Build()
    {
        // NewScene comes first because it empties Resources.assets and reloads PlayerPrefs; sounds
        // registered before it would be lost.
        Host.NewScene();
        taps.Clear();
        Resources.assets["Sound/Snd_Bg"] = new AudioClip("Snd_Bg");
        Resources.assets["Sound/Item_Use"] = new AudioClip("Item_Use");
        Resources.assets["Sound/Snd_TennisBallHit"] = new AudioClip("Snd_TennisBallHit");

        // Prefabs
        GameObject boxEffect = Prefab(Obj("BoxHitEffect", null));
        GameObject racketEffect = Prefab(Obj("RacketHitEffect", null));
        GameObject ball = Obj("Ball", null);
        GBall gBall = ball.AddComponent<GBall>();
        // Both hit effects are prefabs, so they stay out of the scene; the ball gets them as
        // transforms.
        gBall.hitEffect = boxEffect.transform;
        gBall.hitEffect2 = racketEffect.transform;
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<BoxCollider>();
        ball.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
        Hidden(Obj("PowerUp", ball));
        // Prefab runs after PowerUp is added, so the recursion in Host.Prefab takes PowerUp out of
        // the scene along with the ball.
        Prefab(ball);

        var blocks = new GameObject[14];
        for (int i = 0; i < blocks.Length; i++)
        {
            blocks[i] = Obj("Block" + (i + 1).ToString("00"), null, 0f, 0f, 8f);
            blocks[i].AddComponent<GStage>();
            // Block i gets 3 + i / 4 boxes in integer division: Block01 to Block04 have 3, Block05
            // to Block08 have 4, Block09 to Block12 have 5, and Block13 and Block14 have 6.
            for (int j = 0; j < 3 + i / 4; j++)
            {
                // Boxes fill rows of three at x -1.1, 0 and 1.1, each row 1.1 higher than the
                // last: Box4 sits at (-1.1, 2.1, 0) in its block.
                GameObject box = Obj("Box" + (j + 1), blocks[i], (j % 3 - 1) * 1.1f, 1f + j / 3 * 1.1f, 0f);
                box.tag = "Box";
                box.AddComponent<BoxCollider>();
                box.AddComponent<Rigidbody>();
                box.AddComponent<MeshRenderer>();
                box.AddComponent<GBox>();
            }
            Prefab(blocks[i]);
        }

        var apples = new GameObject[2];
        for (int i = 0; i < apples.Length; i++)
        {
            apples[i] = Obj("Apples" + (i + 1), null);
            for (int j = 0; j < 3; j++)
            {
                // Apples stand at x -1, 0 and 1, the middle one at y 4 and the others at 3; they
                // are kinematic, so the gravity in Host.Frame leaves them in place.
                GameObject apple = Obj("apple" + (j + 1), apples[i], j - 1f, 3f + j % 2, 0f);
                apple.tag = "Apple";
                apple.AddComponent<Rigidbody>().isKinematic = true;
            }
            Prefab(apples[i]);
        }

        // Template for one ranking line with score, id and rank labels, handed to AddRankingItem
        // below.
        GameObject row = Ui("RankingRow");
        Label("score", row);
        Label("id", row);
        Label("rank", row);
        Prefab(row);

        GameObject bonusLabel = Ui("Label_Bonus");
        bonusLabel.AddComponent<GHudText>();
        bonusLabel.AddComponent<UILabel>().text = "+200";
        // Kept out of the scene and registered under the Resources path Label_Bonus, so scripts
        // reach it with Resources.Load.
        Resources.assets["Label_Bonus"] = Prefab(bonusLabel);

        string[] colors = Enum.GetNames(typeof(GGameManager.BlockColor));
        var materials = new Material[colors.Length];
        // One material per BlockColor name in enum order, each named with its color and (i + 1) *
        // 5 in two digits: the first ends in 05 and the third in 15.
        for (int i = 0; i < colors.Length; i++) materials[i] = new Material(colors[i] + ((i + 1) * 5).ToString("00"));

        // The 3D world
        GameObject manager = Obj("GameManager", null);
        GGameManager gMng = manager.AddComponent<GGameManager>();
        GState state = manager.AddComponent<GState>();
        GRanking ranking = manager.AddComponent<GRanking>();
        GItem item = manager.AddComponent<GItem>();
        manager.AddComponent<StartAdmob>();

        GameObject camTarget = Obj("CamTarget", null);
        GameObject mainCamera = Obj("Main Camera", null);
        mainCamera.tag = "MainCamera";
        // The main camera draws every layer but 5 and the UI camera only layer 5, so
        // NGUITools.FindCameraForLayer(5) finds the UI camera and Camera.main finds the tagged
        // one.
        mainCamera.AddComponent<Camera>().cullingMask = ~(1 << uiLayer);
        GCamera gCamera = mainCamera.AddComponent<GCamera>();
        gCamera.target = camTarget.transform;
        gCamera.distance = 11f;
        gCamera.panPosY = 15f;
        Ui("UI Camera").AddComponent<Camera>().cullingMask = 1 << uiLayer;

        // The handle is what a touch picks up: its collider lets the Began raycast in Host.Frame
        // hit it and send OnMouseDown.
        GameObject handle = Obj("RacketHandle", null, -0.8f, 1.85f, -8.3f);
        handle.tag = "Dragable";
        handle.AddComponent<BoxCollider>();
        GRacket gRacket = handle.AddComponent<GRacket>();
        gRacket.movePower = 0.05f;
        GDrag drag = handle.AddComponent<GDrag>();
        GameObject racket = Obj("Racket", handle, 0f, 0f, 0.3f);
        racket.tag = "Racket";
        racket.transform.localScale = new Vector3(0.8f, 0.8f, 0.2f);
        // The racket's collider starts disabled, so raycasts pass it by.
        racket.AddComponent<BoxCollider>().enabled = false;
        racket.AddComponent<Rigidbody>().isKinematic = true;
        racket.AddComponent<GReflectForce>().gDragCmp = drag;
        racket.AddComponent<Animation>();
        gRacket.racket = racket;

        GameObject cannon = Obj("Cannon", null, 0f, 1f, 12f);
        GBallGenerate generate = cannon.AddComponent<GBallGenerate>();
        generate.ball = ball;
        generate.racket = racket;
        generate.gMng = gMng;
        GameObject nest = Obj("Nest", null, 0f, 0f, 5f);
        nest.AddComponent<BoxCollider>();
        nest.AddComponent<GScore>().gMng = gMng;
        GameObject tree1 = Obj("Tree1", null, -5f, 0f, 6f);
        GameObject tree2 = Obj("Tree2", null, 5f, 0f, 6f);

        // The UI
        var menu = new[] { Ui("btn_start"), Ui("btn_ranking"), Ui("btn_howtoplay"), Ui("btn_Store"), Ui("btn_popularGames") };
        GameObject sound = Ui("sp_Sound");
        UISprite soundSprite = sound.AddComponent<UISprite>();
        sound.AddComponent<UIButton>();

        GameObject mainUI = Ui("panel_MainUI");
        UIPanel mainPanel = mainUI.AddComponent<UIPanel>();
        // At alpha 0 the main UI and every label and item button under it count as hidden until
        // the alpha rises.
        mainPanel.alpha = 0f;
        UILabel score = Label("label_score", mainUI);
        UILabel time = Label("label_time", mainUI);
        var itemLabels = new UILabel[3];
        for (int i = 0; i < 3; i++)
        {
            string n = (i + 1).ToString("00");
            // Each label sits under a button object, Item_01 to Item_03; the tap is bound to the
            // button name and passes that name to ItemCliced.
            itemLabels[i] = Label("item" + n, Ui("Item_" + n, mainUI));
            taps["Item_" + n] = g => item.ItemCliced(g.name);
        }
        Ui("btn_Smash", mainUI);
        GameObject nextStage = Hidden(Ui("btn_NextStage"));

        GameObject readyGo = Ui("ReadyGo");
        GReadyGo gReadyGo = readyGo.AddComponent<GReadyGo>();
        gReadyGo.gMng = manager;
        foreach (string n in new[] { "sp_Ready", "sp_Go" })
        {
            GameObject sprite = Ui(n, readyGo);
            sprite.AddComponent<UISprite>().spriteName = n;
            sprite.AddComponent<TweenAlpha>();
            sprite.AddComponent<TweenScale>();
            // The Ready and Go sprites start at zero scale and stay hidden until their tweens grow
            // them.
            sprite.transform.localScale = Vector3.zero;
        }
        gReadyGo.sp_Ready = readyGo.transform.FindChild("sp_Ready").gameObject;
        gReadyGo.sp_Go = readyGo.transform.FindChild("sp_Go").gameObject;

        GameObject gameOver = Window("panel_GameOver");
        gameOver.AddComponent<UIPanel>();
        GGameOver gGameOver = gameOver.AddComponent<GGameOver>();
        gGameOver.stateComp = state;
        gGameOver.gMng = gMng;
        gGameOver.label_Message = Label("label_Message", gameOver);
        gGameOver.label_point = Label("label_point", gameOver);
        gGameOver.label_combo = Label("label_combo", gameOver);
        gGameOver.label_bonus = Label("label_bonus", gameOver);
        gGameOver.label_levelbonus = Label("label_levelbonus", gameOver);
        gGameOver.label_totalscore = Label("label_totalscore", gameOver);
        gGameOver.label_level = Label("label_level", gameOver);
        gGameOver.label_exp = Label("label_exp", gameOver);
        gGameOver.label_gold = Label("label_gold", gameOver);
        gGameOver.progress_Exp = Ui("progress_Exp", gameOver).AddComponent<UIProgressBar>();
        gGameOver.sp_BestScore = Hidden(Ui("sp_BestScore", gameOver));
        gGameOver.btn_watchVideo = Ui("btn_watchVideo", gameOver);
        Ui("btn_Upload", gameOver);
        Ui("btn_Restart", gameOver);
        Tweens(gameOver);
        // A separate inactive root, not a child of panel_GameOver, so the window's zero scale does
        // not hide it; only its inactive state does.
        GameObject rankingId = gGameOver.panel_RankingID = Hidden(Ui("panel_RankingID"));
        gGameOver.label_Id = Label("label_Id", rankingId);
        gGameOver.label_CheckMessage = Label("label_CheckMessage", rankingId);
        Ui("btn_IDOK", rankingId);
        Ui("btn_IDCancel", rankingId);

        GameObject rankingWindow = Window("p_Ranking");
        Hidden(Ui("sp_loading", rankingWindow));
        GameObject scrollView = Ui("ScrollView", rankingWindow);
        scrollView.AddComponent<UIScrollView>();
        GameObject grid = Ui("Grid", scrollView);
        grid.AddComponent<AddRankingItem>().Item = row;
        grid.AddComponent<UIGrid>();
        Ui("sp_close", rankingWindow);
        Tweens(rankingWindow);
        ranking.p_Ranking = rankingWindow;
        ranking.scrollView = scrollView;
        ranking.rankGrid = grid;
        ranking.panel_GameOver = gameOver;

        GameObject storeWindow = Window("panel_Store");
        GStore store = storeWindow.AddComponent<GStore>();
        store.label_Item_01 = Label("label_Item_01", storeWindow);
        store.label_Item_02 = Label("label_Item_02", storeWindow);
        store.label_Item_03 = Label("label_Item_03", storeWindow);
        store.label_coin = Label("label_coin", storeWindow);
        // All three buy buttons share one handler, which receives the tapped object, named
        // btn_Buy_Item01 to btn_Buy_Item03.
        for (int i = 1; i <= 3; i++)
        {
            Ui("btn_Buy_Item0" + i, storeWindow);
            taps["btn_Buy_Item0" + i] = store.BtnBuyClicked;
        }
        Ui("btn_StoreClose", storeWindow);
        Tweens(storeWindow);

        GameObject howToPlayWindow = Window("panel_HowToPlay");
        GHowToPlay howToPlay = howToPlayWindow.AddComponent<GHowToPlay>();
        howToPlay.bgTexture = new[] { new Texture("HowToPlay_01"), new Texture("HowToPlay_02") };
        howToPlay.explainTexture = Ui("texture_Explain", howToPlayWindow).AddComponent<UITexture>();
        // The explain texture starts on the first page, so once the window shows, the report
        // prints texture_Explain: HowToPlay_01.
        howToPlay.explainTexture.mainTexture = howToPlay.bgTexture[0];
        Ui("btn_NextPage", howToPlayWindow);
        Ui("btn_HowToPlayClose", howToPlayWindow);
        Tweens(howToPlayWindow);
        GameObject explain = Hidden(Ui("panel_Explain"));

        gMng.btn = menu;
        gMng.cannon = cannon;
        gMng.label_score = score;
        gMng.block = blocks;
        gMng.apple = apples;
        gMng.tree = new[] { tree1, tree2 };
        gMng.readyGo = readyGo;
        gMng.racket = racket;
        gMng.label_time = time;
        gMng.gameOverComp = gGameOver;
        gMng.blockMat = materials;
        gMng.panel_MainUI = mainPanel;
        gMng.btn_NextStage = nextStage;
        gMng.panel_Explain = explain;
        gMng.sp_Sound = soundSprite;
        gMng.panel_Store = store;
        item.item01 = itemLabels[0];
        item.item02 = itemLabels[1];
        item.item03 = itemLabels[2];
        item.cannon = cannon;

        // Menu taps call Btn_Clicked with the tapped object, then any extra step: start also runs
        // item.Init, and how-to-play opens its window.
        taps["btn_start"] = g => { gMng.Btn_Clicked(g); item.Init(); };
        taps["btn_ranking"] = taps["btn_Store"] = taps["btn_popularGames"] = taps["sp_close"] = gMng.Btn_Clicked;
        taps["btn_howtoplay"] = g => { gMng.Btn_Clicked(g); howToPlay.ShowWindow(); };
        taps["btn_NextPage"] = g => howToPlay.NextExplain();
        taps["btn_HowToPlayClose"] = g => { howToPlay.CloseWindow(); gMng.BtnAllShow(); };
        taps["btn_StoreClose"] = g => { store.CloseWindow(); gMng.BtnAllShow(); };
        taps["sp_Sound"] = gMng.Sound;
        taps["btn_NextStage"] = g => gMng.Btn_NextStage();
        taps["btn_Smash"] = g => gRacket.BtnClicked_Smash();
        taps["btn_watchVideo"] = g => gGameOver.ShowAd();
        taps["btn_Upload"] = g => gGameOver.ScoreUpload();
        taps["btn_IDOK"] = g => gGameOver.IDOK();
        taps["btn_IDCancel"] = g => gGameOver.IDCancel();
        taps["btn_Restart"] = g => gMng.Restart();
        taps["panel_Explain"] = g => manager.SendMessage("CloseUserExplain");
    }
}
