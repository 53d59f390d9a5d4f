/*
 * Lays out digit and unit sprites as child objects, left to right in array order, with the run
 * starting at minus half their summed width. It destroys its own object when its animation ends.
 */
using UnityEngine;

public class DamageNumber : MonoBehaviour
{
    public GameObject figure;
    public DamageNumber() { }

    public void PopUpDamageNumber(Sprite[] sprites)
    {
        float width = 0f;
        for (int i = 0; i < sprites.Length; i++) {
            if (sprites[i] == null) {
                continue;
            }
            width += sprites[i].bounds.size.x;
        }


        // The cursor starts at minus half the total width and moves right by each sprite's width.
        // For widths 1, 1 and 0.5 the figures sit at x = -1.25, -0.25 and 0.75, and null entries
        // take no space.
        float xOffset = -width / 2;
        for (int i = 0; i < sprites.Length; i++) {
            if (sprites[i] == null) {
                continue;
            }

            GameObject o = Instantiate<GameObject>(figure);
            o.transform.parent = transform;
            o.transform.position = new Vector3(xOffset, 0.0f, 0.0f);
            xOffset += sprites[i].bounds.size.x;

            SpriteRenderer impl = o.GetComponent<SpriteRenderer>();
            impl.sprite = sprites[i];
        }

    }

    public void OnAnimationFinished()
    {
        Destroy(gameObject);
    }
}
