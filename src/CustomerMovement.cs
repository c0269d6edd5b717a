/*
 * Per-customer walker and feeding timer driven by CustomerManager: it walks in to the feeding
 * position, idles, runs a timed Feeding state that ends by raising OnFeedingComplete, and walks
 * out to the leave position, where it destroys its own GameObject. Its sprites show only in the
 * hub world, while the state machine keeps running in other scenes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CustomerMovement : MonoBehaviour
{
    public enum CustomerState
    {
        Idle,
        Feeding,
        Leaving,
        Entering
    }

    public CustomerState currentState { get; private set; }
    
    private readonly float moveSpeed = 4f;
    /// <summary>
    /// Default only; SetFeeding replaces it with the caller's duration.
    /// </summary>
    private float feedingTimer = 1.5f;

    private Vector3 feedingPos;
    private Vector3 leavePos;
    private Vector3 targetPos;
    private float feedingElapsed;
    private SpriteRenderer[] spriteRenderers;

    public delegate void FeedingCompleteHandler();
    public event FeedingCompleteHandler OnFeedingComplete;


    private void Start()
    {
        // Start runs after the setters called right after Instantiate, so the positions are in
        // place, but any state set before it is reset to Entering.
        currentState = CustomerState.Entering;
        targetPos = feedingPos;
        spriteRenderers = GetComponentsInChildren<SpriteRenderer>();
    }


    private void Update()
    {
        if (InHubWorld()) {
            SetSpriteRenderersEnabled(true);
        } else
        {
            SetSpriteRenderersEnabled(false);
        }

        switch (currentState)
        {
            case CustomerState.Idle:
                break;
            case CustomerState.Feeding:
                // Track feeding time
                feedingElapsed += Time.deltaTime;
                if (feedingElapsed >= feedingTimer)
                {
                    // Idle is set before the event so a handler that calls SetLeaving, as
                    // CustomerManager does once hunger is used up, is not overwritten by Idle.
                    SetIdle();
                    OnFeedingComplete?.Invoke(); // Trigger the event
                }
                break;
            case CustomerState.Leaving:
                // Move towards the leave position
                MoveTowards(leavePos);
                // When far enough away, destroy game object
                if (Vector3.Distance(transform.position, leavePos) < 0.1f)
                {
                    // The 0.1 threshold is always reached because MoveTowards lands exactly on the
                    // target.
                    Destroy(gameObject);
                }
                break;
            case CustomerState.Entering:
                // Move towards the feeding position
                // When close to the feeding position, set back to idle state
                MoveTowards(feedingPos);
                if (Vector3.Distance(transform.position, feedingPos) < 0.1f)
                {
                    SetIdle();
                }
                break;
        }
    }
    private void MoveTowards(Vector3 targetPosition)
    {
        // Moves at most 4 units per second without overshooting; at 60 frames per second that is
        // about 0.067 units a frame.
        transform.position = Vector3.MoveTowards(transform.position, targetPosition, moveSpeed * Time.deltaTime);
    }

    private void SetSpriteRenderersEnabled(bool enabled)
    {
        foreach (var renderer in spriteRenderers)
        {
            renderer.enabled = enabled;
        }
    }

    public void SetFeedingPos(Vector3 feedingPosition)
    {
        feedingPos = feedingPosition;
    }

    public void SetLeavePos(Vector3 leavePosition)
    {
        leavePos = leavePosition;
    }

    public void SetIdle()
    {
        currentState = CustomerState.Idle;
        feedingElapsed = 0;
    }

    public void SetFeeding(float feedingDuration)
    {
        currentState = CustomerState.Feeding;
        feedingTimer = feedingDuration;
        feedingElapsed = 0;
    }

    public void SetLeaving()
    {
        currentState = CustomerState.Leaving;
        targetPos = leavePos;
    }

    public void SetEntering()
    {
        currentState = CustomerState.Entering;
        targetPos = feedingPos;
    }


    public bool InHubWorld()
    {
        return SceneManager.GetActiveScene().name == "Hub World";
    }
}
