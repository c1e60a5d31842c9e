/*
 * Plays the game through Play's commands without an account, from the splash screen to menus,
 * pipes, coins, hits, level ends, music and the exit window. Most tests start with Play.Start,
 * which boots the game and waits four seconds for the menu. Waits advance the engine's time, so
 * assertions read the state after that much simulated play. PigBody looks the pig up on each use,
 * so it refers to the current session's object.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The game as a person plays it from the example, without an account.</summary>
public class GameTests {
    static Rigidbody2D PigBody { get { return Play.Named("Piggy").GetComponent<Rigidbody2D>(); } }

    [Fact]
    public void Splash_fades_its_logo_loads_the_game_and_the_in_game_splash_hides() {
        // Uses Boot rather than Start so the splash can be seen. The waits add up: the logo is
        // fully opaque at 1.5 s; at 3.6 s the splash scene's object is gone while the in-game
        // splash panel is still up; by 10.1 s that panel is hidden.
        Play.Boot();
        Play.Do("wait 1.5");
        Assert.Equal(1f, Play.Named("Img_FlappyPig").GetComponent<Image>().color.a, 3);
        Play.Do("wait 2.1");
        Assert.DoesNotContain(Engine.objects, go => go.GetComponent<SplashScreen>() != null);
        Assert.True(Play.UI("Panel_Popup/SplashScreen").activeInHierarchy);
        Play.Do("wait 6.5");
        Assert.False(Play.UI("Panel_Popup/SplashScreen").activeSelf);
    }

    [Fact]
    public void Start_hides_the_menu_shows_the_hud_and_plays_level_one() {
        Play.Start();
        string screen = Play.Do("click btn_Start", "show");
        Assert.Contains("Panel_Popup/btn_TapToStart [button]", screen);
        Assert.Contains("Panel_HUD/tx_Coin: 0", screen);
        Assert.DoesNotContain("btn_Start", screen);
        Assert.Contains("music: Forest", screen);
        // These are the level-one values that RuleTests also checks through UpdateDifficulty_new.
        Assert.Equal(2f, Play.GM.pipeMoveSpeed);
        Assert.Equal(20f, Play.GM.timeLimit);
    }

    [Fact]
    public void Tap_to_start_plays_pipes_from_the_pool_and_scrolls_the_background() {
        Play.Start();
        float menuY = Play.Named("Piggy").transform.position.y;
        Play.Do("wait 0.5");
        // The pig moves on the menu, before any level starts.
        Assert.NotEqual(menuY, Play.Named("Piggy").transform.position.y);
        float ground = Play.Named("CloseShot").transform.position.x;
        Assert.Contains("tx_Level: level 1", Play.Do("click btn_Start", "click btn_TapToStart", "show"));
        Assert.True(Play.Named("Piggy").GetComponent<CircleCollider2D>().enabled);
        Play.Do("wait 11");
        GameObject[] pipes = Engine.objects.Where(go => go.name == "Pipe(Clone)").ToArray();
        // After 11 s, at least one pipe is active left of x 8 and at least one clone is inactive,
        // so clones are kept and reused. The ground layer has moved left.
        Assert.Contains(pipes, pipe => pipe.activeSelf && pipe.transform.position.x < 8);
        Assert.Contains(pipes, pipe => !pipe.activeSelf);
        Assert.True(Play.Named("CloseShot").transform.position.x < ground);
    }

    [Fact]
    public void Pipes_stand_the_pipe_distance_apart() {
        Play.Start();
        Play.Do("click btn_Start", "click btn_TapToStart", "wait 3");
        float[] xs = Engine.objects.Where(go => go.name == "Pipe(Clone)" && go.activeSelf).Select(go => go.transform.position.x).OrderBy(x => x).ToArray();
        // After 3 s, three pipes are active. Their spacing matches the level-one pipe distance of
        // 2.5, to one decimal place.
        Assert.Equal(3, xs.Length);
        Assert.Equal(2.5f, xs[1] - xs[0], 1);
    }

    [Fact]
    public void Taps_lift_the_pig_only_while_playing_and_the_lift_is_capped() {
        Play.Start();
        Play.Do("tap");
        // A tap on the menu leaves the pig still.
        Assert.Equal(0f, PigBody.velocity.y);
        Play.Do("click btn_Start", "click btn_TapToStart", "wait 1", "tap");
        // During play, one tap gives an upward speed of 3.5 to 4, and a second tap gives 4.5 to 5.
        Assert.InRange(PigBody.velocity.y, 3.5f, 4f);
        Play.Do("tap");
        Assert.InRange(PigBody.velocity.y, 4.5f, 5f);
    }

    [Fact]
    public void Coins_add_coin_and_score_and_make_the_pig_heavier() {
        Play.Start();
        Play.Do("click btn_Start", "click btn_TapToStart");
        Piggy piggy = Play.Named("Piggy").GetComponent<Piggy>();
        // Coins are taken 1.3 s apart. After 5 coins the gravity is 1.6, and after 10 it is 1.9.
        for (int i = 0; i < 5; i++) Play.Do("wait 1.3", "coin");
        string screen = Play.Do("show");
        Assert.Contains("Panel_HUD/tx_Coin: 5", screen);
        Assert.Contains("Panel_HUD/Panel_Score/tx_Score: 5", screen);
        Assert.Equal(1.6f, piggy.gravity);
        for (int i = 0; i < 5; i++) Play.Do("wait 1.3", "coin");
        Assert.Equal(1.9f, piggy.gravity);
    }

    [Fact]
    public void A_hit_ends_play_with_the_game_over_panel_a_shake_and_its_music() {
        Play.Start();
        Play.Do("click btn_Start", "click btn_TapToStart", "wait 1.3", "coin");
        Vector3 camera = Camera.main.transform.position;
        string output = Play.Do("hit");
        // The camera moves on the hit and is back where it started 0.1 s later.
        Assert.NotEqual(camera.x, Camera.main.transform.position.x);
        string screen = Play.Do("wait 0.1", "show");
        Assert.Equal(camera.x, Camera.main.transform.position.x);
        Assert.Contains("play SA_hit", output);
        Assert.Contains("Panel_GameOver/img_Level/Text: 1", screen);
        // The single coin gives a score of 1 on level 1.
        Assert.Contains("Panel_GameOver/img_Score/Text: 1", screen);
        Assert.Contains("music: Dead", screen);
        Assert.Equal(GameManager.GAMESTATES.GAMESTATE_END, Play.GM.GameState);
    }

    [Fact]
    public void Restart_goes_back_to_the_menu_at_level_one_with_score_zero() {
        Play.Start();
        Play.Do("click btn_Start");
        Play.PlayLevel(1, "l");
        Play.Do("click btn_NextLevel", "wait 3", "click btn_TapToStart", "wait 1.3", "coin", "hit");
        string screen = Play.Do("click btn_Restart", "show");
        Assert.Contains("btn_Start [button]", screen);
        Assert.DoesNotContain("Panel_GameOver", screen);
        Assert.Contains("music: SA_open", screen);
        Assert.Equal(1, Play.GM.getCurrentLevel());
        Assert.Equal(0, Play.GM.totalScore);
        // Restart also deactivates every pipe clone.
        Assert.DoesNotContain(Engine.objects, go => go.name == "Pipe(Clone)" && go.activeSelf);
    }

    [Fact]
    public void Level_end_slides_the_bonus_in_and_settles_score_times_level_times_bonus() {
        Play.Start();
        // The waits add up to 1.3 + 1.3 + 17.5 = 20.1 s, the same total PlayLevel uses for two
        // coins, at which point the ending bonus is active.
        Play.Do("click btn_Start", "click btn_TapToStart", "wait 1.3", "coin", "wait 1.3", "coin", "wait 17.5");
        Transform ending = Play.Named("EndingBonus").transform;
        Assert.True(ending.gameObject.activeSelf);
        Play.Do("wait 3.1");
        Assert.Equal(8.2f, ending.localPosition.x, 3);
        Assert.Equal(1f, PigBody.velocity.x);
        // The s tunnel settles 2 coins × level 1 × bonus 3 = 6, and 6 is saved as the best score.
        string screen = Play.Do("bonus s", "wait 1.1", "show");
        Assert.Contains("Panel_MoneySattled/img_Coin/Text: 2", screen);
        Assert.Contains("Panel_MoneySattled/img_Level/Text: 1", screen);
        Assert.Contains("Panel_MoneySattled/img_Bonus/Text: 3", screen);
        Assert.Contains("Panel_MoneySattled/img_Score/Text: 6", screen);
        Assert.Contains("music: SA_moneySattled", screen);
        Assert.Equal(6f, SaveData.ins().SaveBestScore);
    }

    [Fact]
    public void Skip_ends_the_count_then_goes_on_to_level_two() {
        Play.Start();
        Play.Do("click btn_Start");
        Play.PlayLevel(1, "m");
        Play.Do("click btn_SkipAnim");
        // The first skip finishes the count but leaves the panel up. The second closes it and
        // moves on to level 2.
        Assert.True(Play.UI("Panel_Popup/ResultWindow/Panel_MoneySattled").activeSelf);
        string screen = Play.Do("click btn_SkipAnim", "show");
        Assert.False(Play.UI("Panel_Popup/ResultWindow/Panel_MoneySattled").activeSelf);
        Assert.Equal(2, Play.GM.getCurrentLevel());
        Assert.Equal("blank2", Play.Named("Background").transform.Find("Image1").GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(Play.GM.timeLimit > 22f);
        // Tap to start appears only after 3 s, together with the level-two music.
        Assert.DoesNotContain("btn_TapToStart", screen);
        screen = Play.Do("wait 3", "show");
        Assert.Contains("btn_TapToStart [button]", screen);
        Assert.Contains("music: New waterfall", screen);
    }

    [Fact]
    public void A_lower_score_later_in_the_run_keeps_the_best_score() {
        Play.Start();
        Play.Do("click btn_Start");
        Play.PlayLevel(2, "s");
        Play.Do("click btn_NextLevel", "wait 3", "click btn_TapToStart", "hit", "click btn_Restart", "click btn_Start");
        Play.PlayLevel(1, "l");
        // The best score of 6 from the s tunnel on level one outlasts the later run's lower
        // result.
        Assert.Equal(6f, SaveData.ins().SaveBestScore);
    }

    [Fact]
    public void The_back_key_opens_the_exit_window_which_cancels_or_quits() {
        Play.Start();
        Assert.Contains("ExitWindow/btn_ExitCancel [button]", Play.Do("key Escape", "show"));
        Assert.DoesNotContain("ExitWindow", Play.Do("click btn_ExitCancel", "show"));
        Play.Do("key Escape", "click btn_ExitConfirm");
        Assert.True(Engine.hasQuit);
    }

    [Fact]
    public void Music_and_effects_play_and_the_level_music_cycles_every_five_levels() {
        Play.Start();
        Assert.Contains("music: SA_open", Play.Do("show"));
        string output = Play.Do("click btn_Start", "click btn_TapToStart", "wait 1.3", "coin", "hit");
        // Each clip name must be followed by a newline, so a name that is only a prefix of a
        // longer clip does not count as a match.
        foreach (string clip in new[] { "SA_button", "sfx_wing", "SA_coin", "SA_hit", "SA_die", "Dead" }) Assert.Contains("play " + clip + "\n", output);
        string[] stages = { "Forest", "New waterfall", "Harbor", "SA_stage", "Night time", "Forest" };
        // Level 6 plays the same music as level 1.
        for (int level = 1; level <= stages.Length; level++) {
            SoundManager.ins.PlayLevelMusic(level);
            Assert.Equal(stages[level - 1], SoundManager.ins.musicSource.clip.name);
        }
    }

    [Fact]
    public void The_shop_warns_when_not_signed_in() {
        Play.Start();
        Assert.Contains("WarnWindow/Text: Please connect", Play.Do("click btn_MenuShop", "show"));
        Assert.False(Play.UI("Panel_Shop").activeSelf);
        Play.Do("click btn_Back");
        Assert.False(Play.UI("Panel_Popup/WarnWindow").activeSelf);
    }
}
