using UnityEngine;

public class MeatChunkManager : MonoBehaviour
{
    private GameObject currentMeatChunk;
    private Vector3 controlPoint;
    private float elapsedTime;
    private readonly float moveDuration = 1f;
    private bool isMovingMeatChunk;
    private Vector3 startPos;
    private Vector3 targetPos;
    [SerializeField] private FMODUnity.EventReference throwNoise;
    private FMODUnity.EventReference feedingNoise;

    private void Update()
    {
        if (isMovingMeatChunk && currentMeatChunk != null)
        {
            MoveMeatChunk();
        }
    }

    /// <summary>
    /// Only one chunk is tracked; a new throw removes a chunk still in flight and restarts the curve
    /// for the new chunk.
    /// </summary>
    public void InstantiateMeatChunk(GameObject meatChunkPrefab, Vector3 startPosition, Vector3 endPosition, FMODUnity.EventReference feedingNoise)
    {

        FMODUnity.RuntimeManager.PlayOneShot(throwNoise, transform.position);
        // The sound is stored per throw, so the landing plays the sound of the customer fed at
        // throw time.
        this.feedingNoise = feedingNoise;
        if (isMovingMeatChunk) { Destroy(currentMeatChunk); }
        currentMeatChunk = Instantiate(meatChunkPrefab, startPosition, Quaternion.identity);

        // Set the control point for the jump trajectory
        controlPoint = ((startPosition + endPosition) / 2) + Vector3.up * 2;
        startPos = startPosition;
        targetPos = endPosition;

        elapsedTime = 0f;
        isMovingMeatChunk = true;
    }

    /// <summary>
    /// The control point is the midpoint raised by 2, which puts the peak 1 unit above the midpoint
    /// at t = 0.5.
    /// </summary>
    private void MoveMeatChunk()
    {
        elapsedTime += Time.deltaTime;
        // Clamping makes the final frame land exactly on the target after 1 s.
        float t = Mathf.Clamp01(elapsedTime / moveDuration);

        // Calculate position using quadratic Bezier curve
        Vector3 newPosition = Mathf.Pow(1 - t, 2) * startPos + 2 * (1 - t) * t * controlPoint + Mathf.Pow(t, 2) * targetPos;

        // Update the position of the meat chunk
        currentMeatChunk.transform.position = newPosition;

        // If movement is complete
        if (t >= 1f)
        {
            isMovingMeatChunk = false;

            // Set the final position of the meat chunk
            currentMeatChunk.transform.position = targetPos;

            // Play feeding noise
            FMODUnity.RuntimeManager.PlayOneShot(feedingNoise, transform.position);


            // Destroy meat chunk
            Destroy(currentMeatChunk, 0.2f);
        }

    }
}
