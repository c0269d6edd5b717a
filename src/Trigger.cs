using UnityEngine;
using UnityEngine.SceneManagement;
using Tymski;

public class Trigger : MonoBehaviour
{
    [Header("Trigger Event")]
    [Space]
    public UnityEngine.Events.UnityEvent triggerEvent;

    /// <summary>
    /// Method runs when triggerEvent occurs.
    /// </summary>
    public virtual void runEvent()
    {
        triggerEvent.Invoke();
    }
}
