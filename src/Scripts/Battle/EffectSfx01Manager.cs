/*
 * Spawns the sfx prefab at a position with no rotation. For a critical hit it swaps in the
 * critical sprite and raises the sorting order by one, so the effect draws in front of same-layer
 * sprites still at the old order.
 */
using UnityEngine;

public class EffectSfx01Manager : MonoBehaviour
{

    [SerializeField]
    private GameObject sfx;
    [SerializeField]
    private Sprite     spriteCriticalSfx;

    public EffectSfx01Manager() { }

    public void GenerateSfx(Vector3 position, bool isCritical = false)
    {

        GameObject obj = Instantiate(sfx, position, Quaternion.identity) as GameObject;
        if (isCritical)
        {
            SpriteRenderer s = obj.GetComponent<SpriteRenderer>();
            s.sprite = spriteCriticalSfx;
            s.sortingOrder = s.sortingOrder + 1;

        }
    }
}
