/*
 * Keeps the most recently awakened instance in a static field. It retargets the Cinemachine
 * virtual camera, setting the brain's default blend first so the switch eases by the given style
 * and time.
 */
using Cinemachine;
using UnityEngine;

public class CameraManager : MonoBehaviour
{
    [SerializeField] private CinemachineBrain brain;
    [SerializeField] private CinemachineVirtualCamera virtualCamera;

    public static CameraManager Instance { get; private set; }

    private void Awake()
    {
        Instance = this;
    }

    public void ChangeCameraTarget(Transform target, CinemachineBlendDefinition.Style style, float blendTime)
    {
        brain.m_DefaultBlend = new CinemachineBlendDefinition(style, blendTime);
        virtualCamera.Follow = target;
    }
}
