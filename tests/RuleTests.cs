/*
 * Checks the rules the jobs rest on in the same way as the job tests: a scene launched through
 * Play from set prefs, console commands typed, and counters, prefs and printed output read back.
 * Times count from the click on btn_start, and play begins about 5.1 s after it.
 */
using UnityEngine;
using Xunit;

// The rules the jobs rest on, typed through the example's console.
public class RuleTests
{
    [Fact]
    public void Combo_counts_hits_within_2_5_s_of_each_shot_and_multiplies_the_points()
    {
        Play.Returning();
        Play.StartGame();
        GGameManager gMng = Play.Manager;
        // Each hit lands on a new shot 3.5 s after the previous one and within 2.5 s of that shot,
        // so the combo grows by one each time.
        Play.Type("hit ball Box1", "wait 3.5", "hit ball Box1", "wait 3.5", "hit ball Box1");
        Assert.Equal(3, gMng.combo);
        Play.Type("wait 3.5", "hit ball Box1");
        Assert.Equal(4, gMng.combo);
        // A ball let go keeps the window's clock running: the next hit comes too late and starts again.
        Play.Type("wait 7", "hit ball Box1");
        Assert.Equal(1, gMng.combo);
        int points = Play.Get<GBox>("Box1").point;
        Play.Type("hit Nest Box1", "wait 62");
        // The results show a combo of 2 and double the box's points, plus the 1000 level bonus.
        Assert.Equal("2", Play.Text("label_combo"));
        Assert.Equal((points * 2 + 1000).ToString(), Play.Text("label_totalscore"));
    }

    [Fact]
    public void The_store_refuses_without_enough_coins_and_at_20_of_an_item()
    {
        Play.Returning("Coin", 2999, "Item02", 20);
        Play.Type("click btn_Store", "click btn_Buy_Item01", "click btn_Buy_Item02");
        // 2999 coins are one short of Item01's 3000, and Item02 is already at 20, so neither sells
        // and no coins are spent.
        Assert.Equal(new[] { 0, 20, 2999 }, new[] { PlayerPrefs.GetInt("Item01"), PlayerPrefs.GetInt("Item02"), PlayerPrefs.GetInt("Coin") });
        Play.Type("click btn_Buy_Item03");
        // Item03 costs 2000, so 2999 leaves 999.
        Assert.Equal(999, PlayerPrefs.GetInt("Coin"));
        Play.Type("click btn_Buy_Item03");
        // 999 is too little for another, so the stock stays at 1.
        Assert.Equal(new[] { "x1", "999" }, new[] { Play.Text("label_Item_03"), Play.Text("label_coin") });
    }

    [Fact]
    public void Items_are_kept_outside_play()
    {
        Play.Returning("Item01", 1, "Item02", 1, "Item03", 1);
        // At 3 s play has not begun, so the item clicks must neither spend stock nor switch on the
        // cannon's flags.
        Play.Type("click btn_start", "wait 3", "click Item_01", "click Item_02", "click Item_03");
        Assert.Equal(new[] { 1, 1, 1 }, new[] { PlayerPrefs.GetInt("Item01"), PlayerPrefs.GetInt("Item02"), PlayerPrefs.GetInt("Item03") });
        Assert.False(Play.Get<GBallGenerate>("Cannon").isPowerUp);
    }

    [Fact]
    public void Stage_after_stage_loads_a_layout_from_block_1_to_13()
    {
        Play.Returning();
        Play.StartGame();
        for (int stage = 1; stage <= 16; stage++)
        {
            Play.ClearStage(stage);
            // Each next stage must appear within 4.2 s, hold 3 to 6 boxes and start play again.
            Assert.Contains("+Stage" + (stage + 1), Play.Type("click btn_NextStage", "wait 4.2"));
            int boxes = Play.Get<GStage>("Stage" + (stage + 1)).boxTotalCnt;
            Assert.InRange(boxes, 3, 6);
            Assert.True(Play.Manager.isPlaying);
        }
    }

    [Fact]
    public void A_first_launch_shows_the_explanation_once_30_s_are_left_and_a_tap_closes_it()
    {
        Play.Launch();
        Play.Type("click btn_start");
        // Play begins near 5.1 s, so 30 s are left at about 35.1 s: the panel is absent by 35 s
        // and shown by 40 s.
        Assert.DoesNotContain("panel_Explain", Play.Type("wait 35"));
        Assert.Contains("+panel_Explain", Play.Type("wait 5"));
        Assert.Contains("-panel_Explain", Play.Type("click panel_Explain"));
        // Once tapped away it does not come back in the next 20 s.
        Assert.DoesNotContain("panel_Explain", Play.Type("wait 20"));
    }

    [Fact]
    public void A_fresh_install_plays_the_hit_sound_until_the_sound_is_turned_off()
    {
        Play.Launch();
        Play.StartGame();
        // With no SoundOnOff saved, sound counts as on.
        Assert.Contains("sound: Snd_TennisBallHit", Play.Type("hit ball Racket"));
        Play.Type("click sp_Sound");
        // Once sound is off, no sound is printed at all.
        Assert.DoesNotContain("sound:", Play.Type("hit ball Racket"));
    }
}
