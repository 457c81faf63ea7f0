/*
 * Checks each job end to end by launching the scene through Play with chosen PlayerPrefs, typing
 * console commands such as click, wait, drag, key and hit, and reading back labels, components,
 * prefs and what the console printed. Every test starts from Launch or Returning, which delete the
 * prefs file and build a new scene, so no saved state carries from one test to the next. Times
 * count from the click on btn_start: play begins about 5.1 s later and then runs on a clock of
 * about 60 s. A restart within a test is Host.NewScene followed by Program.Start, which keeps the
 * saved prefs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One test a job of ../shared/jobs.md, typed through the example's console.
public class JobTests
{
    [Fact]
    public void Launch_loads_the_saved_player_and_sound_choice()
    {
        // Launch stores each int value with SetInt and each string with SetString, then starts the
        // scene, so the game reads these pairs as saved progress.
        Play.Launch("Level", 4, "Exp", 7, "BestScore", 5000, "SoundOnOff", "Off", "Coin", 123);
        GState state = Play.Get<GState>("GameManager");
        // TotalExp 600 is four levels at 150 each, the same rate that gives 300 at level 2 in the
        // Exp test below.
        Assert.Equal(new[] { 4, 7, 600, 5000 }, new[] { state.Level, state.Exp, state.TotalExp, state.BestScore });
        Assert.Equal(123, PlayerPrefs.GetInt("Coin"));
        Assert.Equal("Btn_Sound_Off", Play.Get<UISprite>("sp_Sound").spriteName);
        // A saved SoundOnOff of Off must both swap the button sprite and mute the background
        // music.
        Assert.Equal(0f, Play.Manager.bgSound.volume);
    }

    [Fact]
    public void First_launch_saves_level_1_and_10000_coins_at_level_1()
    {
        // With the prefs file deleted and nothing set, the game itself must write the starting
        // level and coins.
        Play.Launch();
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
        Assert.Equal(10000, PlayerPrefs.GetInt("Coin"));
        Assert.Equal("Btn_Sound_On", Play.Get<UISprite>("sp_Sound").spriteName);

        // Buy an item, play a game with no hit: the results say level 1, and the next launch keeps the coins.
        Play.Type("click btn_Store", "click btn_Buy_Item02", "click btn_StoreClose");
        // StartGame clicks start and waits 6.5 s, past the cannon's first shot.
        Play.StartGame();
        Play.Type("wait 62");
        // No box reached the nest, so there is no experience: 0 of the 150 needed for level 2,
        // plus the flat 1000 level bonus at level 1.
        Assert.Equal(new[] { "Lv. 1", "0 / 150", "1000" }, new[] { Play.Text("label_level"), Play.Text("label_exp"), Play.Text("label_levelbonus") });
        Play.Type("click btn_Restart");
        Host.NewScene();
        Program.Start();
        // 10000 less 1500 for Item02; a game with no points earns 0 gold, so banking it on restart
        // adds nothing.
        Assert.Equal(8500, PlayerPrefs.GetInt("Coin"));
        Assert.Equal(1, Play.Get<GState>("GameManager").Level);
    }

    [Fact]
    public void Starting_builds_stage_1_glides_the_camera_and_fires_a_ball_every_3_5_s()
    {
        Play.Returning();
        Play.Type("click btn_start");
        Assert.False(Play.Visible("btn_start"));
        GameObject stage = Play.Object("Stage1");
        for (int i = 0; i < stage.transform.childCount; i++)
        {
            Transform box = stage.transform.GetChild(i);
            string material = box.GetComponent<MeshRenderer>().material.name;
            // A box is worth the last two digits of its material name plus 10 on stage 1 (stage 2
            // adds 20, as the next-stage test checks), so a material ending in 03 gives 13 points.
            Assert.Equal(int.Parse(material.Substring(material.Length - 2)) + 10, box.GetComponent<GBox>().point);
        }
        Assert.NotNull(Play.Object("Tree1").transform.FindChild("apples"));
        Assert.NotNull(Play.Object("Tree2").transform.FindChild("apples"));
        // At 5 s play has not begun yet and the camera has already settled at height 2.5.
        Play.Type("wait 5");
        Assert.False(Play.Manager.isPlaying);
        Assert.Equal(2.5f, Play.Object("Main Camera").transform.position.y, 3);
        Play.Type("wait 0.2");
        Assert.True(Play.Manager.isPlaying);
        // The first ball is fired about 1 s after play begins.
        Assert.Single(Host.scene, g => g.name == "ball");
        Play.Type("wait 3.5");
        // A second ball follows 3.5 s after the first.
        Assert.Equal(2, Host.scene.Count(g => g.name == "ball"));
        Play.Type("wait 3.5");
        Assert.Equal(2, Host.scene.Count(g => g.name == "ball"));
        // 12.2 s after the click is about 7.1 s of play, so 53 of the 60 s are shown as left.
        Assert.Equal("53", Play.Text("label_time"));
    }

    [Fact]
    public void The_racket_follows_a_drag_the_arrow_keys_and_swings()
    {
        Play.Returning();
        Play.StartGame();
        GameObject handle = Play.Object("RacketHandle");
        // Drags from screen point (474, 225) to (574, 245), a delta of (100, 20).
        Play.Type("drag 474 225 574 245");
        // The printed position is compared to two decimals; the rotation after it is not checked.
        Assert.StartsWith("RacketHandle at (-0.37, 1.94, -8.30) turned (", Play.Type("where RacketHandle"));
        Assert.Equal(new Vector2(100, 20), handle.GetComponent<GDrag>().touch_DeltaPos);
        float x = handle.transform.position.x;
        Play.Type("key LeftArrow 1");
        // Holding the left arrow moves the handle 2.5 in plus x, compared to two decimals.
        Assert.Equal(x + 2.5f, handle.transform.position.x, 2);
        Play.Type("key Space");
        Assert.True(Play.Get<Animation>("Racket").isPlaying);
        Play.Type("click btn_Smash", "wait 0.1");
        // 0.1 s into a smash the handle is turned to 130 degrees about y, and 0.3 s later it has
        // swung past 180.
        Assert.Equal(130f, handle.transform.eulerAngles.y, 0);
        Play.Type("wait 0.3");
        Assert.True(handle.transform.eulerAngles.y > 180f);
    }

    [Fact]
    public void Returning_a_ball_pushes_it_by_the_last_drag_and_plays_the_hit_sound()
    {
        Play.Returning();
        Play.StartGame();
        Rigidbody ball = Play.Get<Rigidbody>("ball");
        Vector3 before = ball.velocity;
        // Makes the ball touch the racket through the console, whose output lists the sound played
        // and the spawned effect.
        string printed = Play.Type("hit ball Racket");
        // With no drag yet, the change in velocity is (0, 6, 20) less 0.1962 in y.
        Play.Near(new Vector3(0f, 6f - 0.1962f, 20f), ball.velocity - before);
        Assert.Contains("sound: Snd_TennisBallHit", printed);
        Assert.Contains("+RacketHitEffect(Clone)", printed);

        // A drag of (10, -20) turns the push into (16, 2, 20), less the same 0.1962 in y, so the
        // last drag sets the direction.
        Play.Type("drag 474 225 484 205");
        before = ball.velocity;
        Play.Type("hit ball Racket");
        Play.Near(new Vector3(16f, 2f - 0.1962f, 20f), ball.velocity - before);
    }

    [Fact]
    public void Boxes_in_the_nest_score_and_the_last_clears_the_stage()
    {
        Play.Returning();
        Play.StartGame();
        Play.Type("hit ball Box1", "hit ball Box2");
        // Two boxes hit by the same ball count as a single combo.
        Assert.Equal(1, Play.Manager.combo);
        int points = Play.Get<GBox>("Box1").point;
        // Dropping Box1 into the nest scores its points, removes it from the scene and gives 1
        // experience.
        string printed = Play.Type("hit Nest Box1");
        Assert.Equal(points, Play.Manager.score);
        Assert.Contains("-Box1", printed);
        Assert.Equal(1, Play.Get<GState>("GameManager").Exp);
        // ClearStage sends every box into the nest, using the count the stage's GStage holds.
        Play.ClearStage(1);
        Assert.True(Play.Visible("btn_NextStage"));
        Assert.False(Play.Manager.isPlaying);
        // Clearing removes the stage object and stops play until the next stage is chosen.
        Assert.Null(Play.Object("Stage1"));
    }

    [Fact]
    public void Next_stage_loads_a_later_layout_and_plays_again()
    {
        Play.Returning();
        Play.StartGame();
        Play.ClearStage(1);
        Play.Type("click btn_NextStage");
        Assert.False(Play.Visible("btn_NextStage"));
        Transform box = Play.Object("Stage2").transform.GetChild(0);
        string material = box.GetComponent<MeshRenderer>().material.name;
        Assert.Equal(int.Parse(material.Substring(material.Length - 2)) + 20, box.GetComponent<GBox>().point);
        // 4.2 s after the click, play has resumed at level 2.
        Play.Type("wait 4.2");
        Assert.True(Play.Manager.isPlaying);
        Assert.Equal(2, Play.Manager.level);
    }

    [Fact]
    public void An_apple_drops_and_gives_a_bonus_with_a_floating_label()
    {
        Play.Returning();
        Play.StartGame();
        string printed = Play.Type("hit ball apple1");
        // The apple stops being kinematic, so physics lets it fall.
        Assert.False(Play.Get<Rigidbody>("apple1").isKinematic);
        // Each apple gives a bonus of 200 and 2 experience.
        Assert.Equal(200, Play.Manager.bonus);
        Assert.Equal(2, Play.Get<GState>("GameManager").Exp);
        Assert.Contains("+Label_Bonus(Clone)", printed);
        Assert.Contains("-Label_Bonus(Clone)", Play.Type("wait 1"));
    }

    [Fact]
    public void Items_add_time_bigger_balls_and_faster_fire_for_10_s()
    {
        // The stocks start at 1, 2 and 2; the item03 label shows the third one's stock.
        Play.Returning("Item01", 1, "Item02", 2, "Item03", 2);
        Play.StartGame();
        Assert.Equal("2", Play.Text("item03"));
        string printed = Play.Type("click Item_01");
        // At 6.5 s about 1.4 s of play have passed, leaving about 59; Item01 adds 10 s to make 69.
        Assert.Equal("69", Play.Text("label_time"));
        Assert.Contains("sound: Item_Use", printed);
        // Using an item takes one from the saved stock at once; with none left, the second click
        // changes nothing.
        Assert.Equal(0, PlayerPrefs.GetInt("Item01"));
        Play.Type("click Item_01");
        Assert.Equal("69", Play.Text("label_time"));
        Play.Type("click Item_02", "click Item_03");
        GBallGenerate cannon = Play.Get<GBallGenerate>("Cannon");
        // Item02 and Item03 switch on the cannon's two flags, and Item03's stock falls from 2 to
        // 1.
        Assert.True(cannon.isPowerUp && cannon.isSpeedUp);
        Assert.Equal("1", Play.Text("item03"));
        // Used again 5 s later, each lasts 10 s from the second use.
        Play.Type("wait 5", "click Item_02", "click Item_03", "wait 6");
        // 11 s after the first use both flags still hold, because the second use restarted their
        // 10 s.
        Assert.True(cannon.isPowerUp && cannon.isSpeedUp);
        Play.Type("wait 4.1");
        // 10.1 s after the second use both have run out.
        Assert.False(cannon.isPowerUp || cannon.isSpeedUp);
    }

    [Fact]
    public void Time_up_shows_the_results_and_saves_a_new_best_score()
    {
        Play.Returning("BestScore", 100);
        Play.StartGame();
        int points = Play.Get<GBox>("Box1").point;
        // One apple and one box, then 60.5 s: the clock has run out but the results are not shown
        // yet, and they appear within another second.
        Play.Type("hit ball apple1", "hit Nest Box1", "wait 60.5");
        Assert.False(Play.Visible("panel_GameOver"));
        Play.Type("wait 1");
        Assert.True(Play.Visible("panel_GameOver"));
        Assert.True(Play.Visible("sp_BestScore"));
        // The total adds the box's points, the apple's 200 bonus and the 1000 level bonus; it
        // beats the saved 100, so the best-score sprite shows and the pref is raised.
        int total = points + 200 + 1000;
        // Experience 3 is 1 for the box and 2 for the apple; gold is the points times 1.5,
        // truncated, so 13 points give 19 gold.
        Assert.Equal(new[] { points.ToString(), "0", "200", "1000", total.ToString(), "Lv. 1", "3 / 150", ((int)(points * 1.5f)).ToString() },
            new[] { "label_point", "label_combo", "label_bonus", "label_levelbonus", "label_totalscore", "label_level", "label_exp", "label_gold" }.Select(Play.Text));
        Assert.Equal(total, PlayerPrefs.GetInt("BestScore"));
        // F2 hides the results window and F1 brings it back.
        Play.Type("key F2", "wait 1");
        Assert.False(Play.Visible("panel_GameOver"));
        Play.Type("key F1", "wait 1");
        Assert.True(Play.Visible("panel_GameOver"));
    }

    [Fact]
    public void A_watched_video_raises_the_gold_by_a_fifth_once()
    {
        Play.Returning();
        Play.PlayToResults(1);
        int gold = int.Parse(Play.Text("label_gold"));
        Play.Type("click btn_watchVideo");
        // The video adds a fifth, truncated, so 19 gold becomes 22, and its button hides so it
        // cannot be used twice.
        Assert.Equal(((int)(gold * 1.2f)).ToString(), Play.Text("label_gold"));
        Assert.False(Play.Visible("btn_watchVideo"));
    }

    [Fact]
    public void Restart_banks_the_gold_and_returns_to_the_menu()
    {
        Play.Returning();
        Play.PlayToResults(1);
        int gold = int.Parse(Play.Text("label_gold"));
        Play.Type("click btn_Restart", "wait 1");
        // Restart adds the shown gold to the 10000 coins Returning starts from.
        Assert.Equal(10000 + gold, PlayerPrefs.GetInt("Coin"));
        Assert.Null(Play.Object("Stage1"));
        Assert.Null(Play.Object("apples"));
        Assert.True(Play.Visible("btn_start"));
        Assert.False(Play.Visible("panel_GameOver") || Play.Visible("label_score"));
        Play.Near(new Vector3(-0.8f, 1.85f, -8f), Play.Object("Racket").transform.position);
    }

    [Fact]
    public void The_store_sells_items_for_coins_and_they_show_in_play()
    {
        Play.Returning("Item02", 4);
        Play.Type("click btn_Store");
        Assert.Equal(new[] { "x0", "x4", "x0", "10000" }, new[] { "label_Item_01", "label_Item_02", "label_Item_03", "label_coin" }.Select(Play.Text));
        Play.Type("click btn_Buy_Item01", "click btn_Buy_Item02", "click btn_Buy_Item03");
        // One of each costs 6500 together, taking the coins from 10000 to 3500.
        Assert.Equal(new[] { "x1", "x5", "x1", "3500" }, new[] { "label_Item_01", "label_Item_02", "label_Item_03", "label_coin" }.Select(Play.Text));
        Play.Type("click btn_StoreClose", "wait 1");
        Assert.False(Play.Visible("panel_Store"));
        // Once play starts, the console prints the stocks the game read after the purchases.
        Assert.Contains("item01: 1\nitem02: 5\nitem03: 1", Play.Type("click btn_start", "wait 6.5").Replace("\r", ""));
    }

    [Fact]
    public void The_sound_button_toggles_the_music_and_the_choice_outlives_a_restart()
    {
        Play.Returning();
        // The console prints the button's new sprite, and turning sound off mutes the music at
        // once.
        Assert.Contains("sp_Sound: Btn_Sound_Off", Play.Type("click sp_Sound"));
        Assert.Equal(0f, Play.Manager.bgSound.volume);
        Host.NewScene();
        Program.Start();
        // After a restart the button's normal sprite still shows Off, read from the saved choice.
        Assert.Equal("Btn_Sound_Off", Play.Get<UIButton>("sp_Sound").normalSprite);
        Assert.DoesNotContain("sound: Snd_Bg", Play.Type("click btn_start", "wait 6"));
        Play.Type("click sp_Sound");
        Assert.Equal(1f, Play.Manager.bgSound.volume);
        // Turning sound back on restores full volume and saves On.
        Assert.Equal("On", PlayerPrefs.GetString("SoundOnOff"));
    }

    [Fact]
    public void How_to_play_flips_its_two_pages_and_closes_to_the_menu()
    {
        Play.Returning();
        // Opening the panel shows the first page, and each next-page click alternates between the
        // two textures.
        Assert.Contains("+panel_HowToPlay\ntexture_Explain: HowToPlay_01", Play.Type("click btn_howtoplay").Replace("\r", ""));
        Assert.Contains("texture_Explain: HowToPlay_02", Play.Type("click btn_NextPage"));
        Assert.Contains("texture_Explain: HowToPlay_01", Play.Type("click btn_NextPage"));
        string printed = Play.Type("click btn_HowToPlayClose", "wait 1");
        Assert.Contains("-panel_HowToPlay", printed);
        Assert.Contains("+btn_start", printed);
    }

    [Fact]
    public void Escape_resets_a_game_and_quits_from_the_menu()
    {
        Play.Returning();
        Play.StartGame();
        Play.ClearStage(1);
        // Escape during stage 2 removes the stage, sets curStage back to 1 and shows the menu;
        // only a second Escape, from the menu, quits.
        Play.Type("click btn_NextStage", "wait 5", "key Escape");
        Assert.Null(Play.Object("Stage2"));
        Assert.Equal(1, Play.Manager.curStage);
        Assert.True(Play.Visible("btn_start"));
        Assert.False(Host.quit);
        Play.Type("key Escape");
        Assert.True(Host.quit);
    }

    [Fact]
    public void Exp_raises_the_level_at_150_per_level_and_is_saved()
    {
        // 149 experience is one short of the 150 needed for level 2.
        Play.Returning("Exp", 149);
        Play.StartGame();
        Play.Type("hit Nest Box1");
        GState state = Play.Get<GState>("GameManager");
        // The box's 1 experience raises the level and resets Exp to 0, and TotalExp at 150 per
        // level becomes 300.
        Assert.Equal(new[] { 2, 0, 300 }, new[] { state.Level, state.Exp, state.TotalExp });
        Play.Type("hit ball apple1", "wait 62");
        // The apple's 2 experience and the new level are saved when the game ends.
        Assert.Equal(new[] { 2, 2, 300 }, new[] { PlayerPrefs.GetInt("Level"), PlayerPrefs.GetInt("Exp"), PlayerPrefs.GetInt("Totalexp") });
        Host.NewScene();
        Program.Start();
        Assert.Equal(new[] { 2, 2, 300 }, new[] { state.Level, state.Exp, state.TotalExp });
    }
}
