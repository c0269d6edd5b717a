/*
 * Holds a key and replacement states that an AnimationStateMaster applies over its same-named
 * active states.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnimationStateOverrideHandler : MonoBehaviour
{
    [field:SerializeField]
    public string Key { get; private set; }
    [field: SerializeField]
    public List<AnimationState> StatesToOverride { get; private set; }    
}
