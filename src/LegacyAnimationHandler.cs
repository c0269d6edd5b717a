using UnityEngine;

/// <summary>
/// Plays animations by clip name on Unity's legacy Animation component of the same GameObject.
/// </summary>
[RequireComponent(typeof(Animation))]
public class LegacyAnimationHandler : AnimationHandler
{
    private Animation animationComponent;

    private void Awake()
    {
        animationComponent = GetComponent<Animation>();
    }

    public override void playAnimation(string animationName)
    {
        // Called every frame while a block runs, so the clip starts only once.
        if (animationName == currentAnimation) { return; }
        animationComponent.Play(animationName);
        currentAnimation = animationName;
    }

    public override float getAnimationLength(string animationName)
    {
        return animationComponent.GetClip(animationName).length;
    }

    public override void stopAllAnimations()
    {
        animationComponent.Stop();
        currentAnimation = null;
    }
}
