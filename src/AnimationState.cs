/*
 * Runs a named state as an ordered list of blocks, one at a time. Start resets progress and gives
 * blocks without a handler the master's default handler. Update, called repeatedly, starts the
 * block at the current index and updates it. It moves on when that block finishes, fails or meets
 * its interrupt condition. IsComplete turns true after the last block.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class AnimationState
{
    public string name;
    public ConditionNameValuePair playCondition;
    public List<AnimationStateBlock> blockExecutionOrder;
    private int currentExecutionIndex;
    private AnimationStateMaster stateMaster;
    public AnimationStateBlock CurrentBlock { get; private set; }
    public bool IsComplete { get; private set; }

    #region Constructors
    public AnimationState() {}
    
    /// <summary>
    /// The new list holds the same block objects, so copies share block timers and handlers; only
    /// the index and completion flag start fresh.
    /// </summary>
    public AnimationState(AnimationState state)
    {
        name = state.name;
        playCondition = new ConditionNameValuePair(state.playCondition);
        blockExecutionOrder = new List<AnimationStateBlock>(state.blockExecutionOrder);
        stateMaster = state.stateMaster;
        currentExecutionIndex = 0;
        IsComplete = false;
    }
    #endregion
    
    public void Start(AnimationStateMaster stateMaster)
    {
        CurrentBlock = null;
        // An empty list marks the state complete at once, without storing the master.
        if (blockExecutionOrder?.Count <= 0)
        {
            IsComplete = true;
            return;
        }

        currentExecutionIndex = 0;
        IsComplete = false;
        this.stateMaster = stateMaster;

        PopulateDefaultExecutionBlockAnimationHandlers(stateMaster.defaultAnimationHandler);
    }

    public void Update()
    {
        if (IsComplete)
            return;

        if (blockExecutionOrder?.Count <= 0)
        {
            CurrentBlock = null;
            IsComplete = true;
            return;
        }

        AnimationStateBlock executionBlock = blockExecutionOrder[currentExecutionIndex];

        try
        {
            // A block is started only when its clip name differs from the running block's name.
            if (CurrentBlock == null || !CurrentBlock.name.Equals(executionBlock.name))
            {
                // Get next executionBlock to run, run it
                CurrentBlock?.StopAnimation();
                executionBlock.StartAnimation();
                CurrentBlock = executionBlock;
            }

            CurrentBlock.Update();
        }
        catch (System.Exception)
        {
            // A missing clip or handler throws here; stopping the block zeroes its timer, so the
            // check below treats it as finished and advances.
            Debug.LogError($"An Animation or Animation Handler is Missing from an Execution Block in '{name}' Animation State!");
            CurrentBlock?.StopAnimation();
        }


        if (CurrentBlock == null || CurrentBlock.IsComplete() || stateMaster.IsConditionMet(CurrentBlock.interruptCondition))
        {
            // With three blocks, finishing index 2 gives 3 >= 3, so the state ends; otherwise the
            // next block starts on the following Update.
            if (currentExecutionIndex + 1 >= blockExecutionOrder.Count)
            {
                CurrentBlock?.StopAnimation();
                CurrentBlock = null;
                IsComplete = true;
                return;
            }
            currentExecutionIndex++;
        }
    }

    public void Stop()
    {
        CurrentBlock?.StopAnimation();
    }

    private void PopulateDefaultExecutionBlockAnimationHandlers(AnimationHandler defaultAnimationHandler)
    {
        foreach (AnimationStateBlock executionBlock in blockExecutionOrder)
        {
            if (executionBlock.animationHandler == null)
            {
                executionBlock.animationHandler = defaultAnimationHandler;
            }
        }
    }
}
