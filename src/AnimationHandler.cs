/*
 * Abstract component base: subclasses play, measure and stop animations by name and keep
 * currentAnimation, which the getter exposes.
 */
using UnityEngine;
using UnityEngine.Serialization;

public abstract class AnimationHandler : MonoBehaviour
{
    [SerializeField] protected string currentAnimation;

    public abstract void playAnimation(string animationName);

    public abstract float getAnimationLength(string animationName);

    public abstract void stopAllAnimations();

    public string getCurrentAnimation()
    {
        return currentAnimation;
    }
}
