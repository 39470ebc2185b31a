/*
 * Checks the game's behaviours end to end. Each test begins with a launch of a scene with chosen
 * prefs through Play, drives it with Host clicks, swipes and waits, and asserts on the objects,
 * sprites, texts, sounds, prefs and Global state that result. Play.StartRun opens the Game scene
 * with the guide already seen, a fixed random seed and only the named spawners switched on, so
 * creature positions and timings repeat from run to run. Play.EndRun builds on StartRun to reach
 * the ending screen, which the revive and replay tests start from.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>One test for each job in design.md, through the example's launch and commands.</summary>
public class JobTests
{
    [Fact]
    public void Splash_waits_a_second_then_loads_the_game_and_keeps_the_music()
    {
        Play.Launch("Loading");
        // At 0.96 s the wait is just under one second, and 0.1 s later it is just past it, so the
        // scene change is pinned to a 0.1 s window. The music must still be playing after that
        // load.
        Host.Wait(0.96f);
        Assert.Equal("Loading", Engine.SceneName);
        Host.Wait(0.1f);
        Assert.Equal("Game", Engine.SceneName);
        Assert.True(Play.Playing(Play.Find("audio"), "bgm"));
        Assert.NotNull(Play.Find("CanvasHome"));
    }

    [Fact]
    public void Home_screen_shows_the_best_score_and_toggles_effects_until_the_next_launch()
    {
        // The HighScore pref written before launch is what the home screen shows.
        Play.Launch("Game", "HighScore=42");
        Host.Wait(0.1f);
        Assert.Equal("42", Play.Text("CanvasHome/score"));
        Assert.Equal("EffectOpen", Play.Sprite("CanvasHome/voleffect"));

        Host.Click("CanvasHome/voleffect");
        Assert.Equal("EffectClose", Play.Sprite("CanvasHome/voleffect"));
        Assert.False(Global.IsEffectOpen);
        // A stored 1 goes with effects closed and a 0 with effects open; the last click below
        // checks the reverse.
        Assert.Equal(1, PlayerPrefs.GetInt("EffectOn"));

        // Host.Launch reuses the same prefs file, where Play.Launch would overwrite it, so what
        // the first run stored must carry over to this launch.
        Host.Quit();
        Host.Launch("Game", Play.PrefsFile);
        Host.Wait(0.1f);
        Assert.Equal("EffectClose", Play.Sprite("CanvasHome/voleffect"));
        Assert.False(Global.IsEffectOpen);

        Host.Click("CanvasHome/voleffect");
        Assert.True(Global.IsEffectOpen);
        Assert.Equal(0, PlayerPrefs.GetInt("EffectOn"));
    }

    [Fact]
    public void First_start_goes_through_three_tips_then_runs_and_remembers_the_guide()
    {
        Play.Launch("Game");
        Host.Wait(0.1f);
        Host.Click("CanvasHome/start");
        Assert.Null(Play.Find("CanvasHome"));
        // The guide appears a couple of frames after start, and each click on manager moves on one
        // tip. Gameplay only begins after the third click.
        Host.Wait(0.04f);
        Assert.Equal("Tip0", Play.Sprite("CanvasUserGuide/usertips"));
        Host.Click("CanvasUserGuide/manager");
        Assert.Equal("Tip1", Play.Sprite("CanvasUserGuide/usertips"));
        Host.Click("CanvasUserGuide/manager");
        Assert.Equal("Tip2", Play.Sprite("CanvasUserGuide/usertips"));
        Assert.False(Global.IsGamePlay);

        Host.Click("CanvasUserGuide/manager");
        Assert.Null(Play.Find("CanvasUserGuide"));
        Assert.True(Global.IsGamePlay);
        Assert.Equal(new Vector3(-60, 64, 0), Play.PlayerAt);
        Assert.Equal(1, PlayerPrefs.GetInt("OpenUserGuide"));
        // Fails unless a common beetle appears within 2 s, so spawning starts as soon as the guide
        // closes.
        Play.First("BeetleCommon", 2);
    }

    [Fact]
    public void Start_places_the_player_in_lane_2_shows_the_score_and_spawns()
    {
        // OpenUserGuide=1 skips the guide, so start goes straight to the run.
        Play.Launch("Game", "OpenUserGuide=1");
        Host.Wait(0.1f);
        Host.Click("CanvasHome/start");

        Assert.Null(Play.Find("CanvasHome"));
        Assert.Null(Play.Find("CanvasUserGuide"));
        Assert.Equal(new Vector3(-60, 64, 0), Play.PlayerAt);
        Assert.Equal(2, Player.CurrentIndex);
        Assert.Equal("0", Play.Text("Canvas/score"));
        // A beetle starts off-screen at y -1000; the next assert needs it to have risen 0.1 s
        // later.
        GameObject beetle = Play.First("BeetleCommon", 2);
        Assert.Equal(-1000, beetle.transform.position.y);
        Host.Wait(0.1f);
        Assert.True(beetle.transform.position.y > -1000);
    }

    [Fact]
    public void Swipes_up_and_down_move_the_player_until_release_or_a_bar_with_the_move_sound()
    {
        Play.StartRun(1);
        GameObject player = Play.Find("CanvasPlayer/player");

        Host.Swipe("up", 0.5f);
        float climbed = Play.PlayerAt.y - 64;
        // The range expects up moves at 600 per second. Half a second gives 300, and the upper
        // bound, 348 (0.58 s), leaves room for frames around press and release.
        Assert.InRange(climbed, 600 * 0.5f, 600 * 0.58f);
        Assert.True(Play.Playing(player, "updown"));
        Host.Wait(0.1f);
        // After release the player stays put and the move sound stops.
        Assert.Equal(64 + climbed, Play.PlayerAt.y);
        Assert.False(Play.Playing(player, "updown"));

        Host.Swipe("down", 0.5f);
        // Down moves are expected at 850 per second, so the bounds are 425 to 493.
        Assert.InRange(64 + climbed - Play.PlayerAt.y, 850 * 0.5f, 850 * 0.58f);

        // A 3 s swipe covers more than the screen, so the player must stop near ±959. Down must
        // land in -1009..-891 and up in 896..1009, with the move sound off once stopped.
        Host.Swipe("down", 3);
        Assert.InRange(Play.PlayerAt.y, -959 - 50, -959 + 51 + 17);
        Assert.False(Play.Playing(player, "updown"));
        Host.Swipe("up", 3);
        Assert.InRange(Play.PlayerAt.y, 959 - 51 - 12, 959 + 50);
    }

    [Fact]
    public void Sideways_swipes_jump_one_lane_each()
    {
        Play.StartRun(1);

        // Each 0.2 s wait lets a lane jump finish. Lanes 1, 2 and 3 sit at x -300, -60 and 60, so
        // the spacing is uneven.
        Host.Swipe("left");
        Host.Wait(0.2f);
        Assert.Equal(1, Player.CurrentIndex);
        Assert.Equal(-300, Play.PlayerAt.x);

        // A 1 s sideways swipe still moves a single lane.
        Host.Swipe("right", 1);
        Host.Wait(0.2f);
        Assert.Equal(2, Player.CurrentIndex);
        Assert.Equal(-60, Play.PlayerAt.x);

        Host.Swipe("right");
        Host.Wait(0.2f);
        Assert.Equal(3, Player.CurrentIndex);
        Assert.Equal(60, Play.PlayerAt.x);
    }

    [Fact]
    public void Spawners_start_after_their_delays_and_the_stage_changes_the_settings()
    {
        // Each window is a spawner's start delay plus its random gap. For example, a common beetle
        // is expected 0.5 + 0.8 = 1.3 to 0.5 + 1.2 = 1.7 s after start. Running one spawner alone
        // with seed 3 keeps each timing separate and repeatable.
        foreach ((string kind, float from, float to) in new[]
        {
            ("BeetleCommon", 0.5f + 0.8f, 0.5f + 1.2f),
            ("BeetleHorn", 10 + 4f, 10 + 8f),
            ("TreeSnake", 10.5f + 2, 10.5f + 4),
            ("Grasshopper", 20 + 4f, 20 + 7f),
            ("Spider", 30 + 4f, 30 + 8f),
        })
        {
            Play.StartRun(3, kind);
            float started = Time.time;
            Play.First(kind);
            Assert.InRange(Time.time - started, from, to);
        }

        // A stage lasts 10 s. At 10.1 s, cnt becomes 1 and the next stage's values apply: beetle
        // speed rises from 400 to 450 and the beetle gap's lower end drops from 0.8 to 0.7.
        GameCtr game = Play.StartRun(1);
        Assert.Equal(0, game.cnt);
        Host.Wait(10.1f);
        Assert.Equal(1, game.cnt);
        Assert.Equal(450, Global.BeetleCommonUpSpeed);
        Assert.Equal(0.7f, game.BeetleCommonGenerateTimeFrom);
        Assert.Equal(7, game.SpiderGenerateTimeFrom);
    }

    [Fact]
    public void Common_beetle_stomped_gives_2_with_a_toast_and_a_sound_and_arcs_away()
    {
        Play.StartRun(1, "BeetleCommon");
        GameObject beetle = Play.Stomp("BeetleCommon");

        // A stomp scores 2 at once, shows one ScoreAdd2 toast and plays collide on the player. The
        // score text and the beetle's falling arc follow within 0.1 s.
        Assert.Equal(2, Global.score);
        Assert.False(Global.IsPlayerDead);
        Assert.True(beetle.GetComponent<BeetleCommon>().IsDead);
        Assert.True(Play.Playing(Play.Find("CanvasPlayer/player"), "collide"));
        Assert.Single(Play.Creatures("ScoreAdd2"));
        Vector3 stomped = beetle.transform.position;
        Host.Wait(0.1f);
        Assert.Equal("2", Play.Text("Canvas/score"));
        Assert.True(beetle.transform.position.y < stomped.y - 100);
        Assert.NotEqual(stomped.x, beetle.transform.position.x);
    }

    [Fact]
    public void Horned_beetle_plays_its_sound_and_kills_even_when_stomped()
    {
        Play.StartRun(1, "BeetleHorn");
        GameObject beetle = Play.First("BeetleHorn");
        // The horn sound should already be looping a couple of frames after the beetle appears.
        Host.Wait(0.04f);
        AudioSource sound = beetle.GetComponent<AudioSource>();
        Assert.True(sound.isPlaying && sound.loop);
        Assert.Equal("horn", sound.clip.name);

        Play.ToLane(Play.LaneOf(beetle));
        // Coming down on a horned beetle kills the player: no score is added and the horn stops.
        Host.Swipe("down", 1.5f, () => Global.IsPlayerDead);
        Assert.True(Global.IsPlayerDead);
        Assert.Equal(0, Global.score);
        Assert.False(sound.isPlaying);
    }

    [Fact]
    public void Grasshopper_stomped_while_idle_gives_5()
    {
        // Seed 1: it hops from lane 1 and lands idle in lane 2, the player's, at y -719.
        Play.StartRun(1, "Grasshopper");
        GameObject grasshopper = Play.First("Grasshopper");
        // Waits up to 5 s for the grasshopper to settle above y -800 with a Ready sprite, meaning
        // it is idle. Its x, between -100 and -60, puts it in lane 2.
        Assert.True(Play.Until(() => grasshopper.transform.position.y > -800
            && grasshopper.GetComponent<UnityEngine.UI.Image>().sprite.name.Contains("Ready"), 5));
        float landed = grasshopper.transform.position.x;
        Assert.True(landed > -100 && landed < -60);

        // The swipe stops as soon as the player scores or dies, so only the first contact counts.
        Host.Swipe("down", 1.5f, () => Global.score > 0 || Global.IsPlayerDead);
        Assert.Equal(5, Global.score);
        Assert.False(Global.IsPlayerDead);
        Assert.True(grasshopper.GetComponent<Grasshopper>().IsDead);
    }

    [Fact]
    public void Spider_thread_touched_gives_5_drops_the_spider_and_lifts_the_thread()
    {
        // Seed 9: the first spider comes down in column 2, at x -100, just right of lane 1.
        Play.StartRun(9, "Spider");
        // Lane 1 and a 1 s climb put the player high and left of the thread at x -100.
        Play.ToLane(1);
        Host.Swipe("up", 1);
        GameObject spider = Play.First("Spider");
        Assert.Equal(-100, spider.transform.position.x);
        // The spider must come below y 400 within 2 s, with its thread lowered under the top edge
        // at 1920.
        Assert.True(Play.Until(() => spider.transform.position.y < 400, 2));
        GameObject line = Play.Find("Canvas/spiderline3");
        Assert.True(line.transform.position.y < 1920);

        // Jumping from lane 1 (x -300) to lane 2 (x -60) crosses the thread at x -100. That gives
        // 5 points, sends the thread back to y 1920, marks column 2 free and drops the spider more
        // than 150 in 0.2 s.
        Host.Swipe("right");
        Host.Wait(0.2f);
        Assert.Equal(5, Global.score);
        Assert.False(Global.IsPlayerDead);
        Assert.Equal(new Vector3(-100, 1920, 0), line.transform.position);
        Assert.True(Global.SpiderState[2]);
        float y = spider.transform.position.y;
        Host.Wait(0.2f);
        Assert.True(spider.transform.position.y < y - 150);
    }

    [Fact]
    public void Tree_snake_stomped_after_it_emerged_gives_3_dies_and_frees_its_hole()
    {
        // Seed 6: the first snake comes out of hole 5, at (-46, -500), below the player in lane 2.
        Play.StartRun(6, "TreeSnake");
        GameObject snake = Play.First("TreeSnake");
        Assert.Equal(new Vector3(-46, -500, 0), snake.transform.position);
        Host.Wait(0.04f);
        // Hole 5 counts as taken while the snake is out.
        Assert.False(Global.SnakeState[5]);
        // The snake can only be stomped once its collider turns on, which must happen within 1 s.
        Assert.True(Play.Until(() => snake.GetComponent<BoxCollider2D>().enabled, 1));

        Host.Swipe("down", 0.7f, () => Global.score > 0 || Global.IsPlayerDead);
        Assert.Equal(3, Global.score);
        Assert.False(Global.IsPlayerDead);
        Host.Wait(0.02f);
        Assert.StartsWith("SnakeDie", snake.GetComponent<UnityEngine.UI.Image>().sprite.name);
        // Relies on a destroyed object comparing equal to null. After the snake goes, hole 5 is
        // free again.
        Assert.True(Play.Until(() => snake == null, 1));
        Assert.True(Global.SnakeState[5]);
    }

    [Fact]
    public void Death_falls_with_its_frames_and_sound_then_the_ending_shows_and_stores_the_best()
    {
        // Seed 2 with common beetles only: one stomp scores 2, then the player is steered into a
        // beetle.
        Play.StartRun(2, "BeetleCommon");
        Play.Stomp("BeetleCommon");
        Assert.Equal(2, Global.score);
        Play.Die("BeetleCommon");
        float died = Time.time;
        GameObject player = Play.Find("CanvasPlayer/player");
        // At the moment of death the die sound plays and the player's collider is off, but the
        // ending is not shown yet.
        Assert.True(Play.Playing(player, "die"));
        Assert.False(player.GetComponent<BoxCollider2D>().enabled);
        Assert.Null(Play.Find("CanvasEnding"));

        float y = Play.PlayerAt.y;
        Host.Wait(0.1f);
        Assert.StartsWith("Die", Play.Sprite("CanvasPlayer/player"));
        Assert.True(Play.PlayerAt.y < y);
        Assert.True(Play.Until(() => Play.Find("CanvasEnding") != null, 0.5f));
        // The ending must appear about half a second after death, between 0.48 and 0.54 s.
        Assert.InRange(Time.time - died, 0.48f, 0.54f);

        Assert.Equal("2", Play.Text("CanvasEnding/score"));
        Assert.Equal("2", Play.Text("CanvasEnding/currentscore"));
        // The prefs held no HighScore, so 2 becomes the stored best.
        Assert.Equal(2, PlayerPrefs.GetInt("HighScore"));
        Assert.NotNull(Play.Find("CanvasEnding/revive"));
    }

    [Fact]
    public void Revive_brings_back_the_run_once()
    {
        GameCtr game = Play.EndRun();
        // The ending shows a score of 0, and the revive below must bring back the 2 from before
        // the death.
        Assert.Equal(0, Global.score);
        // The stage timer that ran at the death still ends while the ending shows.
        Host.Wait(12 - Time.time);
        Assert.Equal(1, game.cnt);
        Assert.Equal(0.7f, game.BeetleCommonGenerateTimeFrom);

        // Revive must undo the stage change and clear beetles. It puts the player back at (-60,
        // 64) in lane 2 and resumes play with the score kept.
        Host.Click("CanvasEnding/revive");
        Assert.Null(Play.Find("CanvasEnding"));
        Assert.Equal(2, Global.score);
        Assert.Equal(0, game.cnt);
        Assert.Equal(0.8f, game.BeetleCommonGenerateTimeFrom);
        Assert.Equal(400, Global.BeetleCommonUpSpeed);
        Assert.Empty(Play.Creatures("BeetleCommon"));
        Assert.Equal(new Vector3(-60, 64, 0), Play.PlayerAt);
        Assert.Equal(2, Player.CurrentIndex);
        Assert.True(Global.IsGamePlay && !Global.IsPlayerDead);

        Play.Die("BeetleCommon");
        Assert.True(Play.Until(() => Play.Find("CanvasEnding") != null, 1));
        // A second death gives an ending without the revive button.
        Assert.Null(Play.Find("CanvasEnding/revive"));
    }

    [Fact]
    public void Replay_goes_home_and_start_begins_a_new_run()
    {
        GameCtr game = Play.EndRun();
        // The stage timer that ran at the death ends while the ending shows.
        Host.Wait(12 - Time.time);
        Host.Click("CanvasEnding/replay");
        Assert.Null(Play.Find("CanvasEnding"));
        Assert.Equal("2", Play.Text("CanvasHome/score"));
        // After replay the player is parked below the screen at y -1200 until the next start.
        Assert.Equal(new Vector3(-60, -1200, 0), Play.PlayerAt);
        Assert.Empty(Play.Creatures("BeetleCommon"));

        // Start resets the stage, the score and the player, and a beetle must come within 2 s.
        Host.Click("CanvasHome/start");
        Assert.Equal(0, game.cnt);
        Assert.Equal(0, Global.score);
        Assert.Equal(new Vector3(-60, 64, 0), Play.PlayerAt);
        Assert.True(Global.IsGamePlay && !Global.IsPlayerDead);
        Play.First("BeetleCommon", 2);
    }

    [Fact]
    public void Main_page_starts_the_game_and_opens_and_closes_its_panels()
    {
        Play.Launch("Home");
        Host.Wait(0.1f);
        Assert.Null(Play.Find("Canvas/settingpanel"));
        AudioSource music = Play.Find("SoundManager").GetComponent<AudioSource>();

        Host.Click("Canvas/setting");
        // In the settings panel, volume pauses and resumes the music. Here a SoundOn of 0 goes
        // with music off and 1 with music on.
        Assert.Equal("VolumeOpen", Play.Sprite("Canvas/settingpanel/volume"));
        Host.Click("Canvas/settingpanel/volume");
        Assert.False(music.isPlaying);
        Assert.Equal(0, PlayerPrefs.GetInt("SoundOn"));
        Assert.Equal("VolumeClose", Play.Sprite("Canvas/settingpanel/volume"));
        Host.Click("Canvas/settingpanel/volume");
        Assert.True(music.isPlaying);
        Assert.Equal(1, PlayerPrefs.GetInt("SoundOn"));
        Host.Click("Canvas/settingpanel/effect");
        Assert.Equal("EffectClose", Play.Sprite("Canvas/settingpanel/effect"));
        Host.Click("Canvas/settingpanel/cancel");
        Assert.Null(Play.Find("Canvas/settingpanel"));

        // Each row is a panel, the button that opens it and a button that closes it; the ad and
        // skin panels are each closed two ways.
        foreach ((string panel, string button, string close) in new[]
        {
            ("adpanel", "ad", "cancel"), ("adpanel", "ad", "buy"), ("skinpanel", "skin", "return"), ("skinpanel", "skin", "use"),
        })
        {
            Host.Click("Canvas/" + button);
            Assert.NotNull(Play.Find("Canvas/" + panel));
            Host.Click($"Canvas/{panel}/{close}");
            Assert.Null(Play.Find("Canvas/" + panel));
        }

        Host.Click("Canvas/start");
        Assert.Equal("Game", Engine.SceneName);
    }

    [Fact]
    public void Ending_scene_shows_and_stores_the_best_and_its_buttons_load_scenes()
    {
        Play.Launch("Home", "HighScore=10");
        Global.score = 12;
        SceneManager.LoadScene("Ending");
        Host.Wait(0.02f);
        // The ending shows the 12 just scored as both best and current, stores it over the old 10,
        // and clears Global.score.
        Assert.Equal("12", Play.Text("Canvas/highestscore_numble"));
        Assert.Equal("12", Play.Text("Canvas/currentscore_numble"));
        Assert.Equal(12, PlayerPrefs.GetInt("HighScore"));
        Assert.Equal(0, Global.score);

        Host.Click("Canvas/backhome");
        Assert.Equal("Home", Engine.SceneName);

        SceneManager.LoadScene("Ending");
        Host.Wait(0.02f);
        // Stale run state is set on purpose; restart must reset it to not dead, not jumping, not
        // moving and lane 2.
        Global.IsPlayerDead = true;
        GameCtr.IsJumping = true;
        Global.PlayerStatus = Global.DirectionType.ToLeft;
        Player.CurrentIndex = 4;
        Host.Click("Canvas/restart");
        Assert.Equal("Game", Engine.SceneName);
        Assert.False(Global.IsPlayerDead || GameCtr.IsJumping);
        Assert.Equal(Global.DirectionType.NotMove, Global.PlayerStatus);
        Assert.Equal(2, Player.CurrentIndex);
    }

    [Fact]
    public void Music_loops_from_the_start_and_lives_on_across_scene_loads()
    {
        Play.Launch("Home");
        Host.Wait(0.04f);
        GameObject manager = Play.Find("SoundManager");
        AudioSource music = manager.GetComponent<AudioSource>();
        Assert.True(music.isPlaying && music.loop);
        Assert.Equal("bgm", music.clip.name);

        Host.Click("Canvas/start");
        Assert.Equal("Game", Engine.SceneName);
        // The same SoundManager object must outlive the load into Game, and its music must keep
        // playing.
        Assert.Same(manager, Play.Find("SoundManager"));
        Assert.True(music.isPlaying);

        // Home loaded again, through the ending: the first manager still plays, and pauses.
        SceneManager.LoadScene("Ending");
        Host.Wait(0.02f);
        Host.Click("Canvas/backhome");
        Host.Click("Canvas/setting");
        Host.Click("Canvas/settingpanel/volume");
        // Loading Home again must leave just one SoundManager root, and the volume button must act
        // on the first manager.
        Assert.Single(Engine.Roots, root => root.name == "SoundManager");
        Assert.False(music.isPlaying);

        // Music turned off stays off at the next launch.
        Host.Quit();
        Host.Launch("Home", Play.PrefsFile);
        Host.Wait(0.04f);
        Assert.False(Play.Find("SoundManager").GetComponent<AudioSource>().isPlaying);
        Assert.Equal(0, PlayerPrefs.GetInt("SoundOn"));
        Host.Click("Canvas/setting");
        Assert.Equal("VolumeClose", Play.Sprite("Canvas/settingpanel/volume"));
    }

    [Fact]
    public void Bee_rises_gives_1_when_stomped_and_kills_otherwise()
    {
        Play.StartRun(1);
        // A bee placed off-screen at y -1000 must rise within 0.1 s.
        GameObject bee = Bee(-1000);
        Host.Wait(0.1f);
        Assert.True(bee.transform.position.y > -1000);

        // Coming down on the bee scores 1 and kills it.
        Host.Swipe("down", 1.5f, () => Global.score > 0);
        Assert.Equal(1, Global.score);
        Assert.True(bee.GetComponent<global::Bee>().IsDead);

        // A bee 200 below the player rises into it, which must kill the player within 1 s and show
        // the ending within a further 0.5 s.
        Bee(Play.PlayerAt.y - 200);
        Assert.True(Play.Until(() => Global.IsPlayerDead, 1));
        Assert.True(Play.Until(() => Play.Find("CanvasEnding") != null, 0.5f));
    }

    /// <summary>A bee from its prefab in lane 2, as GameCtr.CreateBee would place it.</summary>
    static GameObject Bee(float y)
    {
        // Resources.Load gives the prefab, and Instantiate copies it as a GameObject.
        var bee = (GameObject)Object.Instantiate(Resources.Load("Prefabs/Bee"));
        bee.transform.parent = Play.Find("Canvas").transform;
        // XPosArr[2] is lane 2's x, the same lane the player starts in.
        bee.transform.position = new Vector3(Global.XPosArr[2], y, 0);
        return bee;
    }

    [Fact]
    public void AnimatorTest_sets_isUp_every_frame()
    {
        Play.Launch("Home");
        // The object is created after launch, so it is a root in the running scene and its
        // components get frames.
        var animated = new GameObject("animated");
        Animator animator = animated.AddComponent<Animator>();
        animated.AddComponent<AnimatorTest>();
        Host.Wait(0.04f);
        Assert.True(animator.GetBool("isUp"));
        // Clearing the flag by hand lasts only until the next frame sets it again.
        animator.SetBool("isUp", false);
        Host.Wait(0.02f);
        Assert.True(animator.GetBool("isUp"));
    }
}
