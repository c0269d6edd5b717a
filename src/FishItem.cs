/*
 * Holds one fish's data as an asset: its texts, the prefab used for scaling, and per-scale
 * durability and value. It has no behaviour.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Fish", menuName = "Fish")]
public class FishItem : ScriptableObject
{
    [Header("Fish Info")]
    public string fishName;
    public string helpText;
    public GameObject scalingPrefab;
    public float camSize = 5;

    [Header("Fish Stats")]
    public int value;
    public bool scaled;
    public int scaleDurability = 1;
    public int scaleValue = 1;
}
