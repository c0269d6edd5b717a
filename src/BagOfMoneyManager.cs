using UnityEngine;

public class BagOfMoneyManager : MonoBehaviour
{
    private GameObject currentBagOfMoney;
    private Vector3 controlPoint;
    private float elapsedTime;
    private readonly float moveDuration = 1f;
    private bool isMovingBagOfMoney;
    private Vector3 startPos;
    private Vector3 targetPos;
    [SerializeField] private FMODUnity.EventReference moneyDropNoise;
    [SerializeField] private FMODUnity.EventReference throwNoise;

    private void Update()
    {
        if (isMovingBagOfMoney && currentBagOfMoney != null)
        {
            MoveBagOfMoney();
        }
    }

    /// <summary>
    /// End comes before start in this signature. Only one bag is tracked at a time.
    /// </summary>
    public void InstantiateBagOfMoney(GameObject bagOfMoneyPrefab, Vector3 endPosition, Vector3 startPosition)
    {

        FMODUnity.RuntimeManager.PlayOneShot(throwNoise, transform.position);
        currentBagOfMoney = Instantiate(bagOfMoneyPrefab, startPosition, Quaternion.identity);

        // Set the control point for the jump trajectory
        controlPoint = ((startPosition + endPosition) / 2) + Vector3.up * 2;
        startPos = startPosition;
        targetPos = endPosition;

        elapsedTime = 0f;
        isMovingBagOfMoney = true;
    }

    /// <summary>
    /// From (0,0,0) to (4,0,0) the control point is (2,2,0), so the bag peaks at (2,1,0) when t is
    /// 0.5.
    /// </summary>
    private void MoveBagOfMoney()
    {
        elapsedTime += Time.deltaTime;
        // Clamping makes the last frame land exactly on t = 1, however long that frame was.
        float t = Mathf.Clamp01(elapsedTime / moveDuration);

        // Calculate position using quadratic Bezier curve
        Vector3 newPosition = Mathf.Pow(1 - t, 2) * startPos + 2 * (1 - t) * t * controlPoint + Mathf.Pow(t, 2) * targetPos;

        // Update the position of the bag of money
        currentBagOfMoney.transform.position = newPosition;

        // If movement is complete
        if (t >= 1f)
        {
            // Landing snaps the bag to targetPos, plays the drop sound at this manager's position
            // and destroys the bag 0.2 s later.
            isMovingBagOfMoney = false;

            // Set the final position of the bag of money
            currentBagOfMoney.transform.position = targetPos;

            // Play Money Drop Noise
            FMODUnity.RuntimeManager.PlayOneShot(moneyDropNoise, transform.position);
            // Destroy bag of money
            Destroy(currentBagOfMoney, 0.2f);
        }

    }
}
