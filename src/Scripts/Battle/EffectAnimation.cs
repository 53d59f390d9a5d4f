/*
 * Destroys its own GameObject when the animation-finish handler runs.
 */
using UnityEngine;

public class EffectAnimation : MonoBehaviour
{
    private void OnAnimationFinish()
    {
        Destroy(gameObject);
    }
}
