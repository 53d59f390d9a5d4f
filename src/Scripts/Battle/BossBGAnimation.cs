/*
 * Hides its object when the animation ends, and sets the sprite's sorting order to 8 when fading
 * in starts.
 */
using UnityEngine;

public class BossBGAnimation : MonoBehaviour
{
    public void OnAnimationFinished()
    {
        gameObject.SetActive(false);
    }

    public void onStartFadingIn()
    {
        GetComponent<SpriteRenderer>().sortingOrder = 8;
    }
}
