/*
 * Builds each scene's objects in code instead of loading scene files. Register maps three scene
 * names to builder methods, and Program calls it before loading Hub World. Each builder makes
 * GameObjects through Make, adds components and fills their fields, often by name through chained
 * Set calls that hand back the component. Fish, knives, customers and upgrades are
 * ScriptableObjects made by NewItem, prefabs come from Host.Prefab, and every sound is an FMOD
 * event path built by Sound. In Hub World the HUD, shop, main menu and customers hold references
 * to one another, so each part is built before the part that needs it.
 */
using System.Collections.Generic;
using Cinemachine;
using FMODUnity;
using StandIn;
using TMPro;
using Tymski;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The scenes as their scene files would hold them, built in code. Art is a blank placeholder; the
/// fish, customers, knives and upgrades are ScriptableObjects made here.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The names given here are the strings later loads use, such as "Hub World" in Program and in
    /// the Done button's SceneReference.
    /// </summary>
    public static void Register()
    {
        Host.Register("Hub World", HubWorld);
        Host.Register("Scaling", Scaling);
        Host.Register("Circle Test", CircleTest);
    }

    private static void HubWorld()
    {
        // The brain and CameraManager sit on the camera object, while the virtual camera is its
        // own root object. CameraManager.ChangeCameraTarget later sets the brain's blend and the
        // virtual camera's Follow.
        GameObject camera = MainCamera();
        CinemachineBrain brain = camera.AddComponent<CinemachineBrain>();
        CinemachineVirtualCamera virtualCamera = Make("Virtual Camera").AddComponent<CinemachineVirtualCamera>();
        camera.AddComponent<CameraManager>().Set("brain", brain).Set("virtualCamera", virtualCamera);

        // The Game object persists: PlayerStats keeps it across scene loads.
        GameObject game = Make("Game");
        // Starting money of 100 is checked against the upgrade costs in ShopManager. For example,
        // it buys the Steel Knife at 50, then the Bamboo Rod at 40, leaving 10, which is short of
        // the Iron Hook at 30.
        game.AddComponent<PlayerStats>().Set("Money", 100f).currentKnife = NewKnife("Rusty Knife", 1, 6000);
        // The player starts with three unscaled fish, so the scaling scene has work before any
        // fishing. Their prefabs have 4, 3 and 4 columns of scales.
        game.AddComponent<PlayerInventory>().Set("unscaledFish", new List<FishItem>
        {
            NewFish("Cod", "Scrape from the tail towards the head.", 4, 1, 3),
            NewFish("Mackerel", "Slow strokes: its scales crack easily.", 3, 1, 5),
            NewFish("Grouper", "Thick scales take two cuts.", 4, 2, 6),
        });
        // Each list is bought front to back. With two entries per list, the progress for that item
        // reads 0, then 0.5, then 1 once it is maxed.
        game.AddComponent<ShopManager>()
            .Set("KnifeUpgrades", new List<KnifeUpgrade>
            {
                new KnifeUpgrade { cost = 50, knife = NewKnife("Steel Knife", 1, 9000) },
                new KnifeUpgrade { cost = 150, knife = NewKnife("Gold Knife", 2, 12000) },
            })
            .Set("RodUpgrades", new List<RodUpgrade>
            {
                new RodUpgrade { cost = 40, rod = NewItem<Rod>("Bamboo Rod") },
                new RodUpgrade { cost = 120, rod = NewItem<Rod>("Carbon Rod") },
            })
            .Set("HookUpgrades", new List<HookUpgrade>
            {
                new HookUpgrade { cost = 30, hook = NewItem<Hook>("Iron Hook") },
                new HookUpgrade { cost = 90, hook = NewItem<Hook>("Barbed Hook") },
            });
        // Sound prefixes event:/, so the first field holds event:/Hook/Splash In.
        OceanAmbientSound ocean = game.AddComponent<OceanAmbientSound>();
        ocean.hookSplashIn = Sound("Hook/Splash In");
        ocean.hookSplashOut = Sound("Hook/Splash Out");
        ocean.ambientSoundAbove = Sound("Ocean/Ambience Above");
        ocean.musicAbove = Sound("Music/Above Water");
        ocean.ambientSoundBelow = Sound("Ocean/Ambience Below");
        ocean.musicBelow = Sound("Music/Below Water");

        GameObject boat = Make("Boat");
        boat.tag = "PlayerBoat";
        Make("HookLauncher", boat.transform).AddComponent<HookLauncher>();
        FishingSoundManger reel = Make("FishingSoundManger", boat.transform).AddComponent<FishingSoundManger>();
        reel.reelingSound = Sound("Reel/Reeling");
        reel.reelingDropSound = Sound("Reel/Drop");
        GameObject clips = Make("FishingSoundClips", boat.transform);
        clips.AddComponent<AudioSource>();
        FishingSoundClips soundClips = clips.AddComponent<FishingSoundClips>();
        // These clips are bare AudioClip objects with only a name, which the AudioSource one-shot
        // line prints.
        soundClips.splash = new AudioClip { name = "splash" };
        soundClips.pulloutSplash = new AudioClip { name = "pullout splash" };

        // The HUD hides itself at Start until the main menu hands over.
        InGameButton hud = Make("HUD").AddComponent<InGameButton>();
        // The shop is built before the HUD's fields are set because the HUD keeps a reference to
        // it. It comes back already inactive.
        ShopMenu shop = ShopMenu(hud);
        GameObject instructions = Make("Instructions", hud.transform);
        Text("Instructions Text", instructions.transform, "Click to cast the hook");
        // The Shop and Exit buttons call the HUD's own handlers. The three texts start empty.
        hud.Set("shopButton", NewButton("Shop", hud.transform, hud.OnShopButtonPress))
            .Set("exitButton", NewButton("Exit", hud.transform, hud.OnExitButtonPress))
            .Set("moneyText", Text("Money", hud.transform))
            .Set("fishText", Text("Fish", hud.transform))
            .Set("scaledText", Text("Scaled", hud.transform))
            .Set("instructions", instructions)
            .Set("shopMenu", shop);

        MainMenu menu = Make("Main Menu").AddComponent<MainMenu>();
        // The starting point is a child of the menu at local (0, 3, 0). The menu sits at the
        // origin, so this is also its world position.
        menu.startingPoint = Make("Starting Point", menu.transform).transform;
        menu.startingPoint.localPosition = new Vector3(0, 3, 0);
        menu.inGameButton = hud;
        Text("Title", menu.transform, "Press any key to start");

        Customers();

        GameObject spawner = Make("Seagull Spawner");
        spawner.transform.position = new Vector3(0, 4, 0);
        GameObjectSpawner spawn = spawner.AddComponent<GameObjectSpawner>();
        // The box is 12 wide and 2 high, centred at (0, 4, 0), so it covers x from -6 to 6 and y
        // from 3 to 5.
        spawner.GetComponent<BoxCollider2D>().size = new Vector2(12, 2);
        spawn.gameObjectsToSpawn = new List<GameObject> { Placeholder("Seagull") };
        spawn.maximumInstance = 3;
        spawn.spawnInterval = 4;
    }

    /// <summary>
    /// Every part of the shop is a direct child of the shop object, so deactivating that one object
    /// hides them all together.
    /// </summary>
    private static ShopMenu ShopMenu(InGameButton hud)
    {
        ShopMenu shop = Make("Shop Menu").AddComponent<ShopMenu>();
        shop.Set("exitButton", NewButton("Exit", shop.transform, shop.OnExitButtonPressed))
            .Set("InGameButton", hud)
            .Set("BalanceText", Text("Balance", shop.transform));
        UpgradePanel(shop, "Knife", shop.OnKnifeUpgradeButtonPressed);
        UpgradePanel(shop, "Rod", shop.OnRodUpgradeButtonPressed);
        UpgradePanel(shop, "Hook", shop.OnHookUpgradeButtonPressed);
        // The shop is deactivated only after every child and field exists, so it starts hidden
        // with its fields already filled.
        shop.gameObject.SetActive(false);
        return shop;
    }

    /// <summary>
    /// Fills five ShopMenu fields for one item from a shared name pattern, and wires the Buy button
    /// to the given handler.
    /// </summary>
    private static void UpgradePanel(ShopMenu shop, string item, UnityAction onBuy)
    {
        // For example, Knife gives the prefix knifeUpgrade, so the fields set are
        // knifeUpgradeTitleText, knifeUpgradeCostText, knifeUpgradeImage, knifeUpgradeProgressBar
        // and knifeUpgradeButton.
        string field = item.ToLower() + "Upgrade";
        shop.Set(field + "TitleText", Text(item + " Title", shop.transform))
            .Set(field + "CostText", Text(item + " Cost", shop.transform))
            .Set(field + "Image", Make(item + " Image", shop.transform).AddComponent<Image>())
            .Set(field + "ProgressBar", Make(item + " Progress", shop.transform).AddComponent<Slider>())
            .Set(field + "Button", NewButton("Buy " + item, shop.transform, onBuy));
    }

    // The Customers object persists with its CustomerManager, and with it the positions and the Feed button.
    private static void Customers()
    {
        GameObject customers = Make("Customers");
        CustomerManager manager = customers.AddComponent<CustomerManager>();
        MeatChunkManager meat = customers.AddComponent<MeatChunkManager>().Set("throwNoise", Sound("Meat/Throw"));
        customers.AddComponent<BagOfMoneyManager>().Set("moneyDropNoise", Sound("Money/Drop")).Set("throwNoise", Sound("Money/Throw"));
        // One prefab is built and shared by all three customers, so they differ only in their
        // Customer data.
        GameObject customerPrefab = CustomerPrefab();
        manager.bellSound = Sound("Shop/Bell");
        // Hunger and payout rise together: the Old Salt needs 20 and gives 40, while the Walrus
        // needs 700 and gives 300.
        manager.Set("customers", new List<Customer>
            {
                NewCustomer("Old Salt", 20, 40, customerPrefab),
                NewCustomer("Pelican", 300, 120, customerPrefab),
                NewCustomer("Walrus", 700, 300, customerPrefab),
            })
            .Set("meatChunkPrefabs", new[] { Placeholder("Small Meat Chunk"), Placeholder("Meat Chunk"), Placeholder("Large Meat Chunk") })
            .Set("moneyBagPrefabs", new[] { Placeholder("Small Money Bag"), Placeholder("Money Bag"), Placeholder("Large Money Bag") })
            .Set("meatStartPos", Point("Meat Start", customers.transform, new Vector3(3, -1, 0)))
            .Set("feedingPos", Point("Feeding Pos", customers.transform, new Vector3(-3, -2, 0)))
            .Set("customerStartPos", Point("Customer Start", customers.transform, new Vector3(-11, -2, 0)))
            .Set("customerEndPos", Point("Customer End", customers.transform, new Vector3(11, -2, 0)));
        // The Feed button calls FeedCurrentCustomer directly and is kept in no field.
        NewButton("Feed", customers.transform, manager.FeedCurrentCustomer);
    }

    /// <summary>
    /// Each customer prefab carries a sprite, a CustomerMovement component, and a Hunger Canvas
    /// child holding a text and a slider.
    /// </summary>
    private static GameObject CustomerPrefab()
    {
        GameObject prefab = Host.Prefab("Customer");
        prefab.AddComponent<SpriteRenderer>();
        prefab.AddComponent<CustomerMovement>();
        GameObject canvas = Make("Hunger Canvas", prefab.transform);
        canvas.AddComponent<Canvas>();
        Text("Hunger", canvas.transform);
        Make("Hunger Bar", canvas.transform).AddComponent<Slider>();
        return prefab;
    }

    /// <summary>
    /// This builder makes no Game object. PlayerStats and its PlayerInventory come from Hub World,
    /// whose Game object is kept across loads.
    /// </summary>
    private static void Scaling()
    {
        MainCamera();
        ScalingSceneManager manager = Make("Scaling Scene Manager").AddComponent<ScalingSceneManager>();
        // The default fish has 6 scales in 3 columns of 2 rows, each with durability 1 and worth
        // 2.
        manager.defaultFish = NewFish("Practice Fish", "Scrape from left to right.", 3, 1, 2);
        manager.Set("squishSounds", new[] { Sound("Fish/Squish 1"), Sound("Fish/Squish 2") });
        // This is a separate Rusty Knife asset with damage 1 and top speed 6000, matching the
        // hub's starting knife.
        Make("Knife Manager").AddComponent<KnifeManager>().Set("defaultKnife", NewKnife("Rusty Knife", 1, 6000));
        Make("Mouse Speed").AddComponent<MouseSpeed>();

        GameObject canvas = Make("Canvas");
        canvas.AddComponent<Canvas>();
        // The four stat texts sit under a Canvas that is never disabled here, so the show command
        // prints them.
        DisplayStats stats = Make("Display Stats", canvas.transform).AddComponent<DisplayStats>();
        stats.fishName = Text("Fish Name", stats.transform);
        stats.fishSpecificHelpText = Text("Help", stats.transform);
        stats.sceneScales = Text("Scales", stats.transform);
        stats.inventory = Text("Unscaled Fish", stats.transform);

        GameObject done = Make("Done", canvas.transform);
        // The SceneReference holds the registered name "Hub World" rather than a file path.
        DoneScalingButton doneScaling = done.AddComponent<DoneScalingButton>().Set("hubScene", new SceneReference { ScenePath = "Hub World" });
        done.AddComponent<Button>().onClick.AddListener(doneScaling.OnDoneButtonClick);
        // The confirm dialog's three buttons are children of the ConfirmUI prefab, which is then
        // handed to DoneScalingButton.
        GameObject confirm = Host.Prefab("ConfirmUI");
        ConfirmDoneUI confirmDone = confirm.AddComponent<ConfirmDoneUI>();
        confirmDone.returnToBoatButton = Make("Return to Boat", confirm.transform).AddComponent<Button>();
        confirmDone.nextFishButton = Make("Next Fish", confirm.transform).AddComponent<Button>();
        confirmDone.backButton = Make("Back", confirm.transform).AddComponent<Button>();
        doneScaling.confirmUIPrefab = confirm;
    }

    /// <summary>
    /// Builds a test scene with one circle whose legacy Animation holds four clips. The state
    /// master chooses among Fall, Jump and Idle, and a child override swaps Idle's clip for Bob.
    /// </summary>
    private static void CircleTest()
    {
        GameObject circle = Make("Circle");
        Animation animation = circle.AddComponent<Animation>();
        foreach ((string clip, float length) in new[] { ("Idle", 1f), ("Bob", 1f), ("Jump", 0.5f), ("Fall", 0.75f) })
        {
            // Each clip is added under its own name, so LegacyAnimationHandler can play it by
            // name, and getAnimationLength("Jump") returns 0.5.
            animation.AddClip(new AnimationClip { name = clip, length = length }, clip);
        }
        circle.AddComponent<LegacyAnimationHandler>();
        // Highest first: Fall has no play condition, so only a trigger reaches it; Idle is the fallback.
        circle.AddComponent<CircleTestAnimationStateMaster>().Set("DefaultStateStack", new List<AnimationState>
        {
            NewState("Fall", "", animation.GetClip("Fall"), false),
            NewState("Jump", "UpButtonPressed", animation.GetClip("Jump"), false),
            NewState("Idle", "", animation.GetClip("Idle"), true),
        });
        // The override is keyed Bob and replaces the state named Idle with one that plays the Bob
        // clip until interrupted.
        Make("Bob Override", circle.transform).AddComponent<AnimationStateOverrideHandler>()
            .Set("Key", "Bob")
            .Set("StatesToOverride", new List<AnimationState> { NewState("Idle", "", animation.GetClip("Bob"), true) });
    }

    /// <summary>
    /// Builds a state with a single block whose interrupt condition is a blank pair. An empty
    /// playCondition name is how Fall and Idle get no play condition.
    /// </summary>
    private static AnimationState NewState(string name, string playCondition, AnimationClip clip, bool playTillInterrupt)
    {
        var block = new AnimationStateBlock { animation = clip, playTillInterrupt = playTillInterrupt, interruptCondition = new ConditionNameValuePair() };
        return new AnimationState
        {
            name = name,
            playCondition = new ConditionNameValuePair { name = playCondition },
            blockExecutionOrder = new List<AnimationStateBlock> { block },
        };
    }

    /// <summary>
    /// The camera sits at z -10, in front of objects at z 0. It is tagged MainCamera so that
    /// Camera.main finds it.
    /// </summary>
    private static GameObject MainCamera()
    {
        GameObject camera = Make("Main Camera");
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        return camera;
    }

    // The fish prefab: two rows of scales, each a trigger box, under the child "scales".
    private static FishItem NewFish(string name, string helpText, int columns, int scaleDurability, int scaleValue)
    {
        GameObject prefab = Host.Prefab(name);
        prefab.AddComponent<SpriteRenderer>();
        Transform scales = Make("scales", prefab.transform).transform;
        // Scale i goes to column i / 2 (integer division) and row i % 2. For 4 columns, x runs
        // -1.5, -1.5, -0.5, -0.5, 0.5, 0.5, 1.5, 1.5 and y alternates -0.5, 0.5, centring the grid
        // on the prefab.
        for (int i = 0; i < columns * 2; i++)
        {
            GameObject scale = Make($"Scale {i + 1}", scales);
            scale.transform.localPosition = new Vector3(i / 2 - (columns - 1) / 2f, i % 2 - 0.5f, 0);
            BoxCollider2D box = scale.AddComponent<BoxCollider2D>();
            box.isTrigger = true;
            // At 0.8 across on a 1-unit grid, neighbouring boxes leave a 0.2 gap.
            box.size = new Vector2(0.8f, 0.8f);
            scale.AddComponent<SpriteRenderer>().color = new Color(0.6f, 0.7f, 0.8f);
            ScaleHealth health = scale.AddComponent<ScaleHealth>();
            health.popOffSound = Sound("Fish/Pop Off");
            health.crack = Sound("Fish/Crack");
            scale.AddComponent<RandomScaleColor>();
        }
        // FishItem is not an Item, so NewItem sets only its asset name, and fishName is filled
        // here.
        FishItem fish = NewItem<FishItem>(name);
        fish.fishName = name;
        fish.helpText = helpText;
        fish.scalingPrefab = prefab;
        fish.scaleDurability = scaleDurability;
        fish.scaleValue = scaleValue;
        return fish;
    }

    // The knife prefab is tagged Knife, with a trigger box taller than the fish's two rows.
    private static Knife NewKnife(string name, int damage, int maxSpeed)
    {
        GameObject prefab = Host.Prefab(name);
        prefab.tag = "Knife";
        BoxCollider2D box = prefab.AddComponent<BoxCollider2D>();
        box.isTrigger = true;
        // The box is 3 high, spanning y from -1.5 to 1.5, which covers both rows of scales from
        // -0.9 to 0.9.
        box.size = new Vector2(0.4f, 3);
        prefab.AddComponent<SpriteRenderer>();
        prefab.AddComponent<KnifeMovement>();
        Knife knife = NewItem<Knife>(name);
        knife.knife_prefab = prefab;
        knife.damage = damage;
        knife.maxSpeed = maxSpeed;
        knife.movementSound = Sound("Knife/Swish");
        knife.scrapeSound = Sound("Knife/Scrape");
        return knife;
    }

    /// <summary>
    /// Each customer's three FMOD events are named after the customer, for example
    /// event:/Customers/Walrus Enter.
    /// </summary>
    private static Customer NewCustomer(string name, int hunger, int moneyToGive, GameObject prefab)
    {
        Customer customer = NewItem<Customer>(name);
        customer.customer_name = name;
        customer.customer_prefab = prefab;
        customer.hunger = hunger;
        customer.moneyToGive = moneyToGive;
        customer.entrySound = Sound($"Customers/{name} Enter");
        customer.exitSound = Sound($"Customers/{name} Leave");
        customer.feeding = Sound($"Customers/{name} Eat");
        return customer;
    }

    /// <summary>
    /// Creates the asset with CreateInstance and names it. For Item types such as Knife, Rod and
    /// Hook, it also sets DisplayName and a blank Sprite with the same name.
    /// </summary>
    private static T NewItem<T>(string name) where T : ScriptableObject, new()
    {
        T asset = ScriptableObject.CreateInstance<T>();
        asset.name = name;
        if (asset is Item item)
        {
            item.DisplayName = name;
            item.DisplayImage = new Sprite { name = name };
        }
        return asset;
    }

    /// <summary>
    /// Passing false to SetParent keeps the local transform, so a new child starts at its parent's
    /// position. A null parent leaves the object at the scene root.
    /// </summary>
    private static GameObject Make(string name, Transform parent = null)
    {
        GameObject made = new GameObject(name);
        made.transform.SetParent(parent, false);
        return made;
    }

    /// <summary>
    /// The world position is set after parenting, so the point lands at that spot whatever the
    /// parent's position.
    /// </summary>
    private static GameObject Point(string name, Transform parent, Vector3 position)
    {
        GameObject point = Make(name, parent);
        point.transform.position = position;
        return point;
    }

    private static GameObject Placeholder(string name)
    {
        GameObject prefab = Host.Prefab(name);
        prefab.AddComponent<SpriteRenderer>();
        return prefab;
    }

    /// <summary>
    /// The text defaults to empty. Only the instructions and the title are given words here.
    /// </summary>
    private static TextMeshProUGUI Text(string name, Transform parent, string text = "")
    {
        TextMeshProUGUI made = Make(name, parent).AddComponent<TextMeshProUGUI>();
        made.text = text;
        return made;
    }

    private static Button NewButton(string name, Transform parent, UnityAction onClick)
    {
        Button button = Make(name, parent).AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>
    /// For example, Sound("Shop/Bell") gives the path event:/Shop/Bell.
    /// </summary>
    private static EventReference Sound(string path) => new EventReference { Path = "event:/" + path };
}
