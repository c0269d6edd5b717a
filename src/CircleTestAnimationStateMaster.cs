/*
 * Keyboard-driven test state master: its two conditions read the up arrow, Start assigns every
 * override handler found on itself or its children, and Update adds key shortcuts.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;

public class CircleTestAnimationStateMaster : AnimationStateMaster
{
    protected override void PopulateConditionDictionary()
    {
        this.Conditions = new()
        {
            {"UpButtonPressed", () => Keyboard.current.upArrowKey.isPressed },
            {"UpButtonReleased", () => Keyboard.current.upArrowKey.wasReleasedThisFrame },
        };
    }

    protected void Start()
    {
        GetComponentsInChildren<AnimationStateOverrideHandler>().ToList()
            .ForEach(x => AssignOverrideHandler(x));
    }

    protected override void Update()
    {
        base.Update();
        // Unforced, so it switches only if "Fall" is not later in the default stack than the
        // current state.
        if (Keyboard.current.kKey.isPressed) { this.TriggerAnimationState("Fall"); }
        if (Keyboard.current.rKey.isPressed) {
            var overrideHandler = GetComponentInChildren<AnimationStateOverrideHandler>();
            RemoveOverrideHandler(overrideHandler.Key);

        }
    }
}
