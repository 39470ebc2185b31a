using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests
{
    /// <summary>Presses at the screen's centre, then moves by each step with one frame each.</summary>
    static void Gesture(params (float x, float y)[] steps)
    {
        var at = new Vector2(540, 960);
        Engine.Press(Play.Find("CanvasManager/manager"), at);
        foreach ((float x, float y) in steps)
        {
            at = new Vector2(at.x + x, at.y + y);
            Engine.Drag(at);
            Engine.Frame();
        }
    }

    [Fact]
    public void Swipes_are_vertical_first_need_a_vertical_wobble_and_measure_sideways_from_the_press()
    {
        Play.StartRun(1);
        // A frame past both gaps is a climb, not a jump.
        Gesture((-90, 60));
        Assert.Equal(Global.DirectionType.ToUp, Global.PlayerStatus);
        Engine.Release();
        Host.Wait(0.2f);
        Assert.Equal(2, Player.CurrentIndex);

        // A drag with no vertical move at all never jumps.
        Gesture((-40, 0), (-40, 0), (-40, 0));
        Engine.Release();
        Host.Wait(0.2f);
        Assert.Equal(2, Player.CurrentIndex);

        // The first sideways swipe of a run goes its own way, and so does the next from further right.
        Host.Swipe("left");
        Host.Wait(0.2f);
        Assert.Equal(1, Player.CurrentIndex);
        Host.Swipe("right");
        Host.Wait(0.2f);
        Assert.Equal(2, Player.CurrentIndex);

        // After a jump the origin moves to where the pointer is: 60 px more do nothing, 100 jump.
        // (The first frame of a press takes up the origin that the last jump left pending.)
        Gesture((-45, -2), (-45, -2), (-45, -2));
        Host.Wait(0.2f);
        Assert.Equal(1, Player.CurrentIndex);
        Engine.Drag(new Vector2(345, 952));
        Host.Wait(0.2f);
        Assert.Equal(1, Player.CurrentIndex);
        Engine.Drag(new Vector2(305, 950));
        Host.Wait(0.2f);
        Assert.Equal(0, Player.CurrentIndex);
        Engine.Release();
    }

    [Fact]
    public void A_jump_past_the_outer_lanes_does_nothing_and_leaves_input_free()
    {
        foreach ((int lane, string outward, string inward) in new[] { (0, "left", "right"), (5, "right", "left") })
        {
            Play.StartRun(1);
            Play.ToLane(lane);
            Host.Swipe(outward);
            Host.Wait(0.2f);
            Assert.Equal(lane, Player.CurrentIndex);
            Assert.Equal(Global.XPosArr[lane], Play.PlayerAt.x);
            Assert.False(GameCtr.IsJumping);
            Host.Swipe(inward);
            Host.Wait(0.2f);
            Assert.Equal(lane == 0 ? 1 : 4, Player.CurrentIndex);
        }
    }

    [Fact]
    public void The_stage_rises_after_its_time_of_play_and_not_while_the_player_is_dead()
    {
        GameCtr game = Play.StartRun(1);
        float start = Time.time;
        Host.Wait(start + 9.9f - Time.time);
        Assert.Equal(0, game.cnt);
        Host.Wait(0.2f);
        Assert.Equal(1, game.cnt);

        game = Play.EndRun();
        Host.Wait(11 - Time.time);
        int stage = game.cnt;
        int beetles = Play.Creatures("BeetleCommon").Length;
        Host.Wait(40);
        Assert.Equal(stage, game.cnt);
        Assert.Equal(beetles, Play.Creatures("BeetleCommon").Length);
    }

    [Fact]
    public void Revive_is_offered_once_a_run_and_again_in_the_next_run()
    {
        Play.EndRun();
        Host.Click("CanvasEnding/revive");
        Play.Die("BeetleCommon");
        Assert.True(Play.Until(() => Play.Find("CanvasEnding") != null, 1));
        Assert.Null(Play.Find("CanvasEnding/revive"));

        Host.Click("CanvasEnding/replay");
        Host.Click("CanvasHome/start");
        Play.Die("BeetleCommon");
        Assert.True(Play.Until(() => Play.Find("CanvasEnding") != null, 1));
        Assert.NotNull(Play.Find("CanvasEnding/revive"));
    }

    [Fact]
    public void A_lower_score_leaves_the_best_as_it_was()
    {
        Play.EndRun("HighScore=50");
        Assert.Equal("50", Play.Text("CanvasEnding/score"));
        Assert.Equal("2", Play.Text("CanvasEnding/currentscore"));
        Assert.Equal(50, PlayerPrefs.GetInt("HighScore"));
    }

    [Fact]
    public void A_jumping_grasshopper_kills_a_player_coming_down_on_it()
    {
        // Seed 1: it hops from lane 1 into lane 2 at 26.2 s; a descent begun at 25.4 s meets it mid-hop.
        Play.StartRun(1, "Grasshopper");
        GameObject grasshopper = Play.First("Grasshopper");
        Host.Wait(25.4f - Time.time);
        Host.Swipe("down", 1.5f, () => Global.IsPlayerDead || Global.score > 0);
        Assert.True(Global.IsPlayerDead);
        Assert.Equal(0, Global.score);
        Assert.DoesNotContain("Ready", grasshopper.GetComponent<UnityEngine.UI.Image>().sprite.name);
    }

    [Fact]
    public void A_snake_cannot_be_hit_before_it_has_emerged()
    {
        // Seed 9: the first snake comes out of hole 4, at (46, 150), just above the player in lane 3.
        Play.StartRun(9, "TreeSnake");
        GameObject snake = Play.First("TreeSnake");
        Assert.Equal(new Vector3(46, 150, 0), snake.transform.position);
        Play.ToLane(3);
        Host.Swipe("up", 0.4f);
        Assert.True(Play.PlayerAt.y > 150 + 40 + 50);
        Assert.False(snake.GetComponent<BoxCollider2D>().enabled);
        Assert.True(Play.Until(() => snake == null, 2));
        Assert.False(Global.IsPlayerDead);
        Assert.Equal(0, Global.score);
        Assert.True(Global.SnakeState[4]);
    }

    [Fact]
    public void A_spider_frees_its_slot_when_it_rises_away_and_kills_on_touch()
    {
        // Seed 9: the first spider comes down in column 2, at x -100, over the player in lane 2.
        Play.StartRun(9, "Spider");
        GameObject spider = Play.First("Spider");
        Host.Wait(0.04f);
        Assert.False(Global.SpiderState[2]);
        float lowest = spider.transform.position.y;
        Assert.True(Play.Until(() =>
        {
            lowest = spider == null ? lowest : System.Math.Min(lowest, spider.transform.position.y);
            return spider == null;
        }, 6));
        Assert.True(Global.SpiderState[2]);
        Assert.InRange(lowest, 300, 400);
        Assert.False(Global.IsPlayerDead);

        Play.StartRun(9, "Spider");
        spider = Play.First("Spider");
        Assert.True(Play.Until(() => spider.transform.position.y < 400, 2));
        Host.Swipe("up", 1, () => Global.IsPlayerDead);
        Assert.True(Global.IsPlayerDead);
        Assert.Equal(0, Global.score);
    }

    [Fact]
    public void With_effects_off_the_move_sound_never_plays()
    {
        Play.StartRunWith(new[] { "EffectOn=1" }, 1);
        Host.Swipe("up", 0.5f);
        Assert.True(Play.PlayerAt.y > 300);
        Assert.False(Play.Playing(Play.Find("CanvasPlayer/player"), "updown"));
    }
}
