using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the caught fish: unscaled ones wait for the scaling scene, scaled ones feed customers. It sits
/// on the persistent Game object with PlayerStats, so the fish outlive scene loads.
/// </summary>
public class PlayerInventory : MonoBehaviour
{
    [SerializeField] private List<FishItem> unscaledFish = new List<FishItem>();
    [SerializeField] private List<FishItem> scaledFish = new List<FishItem>();
    public int maxFishInInventory = 5;

    public bool UnscaledHasFish()
    {
        return unscaledFish.Count > 0;
    }

    public List<FishItem> GetUnscaledFishList()
    {
        return unscaledFish;
    }

    public List<FishItem> GetScaledFishList()
    {
        return scaledFish;
    }

    public FishItem getNextUnScaledFish()
    {
        return TakeFirst(unscaledFish);
    }

    public FishItem getNextScaledFish()
    {
        return TakeFirst(scaledFish);
    }

    public void AddScaledFish(FishItem fish)
    {
        scaledFish.Add(fish);
    }

    // Takes the first fish out of the list; null when it is empty.
    private FishItem TakeFirst(List<FishItem> fishList)
    {
        if (fishList.Count == 0) { return null; }
        FishItem fish = fishList[0];
        fishList.RemoveAt(0);
        return fish;
    }
}
