/*
 * A sequential group lasts as long as its entries added end to end. Only positive lengths count:
 * 1.5, -1 and 2 give 3.5, and an empty list gives 0.
 */
using System;
using System.Collections.Generic;

[Serializable] public class SequentialAnimationGroup : IAnimationGroup
{
    public string AnimationGroupName;
    public List<AnimationGroupEntry> animations;
    public float getAnimationLength()
    {
        float totalAnimationLength = 0;

        foreach (AnimationGroupEntry entry in animations)
        {
            AnimationHandler handler = entry.animationHandler;
            string animationName = entry.animationName;
            float animationLength = handler.getAnimationLength(animationName);
            if (animationLength > 0)
            {
                totalAnimationLength += animationLength;
            }
        }

        return totalAnimationLength;
    }
}
