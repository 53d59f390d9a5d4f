/*
 * Spawns the ring prefab at a position with no rotation. For a critical hit it swaps in the
 * critical sprite and raises the sorting order by one, so the ring draws in front of same-layer
 * sprites still at the old order.
 */
using UnityEngine;

public class EffectRingManager : MonoBehaviour
{
    [SerializeField]
    private GameObject ring;
    [SerializeField]
    public Sprite spriteCriticalRing;

    public EffectRingManager() { }

    public void GenerateRing(Vector3 position, bool isCritical = false)
    {

        GameObject obj = Instantiate(ring, position, Quaternion.identity) as GameObject;
        if (isCritical)
        {
            SpriteRenderer s = obj.GetComponent<SpriteRenderer>();
            s.sprite = spriteCriticalRing;
            s.sortingOrder = s.sortingOrder + 1;

        }
    }
}
