/*
 * Drives the animated circle in Circle Test with keyboard taps and direct calls, then checks the
 * playing legacy clip and the state master's current state. Master and Playing look the circle up
 * by name on each use, so they read whatever object is loaded at that moment.
 */
using System.Collections.Generic;
using StandIn;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

public class AnimationTests : GameTest
{
    /// <summary>
    /// The base constructor has already reset the host and loaded Hub World before this body runs,
    /// so Circle Test is loaded after it.
    /// </summary>
    public AnimationTests()
    {
        Load("Circle Test");
    }

    private static CircleTestAnimationStateMaster Master => Find<CircleTestAnimationStateMaster>("Circle");

    private static string Playing => Find<LegacyAnimationHandler>("Circle").getCurrentAnimation();

    /// <summary>
    /// Holds the key for the given seconds and releases it, then runs one more 1/60 s frame so the
    /// release is seen before the caller asserts.
    /// </summary>
    private static void Tap(ButtonControl key, float seconds)
    {
        key.Press();
        Host.Run(seconds);
        key.Release();
        Host.Frame(1f / 60);
    }

    [Fact]
    public void KeysDriveTheCircleThroughJumpFallAndTheOverride()
    {
        Keyboard keyboard = Keyboard.current;
        Host.Run(0.5f);
        Assert.Equal("Bob", Playing);
        Tap(keyboard.upArrowKey, 0.2f);
        Assert.Equal("Jump", Playing);
        Host.Run(0.4f);
        Assert.Equal("Bob", Playing);

        Tap(keyboard.kKey, 0.1f);
        Assert.Equal("Fall", Playing);
        Host.Run(1);
        Assert.Equal("Bob", Playing);

        // After the r tap Bob still plays, but the next up tap ends in Idle 0.6 s later rather
        // than going back to Bob.
        Tap(keyboard.rKey, 0.1f);
        Assert.Equal("Bob", Playing);
        Tap(keyboard.upArrowKey, 0.1f);
        Host.Run(0.6f);
        Assert.Equal("Idle", Playing);
    }

    [Fact]
    public void GroupLengthsAreTheLongestAndTheSumOfThePositive()
    {
        LegacyAnimationHandler handler = Find<LegacyAnimationHandler>("Circle");
        // Still keeps the default length of 0, so the asserts make one of Jump and Fall 0.75 s and
        // the other 0.5 s: longest 0.75, sum 0.75 + 0 + 0.5 = 1.25.
        Find<Animation>("Circle").AddClip(new AnimationClip { name = "Still" }, "Still");
        var entries = new List<AnimationGroupEntry>();
        foreach (string clip in new[] { "Jump", "Still", "Fall" })
        {
            entries.Add(new AnimationGroupEntry { animationName = clip, animationHandler = handler });
        }

        Assert.Equal(0.75f, new ConcurrentAnimationGroup { animations = entries }.getAnimationLength());
        Assert.Equal(1.25f, new SequentialAnimationGroup { animations = entries }.getAnimationLength());
    }

    [Fact]
    public void UnforcedTriggerOfALowerStateIsRefusedAndAForcedOneTaken()
    {
        Host.Run(0.1f);
        Master.TriggerAnimationState("Fall");
        // Coming right after Fall, this unforced Idle is refused, and only the forced call below
        // takes it.
        Master.TriggerAnimationState("Idle");
        Assert.Equal("Fall", Master.GetCurrentState().name);

        Master.TriggerAnimationState("Idle", true);
        Assert.Equal("Idle", Master.GetCurrentState().name);
    }

    [Fact]
    public void UnknownConditionNameIsFalse()
    {
        Assert.False(Master.IsConditionMet("NoSuchCondition"));
        // With no key held, UpButtonPressed paired with false counts as met.
        Assert.True(Master.IsConditionMet(new ConditionNameValuePair { name = "UpButtonPressed", value = false }));
    }

    [Fact]
    public void InterruptConditionEndsABlockEarly()
    {
        // Releasing up now interrupts Jump's first block, so one frame after a 0.1 s tap the
        // circle is already in Idle, where the first test still saw Jump.
        Master.GetState("Jump").blockExecutionOrder[0].interruptCondition.name = "UpButtonReleased";
        Host.Run(0.1f);

        Tap(Keyboard.current.upArrowKey, 0.1f);

        Assert.Equal("Idle", Master.GetCurrentState().name);
    }
}
