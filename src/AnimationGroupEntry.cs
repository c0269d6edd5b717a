/*
 * Pairs an animation name with the handler that plays it.
 */
using System;

[Serializable] public class AnimationGroupEntry
{
    public string animationName;
    public AnimationHandler animationHandler;
}
