/*
 * Knife asset with its prefab, damage, top speed, and the FMOD events for moving and scraping.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Knife", menuName = "Knife")]
public class Knife : Item
{
    public GameObject knife_prefab;
    public int damage = 1;
    public int maxSpeed = 5000;

    [Header("Sounds")]
    public FMODUnity.EventReference movementSound;
    public FMODUnity.EventReference scrapeSound;
}
