/// <summary>
/// A group of animations whose length is worked out from its entries.
/// </summary>
public interface IAnimationGroup
{
    float getAnimationLength();
}
