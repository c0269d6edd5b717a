/*
 * Turns a state value into a call of the matching UnityEvent, so listeners wired to it react to
 * entering Idle, Firing or Retract. The state itself is not stored.
 */
using UnityEngine;
using UnityEngine.Events;

public class HookLauncher : MonoBehaviour
{
    public enum HookLauncherState
    {
        Idle,
        Firing,
        Retract
    }

    public UnityEvent enterIdleStateEvent;
    public UnityEvent enterFiringStateEvent;
    public UnityEvent enterRetractStateEvent;

    /// <summary>
    /// Only the event for the given state is invoked. A value outside the three does nothing.
    /// </summary>
    public void setLauncherState(HookLauncherState state)
    {
        switch (state)
        {
            case HookLauncherState.Idle:
                enterIdleStateEvent.Invoke();
                break;
            case HookLauncherState.Firing:
                enterFiringStateEvent.Invoke();
                break;
            case HookLauncherState.Retract:
                enterRetractStateEvent.Invoke();
                break;
        }
    }
}
