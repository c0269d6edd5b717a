/*
 * Picks the knife at scene start, preferring the PlayerStats singleton's currentKnife over the
 * serialized defaultKnife. It then instantiates that knife's prefab at this transform and hands
 * the knife, its damage and its max speed to the prefab's KnifeMovement.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class KnifeManager : MonoBehaviour
{
    [SerializeField] private Knife defaultKnife;

    private Knife currentKnife;
    private void Start()
    {
        if (PlayerStats.Instance != null && PlayerStats.Instance.currentKnife != null)
        {
            currentKnife = PlayerStats.Instance.currentKnife;
        }
        else{
            currentKnife = defaultKnife;
            Debug.LogWarning("No knife found in player stats. Using default knife.");
        }

        if (currentKnife != null && currentKnife.knife_prefab != null)
        {
            GameObject instantiatedKnife = Instantiate(currentKnife.knife_prefab, transform.position, transform.rotation);
            Vector3 position = instantiatedKnife.transform.position;
            // The spawned knife is pushed to z -8. KnifeMovement sets z to 0 on its first Update
            // that is not paused by the confirm UI, so this depth holds only until then.
            position.z = -8f;
            instantiatedKnife.transform.position = position;
            if (instantiatedKnife.TryGetComponent<KnifeMovement>(out var knifeMovementScript))
            {
                knifeMovementScript.SetKnife(currentKnife);
                knifeMovementScript.SetKnifeDamage(currentKnife.damage);
                knifeMovementScript.SetKnifeSpeed(currentKnife.maxSpeed);
              Debug.Log($"Instantiated knife: {currentKnife.DisplayName} with speed {currentKnife.maxSpeed} and damage {currentKnife.damage}");
            }
            else
            {
                Debug.LogError("KnifeMovement script not found on the instantiated knife prefab.");
            }
        }
        else
        {
            // Also reached when currentKnife itself is null, which happens when neither
            // PlayerStats nor defaultKnife supplied a knife.
            Debug.LogError("Knife prefab is missing in the Knife ScriptableObject.");
        }
    }
}
