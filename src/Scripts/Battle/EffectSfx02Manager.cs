/*
 * Spawns a copy of the sfx prefab at the given position, half a unit lower.
 */
using UnityEngine;

public class EffectSfx02Manager : MonoBehaviour
{
    public GameObject sfx;

    public EffectSfx02Manager() { }

    public void GenerateSfx(Vector3 position)
    {
        GameObject obj = Instantiate(sfx);

        obj.transform.position = position + new Vector3(0f, -0.5f, 0f);
    }
}
