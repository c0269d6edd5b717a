/*
 * Hub panel that each frame shows money plus the unscaled and scaled fish counts, and switches
 * between menu, shop and fishing states. Start hides the panel and disables both buttons, so it
 * stays hidden until EnableMenu or EnableFishingButton shows it again. Update reads the
 * PlayerInventory and PlayerStats found in Start. Opening the shop hides this panel.
 * DisbaleFishingButton shows it with only exit usable, the instructions visible and the shop menu
 * closed.
 */
using UnityEngine;
using UnityEngine.UI;
using FMODUnity;
using TMPro;

public class InGameButton : MonoBehaviour
{
    [Header("Buttons")]
    [SerializeField] private Button shopButton;
    [SerializeField] private Button exitButton;

    [Header("Text")]
    [SerializeField] private TextMeshProUGUI moneyText;
    [SerializeField] private TextMeshProUGUI fishText;
    [SerializeField] private TextMeshProUGUI scaledText;
    [SerializeField] private GameObject instructions;
    

    [SerializeField] private ShopMenu shopMenu;
    private PlayerInventory playerInventory;
    private PlayerStats playerStats;

    void Start()
    {
        DisableUI();
        playerInventory = FindObjectOfType<PlayerInventory>();
        playerStats = FindObjectOfType<PlayerStats>();
        instructions.SetActive(false);
    }

    void Update()
    {
        int currentUnscaledItems = playerInventory.GetUnscaledFishList().Count;
        int currentScaledItems = playerInventory.GetScaledFishList().Count;
        int maxItems = playerInventory.maxFishInInventory;
        float money = playerStats.Money;

        // Update UI fields
        moneyText.SetText($"{money}");
        fishText.SetText($"{currentUnscaledItems}");
        scaledText.SetText($"{currentScaledItems}");
        // Check if the inventory is full
        if (currentUnscaledItems == maxItems)
        {
            fishText.color = Color.red;
        }
        else
        {
            fishText.color = Color.black;
        }

        if (currentScaledItems == maxItems)
        {
            scaledText.color = Color.red;
        }
        else
        {
            scaledText.color = Color.black;
        }
    }

    public void OnShopButtonPress()
    {
        // Exit is disabled before the shop opens. DisableUI then also disables the shop button and
        // hides this panel.
        exitButton.interactable = false;
        shopMenu.EnableMenu();
        DisableUI();
    }
    public void OnExitButtonPress()
    {
        Application.Quit();
    }
    private void DisableUI()
    {
        shopButton.interactable = false;
        exitButton.interactable = false;
        // Deactivating the GameObject also stops Update, so the labels are not refreshed while the
        // panel is hidden.
        this.gameObject.SetActive(false);
    }

    public void DisbaleFishingButton()
    {
        this.gameObject.SetActive(true);
        shopButton.interactable = false;
        shopMenu.DisableUI();
        exitButton.interactable = true;
        instructions.SetActive(true);
    }

    public void EnableFishingButton()
    {
        shopButton.enabled = true;
        EnableMenu();
        instructions.SetActive(false);
    }

    public void EnableMenu()
    {
        this.gameObject.SetActive(true);
        EnableButtons();
    }
    private void EnableButtons()
    {
        shopButton.interactable = true;
        exitButton.interactable = true;
    }
}
