using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/*
 * Shop Manager - unlocks and metes out upgrades, including purchasing. ShopMenu only shows them.
 * Each upgrade list is bought in order; its level is the index of the next upgrade to buy.
 */
public class ShopManager : MonoBehaviour
{
    [field: SerializeField] public List<KnifeUpgrade> KnifeUpgrades { get; private set; } = new List<KnifeUpgrade>();
    [field: SerializeField] public List<RodUpgrade> RodUpgrades { get; private set; } = new List<RodUpgrade>();
    [field: SerializeField] public List<HookUpgrade> HookUpgrades { get; private set; } = new List<HookUpgrade>();

    public UnityEvent<Item> PurchaseSuccessful = new UnityEvent<Item>();
    public UnityEvent<Item> PurchaseFailed = new UnityEvent<Item>();

    private int knifeLevel;
    private int rodLevel;
    private int hookLevel;

    /// <summary>
    /// This is a singleton kept across scenes, so the levels bought outlive scene loads; a second
    /// instance destroys its own GameObject.
    /// </summary>
    public static ShopManager Instance { get; private set; }

    private void Awake()
    {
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

    public KnifeUpgrade GetCurrentKnifeUpgrade()
    {
        return KnifeUpgrades[knifeLevel];
    }

    public bool IsKnifeMaxUpgraded()
    {
        return knifeLevel >= KnifeUpgrades.Count;
    }

    public bool IsKnifeUpgradeAvailable()
    {
        return !IsKnifeMaxUpgraded();
    }

    public float GetKnifeUpgradeProgress()
    {
        return (float)knifeLevel / KnifeUpgrades.Count;
    }

    public void OnKnifeUpgradeButtonPressed()
    {
        KnifeUpgrade upgrade = IsKnifeUpgradeAvailable() ? GetCurrentKnifeUpgrade() : null;
        if (Purchase(upgrade?.cost, upgrade?.knife))
        {
            knifeLevel++;
            PlayerStats.Instance.currentKnife = upgrade.knife;
            PurchaseSuccessful.Invoke(upgrade.knife);
        }
    }

    public RodUpgrade GetCurrentRodUpgrade()
    {
        return RodUpgrades[rodLevel];
    }

    public bool IsRodMaxUpgraded()
    {
        return rodLevel >= RodUpgrades.Count;
    }

    public bool IsRodUpgradeAvailable()
    {
        return !IsRodMaxUpgraded();
    }

    public float GetRodUpgradeProgress()
    {
        return (float)rodLevel / RodUpgrades.Count;
    }

    public void OnRodUpgradeButtonPressed()
    {
        RodUpgrade upgrade = IsRodUpgradeAvailable() ? GetCurrentRodUpgrade() : null;
        if (Purchase(upgrade?.cost, upgrade?.rod))
        {
            rodLevel++;
            PurchaseSuccessful.Invoke(upgrade.rod);
        }
    }

    public HookUpgrade GetCurrentHookUpgrade()
    {
        return HookUpgrades[hookLevel];
    }

    public bool IsHookMaxUpgraded()
    {
        return hookLevel >= HookUpgrades.Count;
    }

    public bool IsHookUpgradeAvailable()
    {
        return !IsHookMaxUpgraded();
    }

    public float GetHookUpgradeProgress()
    {
        return (float)hookLevel / HookUpgrades.Count;
    }

    public void OnHookUpgradeButtonPressed()
    {
        HookUpgrade upgrade = IsHookUpgradeAvailable() ? GetCurrentHookUpgrade() : null;
        if (Purchase(upgrade?.cost, upgrade?.hook))
        {
            hookLevel++;
            PurchaseSuccessful.Invoke(upgrade.hook);
        }
    }

    public bool IsFundsAvailable(float cost)
    {
        return PlayerStats.Instance.Money >= cost;
    }

    // Takes the cost from the player's money; with no upgrade left or funds short it buys nothing
    // and tells the PurchaseFailed listeners.
    private bool Purchase(int? cost, Item item)
    {
        if (cost == null || !IsFundsAvailable(cost.Value))
        {
            PurchaseFailed.Invoke(item);
            return false;
        }
        PlayerStats.Instance.AddFunds(-cost.Value);
        return true;
    }
}
