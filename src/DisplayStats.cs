/*
 * Refreshes the scaling scene's labels every frame from the ScalingSceneManager and
 * PlayerInventory found in Start, so both must exist in the scene.
 */
using UnityEngine;
using TMPro;

public class DisplayStats : MonoBehaviour
{
    ScalingSceneManager sceneManager;
    
    [Header("UI Elements")]
    public TextMeshProUGUI fishName;
    public TextMeshProUGUI fishSpecificHelpText;
    public TextMeshProUGUI sceneScales;
    public TextMeshProUGUI inventory;
    private PlayerInventory playerInventory;

    void Start()
    {
        playerInventory = FindObjectOfType<PlayerInventory>();
        sceneManager = FindObjectOfType<ScalingSceneManager>();
    }

    void Update()
    {  
        int totalValue = sceneManager.GetTotalValue();
        int numOfScales = sceneManager.GetNumOfScales();
        // GetNumOfScales already returns scale count times scale value, so the label reads earned
        // value over total possible value, e.g. 6/20 for 10 scales worth 2 each.
        sceneScales.text = $"{totalValue}/{numOfScales}";

        string fishHelpText = sceneManager.GetHelpText();
        fishSpecificHelpText.text = fishHelpText;

        string name = sceneManager.GetFishName();
        fishName.text = name;

        int currentItems = playerInventory.GetUnscaledFishList().Count;
        // Shows only the unscaled count.
        inventory.text = $"{currentItems}";
    }
}
