/*
 * Keeps the first instance as a singleton that survives scene loads and destroys any later copy's
 * whole GameObject. This is how money and the current knife carry over between scenes.
 */
using UnityEngine;

public class PlayerStats : MonoBehaviour
{
    [field: SerializeField] public float Money { get; private set; }
    public bool inGame;
    public Knife currentKnife;

    public static PlayerStats Instance { get; private set; }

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

    // A negative amount spends.
    public void AddFunds(int amount)
    {
        Money += amount;
    }
}
