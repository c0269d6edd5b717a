using UnityEngine;

public class RandomScaleColor : MonoBehaviour
{
    /// <summary>
    /// Each channel shifts by up to this much either way, e.g. 0.5 red becomes 0.4 to 0.6.
    /// </summary>
    public float colorVariationRange = 0.1f; // Range of color variation
    private SpriteRenderer spriteRenderer;  

    void Start()
    {
        if (TryGetComponent<SpriteRenderer>(out spriteRenderer))
        {
            Color currentColor = spriteRenderer.color;

            // Generate random offsets for each color channel
            float randomOffsetR = Random.Range(-colorVariationRange, colorVariationRange);
            float randomOffsetG = Random.Range(-colorVariationRange, colorVariationRange);
            float randomOffsetB = Random.Range(-colorVariationRange, colorVariationRange);
            
            // Apply the random offsets while ensuring values remain within [0, 1]
            Color newColor = new Color(
                Mathf.Clamp01(currentColor.r + randomOffsetR),
                Mathf.Clamp01(currentColor.g + randomOffsetG),
                Mathf.Clamp01(currentColor.b + randomOffsetB),
                currentColor.a // Preserve alpha
            );

            // Apply the new color
            spriteRenderer.color = newColor;
        }
        else
        {
            Debug.LogError("No SpriteRenderer found on this GameObject!");
        }
    }
}
