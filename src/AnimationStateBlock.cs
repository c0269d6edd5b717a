/*
 * One step of an animation state: a timer counts down the clip's length, or stays at
 * float.MaxValue for play-till-interrupt blocks.
 */
using UnityEngine;
using UnityEngine.Serialization;

[System.Serializable]
public class AnimationStateBlock
{
    public AnimationClip animation;
    public AnimationHandler animationHandler;
    public bool playTillInterrupt;

    public ConditionNameValuePair interruptCondition;

    // Internal Data
    internal float timeTillComplete; // Time till this execution block is complete, and can move on to next block, or be interrupt

    internal string name => animation?.name ?? "";

    public void StartAnimation()
    {
        if (this.playTillInterrupt)
        {
            timeTillComplete = float.MaxValue;
        }
        else
        {
            timeTillComplete = this.animationHandler.getAnimationLength(animation.name);
        }

        
    }

    public void Update()
    {
        if (playTillInterrupt == false && timeTillComplete > 0)
        {
            timeTillComplete -= Time.deltaTime;
        }
        if (!IsComplete())
        {
            // Reissued every frame while the timer is above zero.
            animationHandler?.playAnimation(animation.name);
        }
    }

    public bool IsComplete()
    {
        return timeTillComplete <= 0;
    }

    public void StopAnimation()
    {
        animationHandler?.stopAllAnimations();
        // Zeroing the timer makes IsComplete true, so a stopped block counts as finished.
        timeTillComplete = 0;
    }
}
