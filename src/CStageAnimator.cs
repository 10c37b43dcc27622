/*
 * Base MonoBehaviour whose only member, UpdateAnimator, is a virtual no-op for subclasses.
 */
using UnityEngine;

/// <summary>
/// Stage animator.
/// </summary>
public class CStageAnimator : MonoBehaviour {
    public virtual void UpdateAnimator(GameObject animator, Renderer bodyRender = null, Renderer riderRender = null, bool addCreate = false) {}
}
