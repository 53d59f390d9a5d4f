/*
 * Spawns the bam prefab at a world position with no rotation. For a critical hit it replaces the
 * prefab's sprite with the critical one, which needs a SpriteRenderer on the prefab.
 */
using UnityEngine;

public class EffectBamManager : MonoBehaviour
{
    [SerializeField]
    private GameObject bam;
    [SerializeField]
    private Sprite spriteCriticalBam;

    public EffectBamManager() { }

    public void GenerateRing(Vector3 position, bool isCritical = false)
    {

        GameObject obj = Instantiate(bam, position, Quaternion.identity) as GameObject;
        if (isCritical)
        {
            obj.GetComponent<SpriteRenderer>().sprite = spriteCriticalBam;
        }
    }
}
