/*
 * Shows an overlay image on request. flash_start moves the image to the origin, shows it and fires
 * the Animator "start" trigger, and flash_end hides it and parks it off-screen.
 */
using UnityEngine;

public class Flash : MonoBehaviour
{
    [System.NonSerialized] public Animator animator;
    [System.NonSerialized] public GameObject siro;

    void Awake()
    {
        siro = transform.Find("Image").gameObject;
        animator = GetComponent<Animator>();
    }

    void Start()
    {
        siro.SetActive(false);
    }

    public void flash_start()
    {
        siro.GetComponent<RectTransform>().localPosition = new Vector3(0f, 0f, 0f);
        siro.SetActive(true);
        animator.SetTrigger("start");
    }

    public void flash_end()
    {
        siro.SetActive(false);
        // Parked at y 1300, which is why flash_start resets the position.
        siro.GetComponent<RectTransform>().localPosition = new Vector3(0f, 1300f,0f);
    }

}
