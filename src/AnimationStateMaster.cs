using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Subclasses fill Conditions. DefaultStateStack is in priority order: the first entry is highest
/// and the last entry is the fallback state. State names must be unique, since ToDictionary and
/// Single require it.
/// </summary>
public abstract class AnimationStateMaster : MonoBehaviour
{
    internal List<string> ConditionNames { get; private set; }

    private AnimationState CurrentState;

    [SerializeField]
    private List<AnimationState> DefaultStateStack;

    private Dictionary<string, AnimationState> ActiveStates;

    protected Dictionary<string, Func<bool>> Conditions;

    internal Dictionary<string, AnimationStateOverrideHandler> assignedOverrideHandlers { get; private set; }

    internal AnimationHandler defaultAnimationHandler { get; private set; }

    protected virtual void Awake()
    {
        // Starting with no state makes the first StateUpdate always switch into the chosen state.
        CurrentState = null;
        defaultAnimationHandler = GetComponent<AnimationHandler>();

        PopulateConditions();
        SetDefaultActiveStates();
    }

    protected virtual void Update()
    {
        StateUpdate();
    }

    private void PopulateConditions()
    {
        PopulateConditionDictionary();
        ConditionNames = Conditions.Keys.ToList();
    }

    protected abstract void PopulateConditionDictionary();

    public Func<bool> GetCondition(string conditionName)
    {
        return Conditions[conditionName];
    }

    // Evaluate whether a conditionName is met by the GameObject
    public bool IsConditionMet(string conditionName)
    {
        conditionName = conditionName.Trim();
        if (string.IsNullOrWhiteSpace(conditionName)) { return false; }

        // A null reference, such as Conditions not yet filled because Awake has not run, rebuilds
        // the conditions and retries once. Failures in the retry are not caught.
        try
        {
            return GetCondition(conditionName).Invoke();
        }
        catch (NullReferenceException)
        {
            PopulateConditions();
            return GetCondition(conditionName).Invoke();
        }
        catch (KeyNotFoundException)
        {
            Debug.LogError($"Condition '{conditionName}' not found in condition list of {name}!");
            return false;
        }
    }

    public bool IsConditionMet(ConditionNameValuePair condition)
    {
        // An empty name gives false whatever value is asked for. Otherwise a value of false means
        // the condition must not hold.
        if (string.IsNullOrWhiteSpace(condition.name)) { return false; }
        return IsConditionMet(condition.name) == condition.value;
    }

    protected void StateUpdate()
    {
        // With an empty stack no state is ever started.
        if (DefaultStateStack?.Count <= 0) { return; }

        // Get next state 
        AnimationState nextState = GetNextState();

        // Switch states if we have a new state to change to
        if (!nextState.name.Equals(CurrentState?.name))
        {
            SetCurrentState(nextState.name);
        }

        // Update current state
        CurrentState.Update();

        // Check the complete condition and return to default if condition is not true
        if (CurrentState.IsComplete && !IsConditionMet(CurrentState.playCondition))
        {
            SetCurrentState(DefaultStateStack.Last().name);
        }
    }

    // Returns the next state to enter
    protected AnimationState GetNextState()
    {
        if (DefaultStateStack.Count <= 0) { return null; }

        // The stack is walked from the top down. A met condition above the current state wins.
        // Once the current state is reached it is kept without rechecking its condition, so lower
        // entries cannot interrupt it.
        foreach (var nextStateName in DefaultStateStack.Select(x => x.name))
        {
            AnimationState nextState = GetState(nextStateName);

            // If we are already in the next state
            if (nextState.name.Equals(CurrentState?.name)) { return nextState; }

            // Otherwise, check to see if the start condition is met
            if (IsConditionMet(nextState.playCondition)) { return nextState; }
           
        }

        // Default to last position in default state (lowest priority state)
        return DefaultStateStack.Last();     

    }

    /// <summary>
    /// A lower index means higher priority. Unless forced, a state further down than the current
    /// one is refused, while an equal index restarts the current state.
    /// </summary>
    public virtual void TriggerAnimationState(string stateName, bool force)
    {
        // This needs a current state, so it must not run before the first StateUpdate.
        AnimationState currentState = DefaultStateStack.Single(state => state.name.Equals(CurrentState.name));
        AnimationState gotoState;

        // Check if the given animation name is in the statemaster
        try
        {
            gotoState = DefaultStateStack.Single(state => state.name.Equals(stateName));
        } catch (Exception)
        {
            Debug.LogError($"Could not trigger animation '{stateName}'! Animation could be missing from Animation State Master of {name}.");
            return;
        }
        
        // If there is no force, prevent trigger animation if it is lower in priority than the current state
        if (!force && DefaultStateStack.IndexOf(currentState) < DefaultStateStack.IndexOf(gotoState))
        {
            return;
        }

        // Set the current state
        SetCurrentState(stateName);
    }

    public void TriggerAnimationState(string stateName)
    {
        TriggerAnimationState(stateName, false);
    }

    // Triggers state change
    private void SetCurrentState(string stateName)
    {
        // The old state is stopped before the new one starts. An unknown name leaves CurrentState
        // null.
        CurrentState?.Stop();

        AnimationState state = GetState(stateName);

        CurrentState = state;
        CurrentState?.Start(this);
    }

    // Sets the set of default active states to the statemaster's stack
    public void SetDefaultActiveStates()
    {
        // Rebuilding from the stack discards every applied override.
        ActiveStates = DefaultStateStack.ToDictionary(state => state.name, state => state);
    }

    // Returns the current animation state
    public AnimationState GetCurrentState()
    {
        return CurrentState;
    }

    // Returns the Animation State given the state name from active states
    public AnimationState GetState(string stateName)
    {
        try
        {
            return ActiveStates[stateName];

        }
        catch (Exception)
        {
            // A missing name also resets active states to the defaults, dropping overrides, and
            // returns null.
            Debug.LogError($"Could not find {stateName} animation state in active states.");
            SetDefaultActiveStates();
            return null;
        }
    }

    // Takes states with the name of states already in the active states, replaces active states with the provided states
    private void OverrideAnimationActiveStates(List<AnimationState> animationStates)
    {
        foreach (AnimationState state in animationStates)
        {
            if (!ActiveStates.ContainsKey(state.name))
            {
                Debug.LogError($"Could not override {state.name} Animation State for '{name}' as the state does not exist in the Master Animation State Stack!");
                continue;
            }

            try
            {
                ActiveStates[state.name] = new AnimationState(state);
            }
            catch (Exception)
            {
                Debug.LogError($"Could not apply '{state.name}'animation state to Animation State Master on {name}!");

            }

        }

    }

    // Writes all Animation State Overrides to Active States of the statemaster
    private void ApplyAnimationStateOverrides(List<AnimationStateOverrideHandler> overrideHandlers)
    {
        // Defaults are restored first so a removed handler's overrides do not linger. When
        // handlers override the same name, the one applied last wins. The running CurrentState
        // keeps its old instance until the next switch.
        OverrideAnimationActiveStates(DefaultStateStack);
        foreach (AnimationStateOverrideHandler overrideHandler in overrideHandlers)
        {
            OverrideAnimationActiveStates(overrideHandler.StatesToOverride);
        }
    }

    public void AssignOverrideHandler(AnimationStateOverrideHandler overrideHandler, string overrideKey)
    {
        if (assignedOverrideHandlers == null)
        {
            assignedOverrideHandlers = new();
        }

        // A handler with an existing key replaces the earlier one.
        assignedOverrideHandlers[overrideKey] = overrideHandler;
        ApplyAnimationStateOverrides(assignedOverrideHandlers.Values.ToList());

    }

    public void AssignOverrideHandler(AnimationStateOverrideHandler overrideHandler)
    {
        AssignOverrideHandler(overrideHandler, overrideHandler.Key);
    }

    public void RemoveOverrideHandler(string overrideKey)
    {
        try
        {
            if (!assignedOverrideHandlers.Remove(overrideKey)) { throw new KeyNotFoundException(overrideKey); }
        }
        catch (Exception)
        {
            Debug.LogWarning($"Could not remove Override Handler {overrideKey} as it does not exist in the assigned override handler list of the {name} Animation State Handler!");
            return;
        }

        ApplyAnimationStateOverrides(assignedOverrideHandlers.Values.ToList());
    }
}

// Class to package a condition and a value together
[Serializable]
public class ConditionNameValuePair
{
    public string name;
    public bool value = true;

    public ConditionNameValuePair() {}

    public ConditionNameValuePair(ConditionNameValuePair condition)
    {
        name = condition.name;
        value = condition.value;
    }
}
