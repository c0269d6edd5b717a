/*
 * A concurrent group lasts as long as its longest entry. For example, entries of 1.5, 2 and 0.5
 * seconds give 2. An empty list gives 0, and negative lengths never win.
 */
using System;
using System.Collections.Generic;

[Serializable] public class ConcurrentAnimationGroup : IAnimationGroup
{
    public string AnimationGroupName;
    public List<AnimationGroupEntry> animations;
    public float getAnimationLength()
    {
        float longestAnimation = 0;

        foreach (AnimationGroupEntry entry in animations)
        {
            AnimationHandler handler = entry.animationHandler;
            string animationName = entry.animationName;
            float animationLength = handler.getAnimationLength(animationName);
            if (animationLength > longestAnimation)
            {
                longestAnimation = animationLength;
            }
        }

        return longestAnimation;
    }
}
