/*
 * Runs the scaling minigame: StartScaling brings the inventory's first unscaled fish into Scaling,
 * and Sweep drags the pointer across it so the current knife pops scales. As these tests count
 * them, the fish has 8 scales worth 3 each, shown as "n/24", and a stroke the knife finds too fast
 * cracks scales, which add nothing.
 */
using System.Linq;
using StandIn;
using TMPro;
using UnityEngine;
using Xunit;

public class ScalingTests : GameTest
{
    // Loads the Scaling scene with the inventory's first unscaled fish and waits out its slide-in.
    private static FishItem StartScaling()
    {
        FishItem fish = Inventory.GetUnscaledFishList()[0];
        MoveMouse(500, 540);
        Load("Scaling");
        Host.Run(1.5f);
        return fish;
    }

    // Moves the pointer 25 pixels a frame along the middle of the screen, slower than any knife's maxSpeed.
    private static void Sweep(int fromX, int toX)
    {
        // fromX and toX must differ by a multiple of 25, or x steps past toX and the loop never
        // ends. toX itself is never visited: 500 to 1450 covers 500, 525, …, 1425 in 38 frames.
        for (int x = fromX; x != toX; x += fromX < toX ? 25 : -25)
        {
            MoveMouse(x, 540);
            Host.Frame(1f / 60);
        }
        Host.Run(0.1f);
    }

    private static ScaleHealth[] Scales => Object.FindObjectsOfType<ScaleHealth>();

    private static string ScalesText => Find<TextMeshProUGUI>("Scales").text;

    [Fact]
    public void SlowSweepPopsEveryScaleAndReturnToBoatStoresTheScaledFish()
    {
        // Only the first unscaled fish is kept, so no other fish is waiting after it.
        Inventory.GetUnscaledFishList().RemoveRange(1, 2);
        FishItem fish = StartScaling();

        Sweep(500, 1450);

        Assert.Empty(Scales);
        Assert.Equal("24/24", ScalesText);
        Click("Done");
        Assert.True(Click("Return to Boat"));
        Assert.Equal("Hub World", Host.ActiveScene);
        Assert.True(fish.scaled);
        // The fish's value becomes the 24 points its popped scales gave.
        Assert.Equal(24, fish.value);
        Assert.Equal(new[] { fish }, Inventory.GetScaledFishList());
    }

    [Fact]
    public void ContactRightOfTheCentreDoesNoDamage()
    {
        StartScaling();
        MoveMouse(1450, 540);
        Host.Run(0.5f);

        Sweep(1450, 500);

        Assert.Equal(8, Scales.Length);
        Assert.Equal("0/24", ScalesText);
    }

    [Fact]
    public void TooFastStrokeCracksScalesRedAndTheyAddNothing()
    {
        // With maxSpeed at 1000, the same 25-pixel-a-frame sweep counts as too fast.
        PlayerStats.Instance.currentKnife.maxSpeed = 1000;
        StartScaling();

        Sweep(500, 1450);

        ScaleHealth[] cracked = Scales;
        Assert.NotEmpty(cracked);
        Assert.All(cracked, scale => Assert.True(scale.GetIsBroken() && scale.GetComponent<SpriteRenderer>().color == Color.red));
        // For example, 5 cracked scales leave 3 popped ones, shown as 9/24.
        Assert.Equal($"{(8 - cracked.Length) * 3}/24", ScalesText);
    }

    [Fact]
    public void NextFishShowsOnlyWithAnUnscaledFishLeftAndRoomAmongTheScaled()
    {
        FishItem cod = StartScaling();
        Click("Done");
        Assert.True(Click("Next Fish"));
        Host.Run(0.1f);
        Assert.Equal("Mackerel", Find<TextMeshProUGUI>("Fish Name").text);
        Assert.Equal(new[] { cod }, Inventory.GetScaledFishList());

        // With cod already scaled, this fills the scaled list to maxFishInInventory, so Next Fish
        // is not offered and Back opens no confirmation.
        Inventory.GetScaledFishList().AddRange(Enumerable.Repeat(cod, Inventory.maxFishInInventory - 1));
        Click("Done");
        Assert.Null(GameObject.Find("Next Fish"));
        Click("Back");
        Assert.Null(GameObject.Find("ConfirmUI(Clone)"));

        // With both lists empty, no unscaled fish is left, which on its own also hides Next Fish.
        Inventory.GetScaledFishList().Clear();
        Inventory.GetUnscaledFishList().Clear();
        Click("Done");
        Assert.Null(GameObject.Find("Next Fish"));
    }
}
