/*
 * Drives each script through Scene and checks its public fields after each step. Start<T> builds a
 * fresh scene, runs the opening commands and returns the attached script; Run goes on in that same
 * scene. The timings rely on 0.1 s frames and the one-second clips Scene gives each Animation.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Each test builds its script's scene with the start's own wiring and runs typed commands through it.
// The scenes share the stand-in's one frame loop, so the tests stay in one class, run one at a time.
public class ScriptTests
{
    /// <summary>
    /// Replaced by each Start and used by every Run after it.
    /// </summary>
    Scene scene;

    T Start<T>(params string[] commands) where T : MonoBehaviour
    {
        // Scene resolves this simple name in the scripts' assembly, so it must match the type's
        // full name.
        scene = new Scene(typeof(T).Name);
        Run(commands);
        return (T)scene.script;
    }

    void Run(params string[] commands)
    {
        foreach (var command in commands) scene.Run(command);
    }

    /// <summary>
    /// Gives null when no clip plays.
    /// </summary>
    static string Playing(Animation animation) => Scene.Clips.FirstOrDefault(animation.IsPlaying);

    [Fact]
    public void TargetControl_message_picks_video_or_targets()
    {
        // After the constructor's frame, Video is shown and the three Targets, which Scene made
        // hidden, stay hidden.
        var control = Start<TargetControl>();
        Assert.True(control.Video.activeSelf);
        Assert.All(control.Targets, t => Assert.False(t.activeSelf));
        Run("msg 2");
        Assert.False(control.Video.activeSelf);
        Assert.All(control.Targets, t => Assert.True(t.activeSelf));
        // Text that is not a number leaves the earlier choice of 2 in place, with Video still
        // hidden.
        Run("msg two");
        Assert.Equal(2, control.wantTargetIdx);
        Assert.False(control.Video.activeSelf);
        Run("msg 0");
        Assert.True(control.Video.activeSelf);
        Assert.All(control.Targets, t => Assert.False(t.activeSelf));
    }

    [Fact]
    public void dqcxControl_tap_rewinds_then_replays_and_a_lost_target_resets()
    {
        // Starts with found, then 10 frames of wait, then a frame with a tap.
        var control = Start<dqcxControl>("found", "wait 1", "tap 0 0");
        var take = control.controlAni["Take 001"];
        Assert.Equal("Take 001", Playing(control.controlAni));
        Assert.Equal(-4, take.speed);
        Assert.Equal(0.6f, take.time, 0.01f);
        // At speed -4, time falls 0.4 per frame: from 0.6 to 0.2, then to -0.2, where Advance
        // stops and rewinds the clip. Within these three frames Take 001 is playing forward again
        // near 0.
        Run("wait 0.3");
        Assert.Equal("Take 001", Playing(control.controlAni));
        Assert.Equal(1, take.speed);
        Assert.InRange(take.time, 0f, 0.15f);
        // After the lost frame, Take 001 is still at forward speed near its start.
        Run("wait 1", "tap 0 0", "lost");
        Assert.Equal(1, take.speed);
        Assert.InRange(take.time, 0f, 0.15f);
    }

    [Fact]
    public void hggyControl_tap_when_ready_plays_Take_0010()
    {
        // A tap while the opening Take 001 still runs changes nothing.
        var control = Start<hggyControl>("tap 0 0");
        Assert.Equal("Take 001", Playing(control.controlAni));
        Run("wait 1", "tap 0 0");
        Assert.Equal("Take 0010", Playing(control.controlAni));
    }

    [Fact]
    public void lfxzControl_tap_nearer_baise_plays_Take_0012_then_Take_001_after_3_s()
    {
        var control = Start<lfxzControl>("wait 1");
        Assert.True(control.baiseFlashControl.render.enabled && control.fahaiFlashControl.render.enabled);
        // Distances are measured to the objects Scene placed along y 100, 200 pixels apart, so
        // this tap lands nearer one of them.
        Run("tap 160 150");
        Assert.Equal("Take 0012", Playing(control.controlAni));
        Assert.False(control.baiseFlashControl.render.enabled || control.fahaiFlashControl.render.enabled);
        // Nothing plays after 38 frames, and Take 001 is back 4 frames later; this brackets the
        // script's delay after the one-second clip.
        Run("wait 1", "wait 2.8");
        Assert.Null(Playing(control.controlAni));
        Run("wait 0.4");
        Assert.Equal("Take 001", Playing(control.controlAni));
    }

    [Fact]
    public void lfxzControl_tap_too_far_does_nothing_and_nearer_fahai_plays_Take_0011()
    {
        // A tap 200 pixels below the placed row starts nothing.
        var control = Start<lfxzControl>("wait 1", "tap 200 300");
        Assert.Null(Playing(control.controlAni));
        Run("tap 290 120");
        Assert.Equal("Take 0011", Playing(control.controlAni));
    }

    [Fact]
    public void llwyControl_tap_on_yinfu_plays_Take_0010_then_Take_001_after_2_s()
    {
        var control = Start<llwyControl>("wait 1");
        Assert.All(control.flashControls, f => Assert.True(f.render.enabled));
        Run("tap 110 90");
        Assert.Equal("Take 0010", Playing(control.controlAni));
        Assert.All(control.flashControls, f => Assert.False(f.render.enabled));
        // After 28 frames nothing plays, and Take 001 returns by 32 frames.
        Run("wait 1", "wait 1.8");
        Assert.Null(Playing(control.controlAni));
        Run("wait 0.4");
        Assert.Equal("Take 001", Playing(control.controlAni));
    }

    [Fact]
    public void npwzControl_taps_on_dashi_play_each_follow_up_then_stop()
    {
        var control = Start<npwzControl>("wait 1");
        // Steps through Take 0010, 0011 and 0012 in order. Each tap at the first placed object's
        // position starts the next clip, and wait 1 lets it end.
        foreach (var clip in Scene.Clips.Skip(1))
        {
            Assert.True(control.dashiFlashControl.render.enabled);
            Run("tap 100 100");
            Assert.Equal(clip, Playing(control.controlAni));
            Run("wait 1");
        }
        // After the third clip the hint is dark, and a further tap starts nothing.
        Assert.False(control.dashiFlashControl.render.enabled);
        Run("tap 100 100");
        Assert.Null(Playing(control.controlAni));
    }

    [Fact]
    public void phqyControl_moon_can_be_tapped_again_after_Take_0010()
    {
        var control = Start<phqyControl>("wait 1", "tap 100 100");
        Assert.Equal("Take 0010", Playing(control.controlAni));
        Run("wait 1");
        Assert.True(control.moonFlashControl.render.enabled);
        Run("tap 100 100");
        Assert.Equal("Take 0010", Playing(control.controlAni));
    }

    [Fact]
    public void sfcyAllControl_keeps_its_hint_blinking()
    {
        // The hint blinks at the 0.5 s default interval, which is five frames per phase, so each
        // check lands inside a phase.
        var hint = Start<sfcyAllControl>("wait 0.2").sfFlashControl.render;
        Assert.True(hint.enabled);
        Run("wait 0.5");
        Assert.False(hint.enabled);
        Run("wait 0.5");
        Assert.True(hint.enabled);
    }

    [Fact]
    public void sfcyControl_taps_show_objects_in_turn_and_a_lost_target_hides_all()
    {
        // Before found, a tap shows nothing.
        var control = Start<sfcyControl>("tap 0 0");
        Assert.All(control.yuwus, y => Assert.False(y.activeSelf));
        Run("found", "tap 0 0");
        Assert.Equal(new[] { true, false, false }, control.yuwus.Select(y => y.activeSelf));
        Run("tap 0 0", "tap 0 0");
        // One object is hidden by hand, and the fourth tap still ends with all three shown.
        control.yuwus[0].SetActive(false);
        Run("tap 0 0");
        Assert.All(control.yuwus, y => Assert.True(y.activeSelf));
        // Losing and finding the target again restarts the sequence at the first object.
        Run("lost", "found", "tap 0 0");
        Assert.Equal(new[] { true, false, false }, control.yuwus.Select(y => y.activeSelf));
    }

    [Fact]
    public void lightShow_attaches()
    {
        // Only checks that the script is attached to the GameObject Scene named after it.
        Assert.Equal("lightShow", Start<lightShow>("tap 0 0").gameObject.name);
    }

    [Fact]
    public void FlashingController_keeps_its_rhythm_and_turned_off_stays_hidden()
    {
        var hint = Start<phqyControl>("wait 1", "wait 0.2").moonFlashControl.render;
        Assert.True(hint.enabled);
        Run("wait 0.5");
        Assert.False(hint.enabled);
        // The tap on the moon turns the hint off. With flashing false, Update stops toggling it,
        // so it stays dark for six more frames.
        Run("wait 0.5", "tap 100 100", "wait 0.6");
        Assert.False(hint.enabled);
    }
}
