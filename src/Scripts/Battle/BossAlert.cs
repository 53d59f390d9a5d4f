/*
 * Carries a start time and a shut-out flag; Start sets the flag and BossAlertAnimation clears it.
 */
using UnityEngine;

public class BossAlert : MonoBehaviour
{
    public float startTime { get; set; }
    public bool  isShutOut { get; set; }

    private void Start()
    {
        isShutOut = true;
    }
}
