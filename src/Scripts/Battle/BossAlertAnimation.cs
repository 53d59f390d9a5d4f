/*
 * When the countdown ends it clears the shut-out flag of the BossAlert on the same object, and
 * when the animation ends it hides the object.
 */
using UnityEngine;

public class BossAlertAnimation : MonoBehaviour
{
    public void OnCountDownFinished()
    {
        gameObject.GetComponent<BossAlert>().isShutOut = false;
    }

    public void OnAnimationFinished()
    {
        gameObject.SetActive(false);
    }
}
