/*
 * Editor-created data asset for one customer: name, prefab, entry, exit and feeding sounds, the
 * starting hunger that feeding must bring to zero, and the payout.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Customer", menuName = "Customer")]
public class Customer : ScriptableObject
{

    [Header("Customer Info")]
    public string customer_name;
    public GameObject customer_prefab;

    [Header("Sounds")]
    public FMODUnity.EventReference entrySound;
    public FMODUnity.EventReference exitSound;
    public FMODUnity.EventReference feeding;

    [Header("Customer Stats")]
    public int hunger = 1000;  // Starting hunger
    public int moneyToGive = 100;  // Starting money

   
}
