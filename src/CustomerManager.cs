/*
 * Runs the line of customers that the player feeds with scaled fish. A single persistent instance
 * spawns a customer and walks it to the feeding spot through CustomerMovement. Each feed throws a
 * meat chunk, subtracts the fish value from the remaining hunger and waits for the customer's
 * feeding-complete event. At zero hunger it throws a money bag, pays the player, sends the
 * customer off and spawns the next one. Each frame it mirrors hunger on the customer's own canvas.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CustomerManager : MonoBehaviour
{
    [Header("Customers")]
    [SerializeField] private List<Customer> customers = new List<Customer>();
    /// <summary>
    /// Passed to CustomerMovement.SetFeeding, so each feeding lasts 2 seconds before the completion
    /// event.
    /// </summary>
    private readonly float feedingTime = 2f;
    private Customer currentCustomer;
    /// <summary>
    /// Remaining hunger of the current customer; starts at the asset's hunger and may go negative.
    /// </summary>
    private int currentCustomerHunger;
    private int currCustomerIndex;
    private GameObject instantiatedCustomer;
    private PlayerStats playerStats;
    private PlayerInventory playerInventory;
    private MeatChunkManager meatChunkManager;
    private BagOfMoneyManager bagOfMoneyManager;

    [Header("Meat Chunks")]
    [SerializeField] private GameObject[] meatChunkPrefabs;
    [SerializeField] private GameObject[] moneyBagPrefabs;


    [Header("Positions")]
    [SerializeField] private GameObject meatStartPos;
    [SerializeField] private GameObject feedingPos;
    [SerializeField] private GameObject customerStartPos;
    [SerializeField] private GameObject customerEndPos;

    
    private Canvas hungerCanvas;
    private TextMeshProUGUI hungerText;
    private Slider hungerSlider;
    private bool isFeeding;

    [Header("Sound")]
    public FMODUnity.EventReference bellSound;

    public static CustomerManager Instance { get; private set; }

    private void Awake()
    {
        // The first instance becomes the singleton and survives scene loads; any later copy
        // destroys its own GameObject.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);

        }
        else
        {
            Destroy(gameObject);

        }
    }

    private void Start()
    {
        currentCustomer = customers[0];
        currentCustomerHunger = currentCustomer.hunger;
        playerStats = FindObjectOfType<PlayerStats>();
        playerInventory = FindObjectOfType<PlayerInventory>();
        meatChunkManager = FindObjectOfType<MeatChunkManager>();
        bagOfMoneyManager = FindObjectOfType<BagOfMoneyManager>();
        InstantiateCurrentCustomer();
    }

    private void PlayBellNoise()
    {
        FMODUnity.RuntimeManager.PlayOneShot(bellSound, transform.position);
    }

    private void PlayEntrySound()
    {
        if (currCustomerIndex == 0) { return; }
        FMODUnity.RuntimeManager.PlayOneShot(currentCustomer.entrySound, transform.position);
    }
    private void PlayExitSound()
    {
        FMODUnity.RuntimeManager.PlayOneShot(currentCustomer.exitSound, transform.position);
    }

    private void Update()
    {
        UpdateUI();
    }

    public void FeedCurrentCustomer()
    {
        // A feed is ignored while the previous one is still in progress or when the inventory has
        // no scaled fish.
        if (isFeeding) { return; }

        FishItem fishToDeliver = playerInventory.getNextScaledFish();
        if (fishToDeliver == null) { return; }
        // Determine correct meat chunk
        GameObject meatChunk = SelectMeatChunk(fishToDeliver);


        // The chunk flies from meatStartPos to feedingPos and plays the customer's feeding sound
        // when it lands.
        meatChunkManager.InstantiateMeatChunk(meatChunk, meatStartPos.transform.position, feedingPos.transform.position, currentCustomer.feeding);
        // Example: hunger 1000 and a fish worth 250 leave 750; the zero check waits until feeding
        // completes.
        currentCustomerHunger -= fishToDeliver.value;
        isFeeding = true;

        // Tell the customer to start its eating animation
        CustomerMovement customerMovement;
        if (instantiatedCustomer.TryGetComponent<CustomerMovement>(out customerMovement))
        {
            customerMovement.OnFeedingComplete += OnCustomerFeedingComplete;
            customerMovement.SetFeeding(feedingTime);
        }

    }

    private void OnCustomerFeedingComplete()
    {
        isFeeding = false;

        // Zero or below finishes the customer; otherwise it stays idle until fed again. The bag
        // call passes meatStartPos as end and feedingPos as start, so the bag flies from the
        // customer back to the meat start point.
        if (currentCustomerHunger <= 0)
        {
            // Determined correct money bag
            GameObject moneyBag = SelectMoneyBag(currentCustomer);

            // Throw Money
            bagOfMoneyManager.InstantiateBagOfMoney(moneyBag, meatStartPos.transform.position, feedingPos.transform.position);

            // Play exit sound
            PlayExitSound();

            // Remove current customer
            AddMoneyToPlayer();
            // Exit sound, payment and leaving use the current customer and instantiatedCustomer,
            // so they must run before GetNextCustomer replaces both.
            RemoveCustomer();
            GetNextCustomer();
           
        }

    }   

    private void InstantiateCurrentCustomer()
    {
        Invoke("PlayBellNoise", 1);

        if (currentCustomer.customer_prefab != null)
        {
            instantiatedCustomer = Instantiate(currentCustomer.customer_prefab, customerStartPos.transform.position, Quaternion.identity);
            PlayEntrySound();
            // Kept across scene loads like this manager; CustomerMovement hides its sprites
            // outside the hub world.
            DontDestroyOnLoad(instantiatedCustomer);
             // The first Canvas, TextMeshProUGUI and Slider in the prefab form the hunger UI;
             // UpdateUI skips drawing if any is missing.
             hungerCanvas = instantiatedCustomer.GetComponentInChildren<Canvas>();
            if (hungerCanvas != null)
            {
                hungerText = hungerCanvas.GetComponentInChildren<TextMeshProUGUI>();
                hungerSlider = hungerCanvas.GetComponentInChildren<Slider>();
            }

            // Tell customer prefab to start walking from start position to feeding position
            CustomerMovement customerMovement;
            if (instantiatedCustomer.TryGetComponent<CustomerMovement>(out customerMovement))
            {
                
                // These run before the customer's Start on its first frame, so the positions are
                // in place when it begins walking.
                customerMovement.SetFeedingPos(feedingPos.transform.position);
                customerMovement.SetLeavePos(customerEndPos.transform.position);
                customerMovement.SetEntering();
            }
        }
        else
        {
            Debug.LogWarning("Customer prefab is null.");
        }
    }

    public void RemoveCustomer()
    {
        if (instantiatedCustomer != null)
        {
            // Tell customer prefab to start walking

            instantiatedCustomer.GetComponent<CustomerMovement>().SetLeaving();
        }
        else
        {
            Debug.LogWarning("No instantiated customer found to remove.");
        }
    }

    public void AddMoneyToPlayer()
    {
        playerStats.AddFunds(currentCustomer.moneyToGive);
    }

    private void GetNextCustomer()
    {
        // Example with three customers: indices 1 and 2 follow in order, then every later pick is
        // a random one of the three, repeats allowed.
        currCustomerIndex += 1;

        // Check if we are out of customers
        if (currCustomerIndex >= customers.Count) { 
            currentCustomer = customers[Random.Range(0, customers.Count)];
        }
        else
        {
            currentCustomer = customers[currCustomerIndex];
 
        }

        currentCustomerHunger = currentCustomer.hunger;


        // Instantiate the next customer
        InstantiateCurrentCustomer();
    }

    public GameObject SelectMeatChunk(FishItem currentFish) {

        // Example: a fish worth 150 fails the 240 check and passes 120, giving
        // meatChunkPrefabs[1].
        if (currentFish.value >= 240) {
            return meatChunkPrefabs[2];
        } else if (currentFish.value >= 120) {
            return meatChunkPrefabs[1];
        }  else {
            return meatChunkPrefabs[0];
        }
    }

    public GameObject SelectMoneyBag(Customer customer)
    {

        // Uses starting hunger: the default 1000 gives moneyBagPrefabs[2], 400 gives [1], 200
        // gives [0].
        if (customer.hunger >= 650)
        {
            return moneyBagPrefabs[2];
        }
        else if (customer.hunger >= 300)
        {
            return moneyBagPrefabs[1];
        }
        else
        {
            return moneyBagPrefabs[0];
        }
    }

    public bool InHubWorld()
    {
        return SceneManager.GetActiveScene().name == "Hub World";
    }

    // Update the UI to reflect the current customer's hunger
    private void UpdateUI()
    {
        if (hungerCanvas != null && hungerText != null && hungerSlider != null)
        {
            if (InHubWorld())
            {
                hungerCanvas.enabled = true;
                // Example: starting hunger 1000 fed 1100 worth of fish leaves -100, shown as 0 on
                // a slider whose maximum is 1000.
                int displayHunger = Mathf.Max(currentCustomerHunger, 0);
                hungerText.text = $"{currentCustomer.customer_name}: {displayHunger}";
                hungerSlider.maxValue = currentCustomer.hunger;
                hungerSlider.value = displayHunger;
            }
            else
            {
                hungerCanvas.enabled = false;
            }

        }
    }
}
