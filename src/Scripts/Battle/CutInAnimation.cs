/*
 * Plays a sound clip through a SoundManager when its animation starts and hides its object when it
 * ends. The manager is looked up once, in Awake.
 */
using UnityEngine;

public class CutInAnimation : MonoBehaviour
{
    [SerializeField]
    private GameObject goSeManager;

    private SoundManager seManager;
    [SerializeField]
    private AudioClip seClip;

    void Awake()
    {
        // goSeManager must be assigned and must carry a SoundManager, or the start handler fails.
        seManager = goSeManager.GetComponent<SoundManager>();
    }


    private void OnAnimationStarted()
    {
        seManager.PlayOneShot(seClip, 1.0f);
    }

    private void OnAnimationFinished()
    {
        gameObject.SetActive(false);
    }

}
