using UnityEngine;
using FMODUnity;

public class ScaleHealth : MonoBehaviour
{
    public GameObject breakEffectPrefab; // Break effect
    /// <summary>
    /// Taken from the fish at Start, so the scene manager must already have its fish set.
    /// </summary>
    private int durability = 0;
    /// <summary>
    /// Ignores the knife for 1.2 s after spawn, while the fish is still sliding in.
    /// </summary>
    readonly private float enableColliderAfter = 1.2f;
    /// <summary>
    /// On each too-fast stroke there is a 40% chance of cracking.
    /// </summary>
    readonly private float breakScaleChance = .4f;
    private bool isBroken = false;
    private ScalingSceneManager sceneManager;
    private SpriteRenderer spriteRenderer;
    private float startTime;
    public EventReference popOffSound;
    public EventReference crack;

    void Start()
    {
        startTime = Time.time;
        sceneManager = FindObjectOfType<ScalingSceneManager>();
        durability = sceneManager.GetFishScaleDurability();

        // Get the SpriteRenderer for visual indication
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    public void OnTriggerEnter2D(Collider2D other)
    {
        // Only applies to cursor after a certain time has passed.
        if (Time.time < startTime + enableColliderAfter)
        {
            return;
        }
        
        // Check for collision from the knife
        if (other.gameObject.CompareTag("Knife") && other.gameObject.TryGetComponent<KnifeMovement>(out var knifeMovementScript))
        {
            // Scales don't take damage if the knife is behind them
            Vector2 collisionPoint = other.ClosestPoint(transform.position);
            // Contacts to the right of the scale's centre are ignored, so only contacts on the
            // left of the centre deal damage.
            if (collisionPoint.x > transform.position.x)
            {
                return;
            }
            int knifeMaxSpeed = knifeMovementScript.GetKnifeSpeed();

            // Moving faster than the knife's max speed may break the scale
            if (knifeMovementScript.GetMouseSpeed() > knifeMaxSpeed)
            {
                // Only once; a cracked scale never recovers and never pops off, so it adds no
                // value.
                if (Random.Range(0f, 1f) <= breakScaleChance)
                {
                    if (!isBroken)
                    {
                        isBroken = true;
                        RuntimeManager.PlayOneShot(crack, this.transform.position);
                        // Change the sprite renderer color to indicate damage
                        if (spriteRenderer != null)
                        {
                            spriteRenderer.color = Color.red;
                        }
                    }
                }
            }
            // Apply damage if not broken
            if (!isBroken)
            {
                ApplyDamage(knifeMovementScript.GetKnifeDamage());
            }
        }
    }

    public bool GetIsBroken()
    {
        return isBroken;
    }
    // Applies damage to the scale and despawns it when its durability runs out
    public void ApplyDamage(int damage)
    {
        // Each knife entry deals full damage; with durability 3 and damage 1 it takes three
        // passes.
        durability -= damage;

        // Zero or less pops it off, so one hit can remove a scale whose durability is no greater
        // than the damage.
        if (durability <= 0)
        {
            RuntimeManager.PlayOneShot(popOffSound, this.transform.position);
            Despawn();
        }
    }

    private void Despawn()
    {
        if (sceneManager != null)
        {
            sceneManager.IncrementTotalValue();
        }
        else
        {
            Debug.LogWarning("ScalingSceneManager is not available. Unable to increment the fish's total value.");
        }

        // Spawn the break effect if specified
        if (breakEffectPrefab != null)
        {
            GameObject breakEffect = Instantiate(breakEffectPrefab, transform.position, Quaternion.identity);
            Destroy(breakEffect, 1f); // Destroy the effect after 1 second
        }

        // Deactivate the scale
        gameObject.SetActive(false);
    }
}
