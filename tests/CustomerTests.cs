/*
 * Exercises the Hub World customer loop: scaled fish are fed with the Feed button, the hunger
 * label counts down, and a fully fed customer pays and gives way to the next. ScaledFish is how
 * each test supplies food, and the selection test calls the manager's chunk and bag pickers
 * directly.
 */
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CustomerTests : GameTest
{
    private static CustomerManager Manager => CustomerManager.Instance;

    private static string HungerText => Find<TextMeshProUGUI>("Hunger").text;

    private static FishItem ScaledFish(int value)
    {
        FishItem fish = ScriptableObject.CreateInstance<FishItem>();
        fish.value = value;
        fish.scaled = true;
        Inventory.AddScaledFish(fish);
        return fish;
    }

    [Fact]
    public void FeedingTheFirstCustomerFullPaysAndBringsTheNextOne()
    {
        // Old Salt starts at 20 hunger: the first Feed uses the 10-value fish (20 to 10), and the
        // second uses the 15-value one, which ends the meal.
        ScaledFish(10);
        ScaledFish(15);
        Host.Run(3);
        GameObject firstCustomer = GameObject.Find("Customer(Clone)");
        Assert.Equal("Old Salt: 20", HungerText);

        Assert.True(Click("Feed"));
        Host.Run(2.1f);
        Assert.Equal("Old Salt: 10", HungerText);
        Click("Feed");
        Host.Run(2.1f);

        Assert.Equal(140, PlayerStats.Instance.Money);
        // Six more seconds let the fed customer leave and be destroyed, and let Pelican, with 300
        // hunger, reach the feeding position.
        Host.Run(6);
        Assert.True(firstCustomer == null);
        GameObject secondCustomer = GameObject.Find("Customer(Clone)");
        Assert.True(Vector3.Distance(Find<Transform>("Feeding Pos").position, secondCustomer.transform.position) < 0.1f);
        Assert.Equal("Pelican: 300", HungerText);
        Assert.Contains("event:/Customers/Pelican Enter", FMODUnity.RuntimeManager.Played);
    }

    [Fact]
    public void MeatChunkFollowsTheFishValueAndMoneyBagTheStartingHunger()
    {
        // Each boundary belongs to the upper band: value 119 gives the small chunk, 120 the normal
        // one and 240 the large one; hunger 299 gives the small bag, 300 to 649 the normal one and
        // 650 the large one.
        var meat = new[] { 0, 119, 120, 239, 240 };
        var chunks = new[] { "Small Meat Chunk", "Small Meat Chunk", "Meat Chunk", "Meat Chunk", "Large Meat Chunk" };
        for (int i = 0; i < meat.Length; i++)
        {
            FishItem fish = ScriptableObject.CreateInstance<FishItem>();
            fish.value = meat[i];
            Assert.Equal(chunks[i], Manager.SelectMeatChunk(fish).name);
        }
        var hungers = new[] { 299, 300, 649, 650 };
        var bags = new[] { "Small Money Bag", "Money Bag", "Money Bag", "Large Money Bag" };
        for (int i = 0; i < hungers.Length; i++)
        {
            Customer customer = ScriptableObject.CreateInstance<Customer>();
            customer.hunger = hungers[i];
            Assert.Equal(bags[i], Manager.SelectMoneyBag(customer).name);
        }
    }

    [Fact]
    public void FeedWithNoScaledFishOrDuringAMealChangesNothing()
    {
        Host.Run(3);
        // With no scaled fish, Feed spawns no meat chunk and hunger stays at 20.
        Click("Feed");
        Host.Run(0.5f);
        Assert.Null(GameObject.Find("Small Meat Chunk(Clone)"));
        Assert.Equal("Old Salt: 20", HungerText);

        ScaledFish(10);
        FishItem second = ScaledFish(10);
        Click("Feed");
        // The second Feed comes during the first meal and is ignored, so only the earlier fish is
        // eaten and the later one stays in the list.
        Click("Feed");
        Host.Run(0.5f);
        Assert.Equal("Old Salt: 10", HungerText);
        Assert.Equal(new[] { second }, Inventory.GetScaledFishList());
    }

    [Fact]
    public void HungerCanvasAndSpritesAreHiddenOutsideHubWorld()
    {
        GameObject customer = GameObject.Find("Customer(Clone)");
        // The customer found in Hub World survives the load of Scaling, where its hunger canvas
        // and sprite renderer are off, and the canvas is on again once Hub World returns.
        Load("Scaling");
        Host.Run(0.1f);

        Assert.False(customer.GetComponentInChildren<Canvas>().enabled);
        Assert.False(customer.GetComponent<SpriteRenderer>().enabled);
        Load("Hub World");
        Host.Run(0.1f);
        Assert.True(customer.GetComponentInChildren<Canvas>().enabled);
    }
}
