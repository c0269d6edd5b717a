/*
 * Drives the shop panel's three upgrade rows (knife, rod, hook) from ShopManager's state. Each row
 * shows a progress bar, title, image and cost, and has a button that is interactable only when the
 * next upgrade exists and is affordable. Each row update also rewrites the shared balance text.
 * Rows are redrawn whenever the panel is enabled and after their own button is pressed. Listeners
 * on ShopManager's purchase events are added in OnEnable and removed in OnDisable and OnDestroy.
 * DisableUI and EnableMenu toggle the panel, and the Exit button passes control to the in-game
 * button menu.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/*
 * Shop Menu - handles the button and state functionality for the ShopMenu UI prefab.
 * DOES NOT handle how upgrades are unlocked. Handle by ShopManager: Any functionality that unlocks or metes out upgrades (including purchasing) should be in the 'ShopManager'
 * 
 * This class handles the UI functionality, including updating UI display based on whether an upgrade has been unlocked/purchased or not.
 * It is solely responsible for determining what UI elements to display for each upgrade, and managing the associated functionality associated to each button
 */
public class ShopMenu : MonoBehaviour
{
     [Header("Panel UI")]
    [SerializeField] private Button exitButton;
    /// <summary>
    /// Receives control back through EnableMenu when the shop is closed.
    /// </summary>
    [SerializeField] private InGameButton InGameButton;
    [SerializeField] private TextMeshProUGUI BalanceText;   
    
    [Header("Knife Upgrade UI")]
    [SerializeField] private TextMeshProUGUI knifeUpgradeTitleText;
    [SerializeField] private TextMeshProUGUI knifeUpgradeCostText;
     [SerializeField] private Image knifeUpgradeImage;
     [SerializeField] private Slider knifeUpgradeProgressBar;
     [SerializeField] private Button knifeUpgradeButton;

    [Header("Rod Upgrade UI")]
    [SerializeField] private TextMeshProUGUI rodUpgradeTitleText;
    [SerializeField] private TextMeshProUGUI rodUpgradeCostText;
    [SerializeField] private Image rodUpgradeImage;
    [SerializeField] private Slider rodUpgradeProgressBar;
    [SerializeField] private Button rodUpgradeButton;
    
    [Header("Hook Upgrade UI")]
     [SerializeField] private TextMeshProUGUI hookUpgradeTitleText;
     [SerializeField] private TextMeshProUGUI hookUpgradeCostText;
     [SerializeField] private Image hookUpgradeImage;
     [SerializeField] private Slider hookUpgradeProgressBar;
     [SerializeField] private Button hookUpgradeButton;

     /// <summary>
     /// Unity runs OnEnable before Start, so the first activation draws every row twice; later
     /// activations redraw only through OnEnable.
     /// </summary>
     private void Start()
     {
         UpdateKnifeUpgradeDisplay();
         UpdateRodUpgradeDisplay();
         UpdateHookUpgradeDisplay();
     }
     
     private void OnEnable()
     {
         UpdateKnifeUpgradeDisplay();
         UpdateRodUpgradeDisplay();
         UpdateHookUpgradeDisplay();
         // Pairing this with OnDisable keeps one registration per activation, so listeners do not
         // pile up when the panel is toggled.
         subscribeToEvents();
     }  
     
     private void OnDisable()
     {
         unsubscribeToEvents();
     }
     
     private void OnDestroy()
     {
         unsubscribeToEvents();
     }

     private void subscribeToEvents()
     {
         ShopManager.Instance.PurchaseSuccessful.AddListener(OnShopPurchaseSuccessful);
         ShopManager.Instance.PurchaseFailed.AddListener(OnShopPurchaseFailed);
     }
     
     private void unsubscribeToEvents()
     {
         ShopManager.Instance.PurchaseSuccessful.RemoveListener(OnShopPurchaseSuccessful);
         ShopManager.Instance.PurchaseFailed.RemoveListener(OnShopPurchaseFailed);
     }

     private void OnShopPurchaseFailed(Item item)
     {

     }

     private void OnShopPurchaseSuccessful(Item item)
     {

     }
     
     /// <summary>
     /// ShopManager decides whether the purchase happens; this row is then redrawn so its bar,
     /// cost, button and balance show the result.
     /// </summary>
     public void OnKnifeUpgradeButtonPressed()
     {
          // upgrade
          ShopManager.Instance.OnKnifeUpgradeButtonPressed();
          
          // update UI
          UpdateKnifeUpgradeDisplay();
     }

     public void OnRodUpgradeButtonPressed()
     {
          // upgrade
          ShopManager.Instance.OnRodUpgradeButtonPressed();
          
          // update UI
          UpdateRodUpgradeDisplay();
     }

     public void OnHookUpgradeButtonPressed()
     {
          // upgrade
          ShopManager.Instance.OnHookUpgradeButtonPressed();
          
          // update UI
          UpdateHookUpgradeDisplay();
     }

     /// <summary>
     /// Hides the shop first, then hands input back to the in-game menu.
     /// </summary>
     public void OnExitButtonPressed()
     {
          DisableUI();
          InGameButton.EnableMenu();
     }

     /// <summary>
     /// Button state comes first, then the bar, then the upgrade shown: the next one with its cost,
     /// or at max the final one with a blank cost.
     /// </summary>
     private void UpdateKnifeUpgradeDisplay()
     {
          
          
          UpdateKnifeUpgradeButtonVisibility();
     
          // A Slider clamps the value to its own min and max, so the progress must be scaled to
          // the slider's range in the scene.
          knifeUpgradeProgressBar.value = ShopManager.Instance.GetKnifeUpgradeProgress();
          
          
          KnifeUpgrade currentKnifeUpgrade;
          
          if (!ShopManager.Instance.IsKnifeMaxUpgraded())
          {
               currentKnifeUpgrade = ShopManager.Instance.GetCurrentKnifeUpgrade();
               // Interpolation prefixes a dollar sign, so a cost of 150 shows as "$150".
               knifeUpgradeCostText.text = $"${currentKnifeUpgrade.cost}";

          }
          else
          {
               // Linq's Last throws on an empty sequence, so KnifeUpgrades must hold at least one
               // entry for the maxed-out display.
               currentKnifeUpgrade = ShopManager.Instance.KnifeUpgrades.Last();
               knifeUpgradeCostText.text = "";
          }
     
          
          // update upgrade titles and info
          knifeUpgradeTitleText.text = currentKnifeUpgrade.knife.DisplayName;
          knifeUpgradeImage.sprite = currentKnifeUpgrade.knife.DisplayImage;

          
          
          // Every row update writes the balance, so redrawing any single row keeps it current.
          BalanceText.text = $"${PlayerStats.Instance.Money}";
     }


     private void UpdateRodUpgradeDisplay()
     {
          
          UpdateRodUpgradeButtonVisibility();


          rodUpgradeProgressBar.value = ShopManager.Instance.GetRodUpgradeProgress();
          
          
          
          RodUpgrade currentRodUpgrade;
          if (!ShopManager.Instance.IsRodMaxUpgraded())
          {
               currentRodUpgrade = ShopManager.Instance.GetCurrentRodUpgrade();
               rodUpgradeCostText.text = $"${currentRodUpgrade.cost}";
          }
          else
          {
               // At max the final rod upgrade stays on display with no price.
               currentRodUpgrade = ShopManager.Instance.RodUpgrades.Last();
               rodUpgradeCostText.text = "";
          }
          
          
          rodUpgradeTitleText.text = currentRodUpgrade.rod.DisplayName;
          rodUpgradeImage.sprite = currentRodUpgrade.rod.DisplayImage;


          
          
          UpdateRodUpgradeButtonVisibility();
          BalanceText.text = $"${PlayerStats.Instance.Money}";
     }    
          
     private void UpdateHookUpgradeDisplay()
     {
          
          UpdateRodUpgradeButtonVisibility();


          // The hook bar uses the same progress value and clamping as the knife and rod bars.
          hookUpgradeProgressBar.value = ShopManager.Instance.GetHookUpgradeProgress();
          
          
          
          HookUpgrade currentHookUpgrade;
          if (!ShopManager.Instance.IsHookMaxUpgraded())
          {
               currentHookUpgrade = ShopManager.Instance.GetCurrentHookUpgrade();
               hookUpgradeCostText.text = $"${currentHookUpgrade.cost}";
          }
          else
          {
               // Needs at least one entry in HookUpgrades, as Last throws on an empty list.
               currentHookUpgrade = ShopManager.Instance.HookUpgrades.Last();
               hookUpgradeCostText.text = "";
          }
          
          
          hookUpgradeTitleText.text = currentHookUpgrade.hook.DisplayName;
          hookUpgradeImage.sprite = currentHookUpgrade.hook.DisplayImage;


          
          
          UpdateHookUpgradeButtonVisibility();
          BalanceText.text = $"${PlayerStats.Instance.Money}";
     }
     
     /// <summary>
     /// The early return disables the button without reading the current upgrade, which is only
     /// read when one is available.
     /// </summary>
     private void UpdateKnifeUpgradeButtonVisibility()
     {

          if (!ShopManager.Instance.IsKnifeUpgradeAvailable())
          {
               knifeUpgradeButton.interactable = false;
               return;
          }

          
          
          
          float cost = ShopManager.Instance.GetCurrentKnifeUpgrade().cost;
          // Re-evaluated only when this row is redrawn, so the button reflects the balance at that
          // moment.
          knifeUpgradeButton.interactable = ShopManager.Instance.IsFundsAvailable(cost);
     }

     private void UpdateRodUpgradeButtonVisibility()
     {
          if (!ShopManager.Instance.IsRodUpgradeAvailable())
          {
               rodUpgradeButton.interactable = false;
               return;
          }
          
          
          
          float cost = ShopManager.Instance.GetCurrentRodUpgrade().cost;
          rodUpgradeButton.interactable = ShopManager.Instance.IsFundsAvailable(cost);
     }
     
     private void UpdateHookUpgradeButtonVisibility()
     {
          if (!ShopManager.Instance.IsHookUpgradeAvailable())
          {
               hookUpgradeButton.interactable = false;
               return;
          }
          
          
          
          float cost = ShopManager.Instance.GetCurrentHookUpgrade().cost;
          hookUpgradeButton.interactable = ShopManager.Instance.IsFundsAvailable(cost);
     }
     
     /// <summary>
     /// Deactivating triggers OnDisable, which removes the purchase listeners.
     /// </summary>
     public void DisableUI()
     {
          exitButton.interactable = false;
          gameObject.SetActive(false);
     }

     
     /// <summary>
     /// Activating triggers OnEnable, which redraws all rows and subscribes before the exit button
     /// is made usable again.
     /// </summary>
     public void EnableMenu()
     {
          gameObject.SetActive(true);
          EnableButtons();
     }
     
     private void EnableButtons()
     {
          exitButton.interactable = true;
     }
     
}
