/*
 * Spawns count debris objects under this emitter, taking offset, velocity, spin and sprite from
 * the same index of each array. The gravity scale comes from the static field shared by all debris
 * emitters.
 */
using UnityEngine;

public class EffectDebrisEmitter : MonoBehaviour {
	public GameObject Debris;

	public EffectDebrisEmitter(){}
	
	public static float gravity = 1f;
	
	public void EmitDebris(int count, Vector3[] offset, Vector2[] velocity, float[] angularVelocity, Sprite[] sprite) {
		for (int i = 0; i < count; i++)
		{
			GameObject obj = Instantiate(Debris);
			
			// Passing false keeps the prefab's local position, so the offsets are relative to the
			// emitter. Every array needs at least count entries.
			obj.transform.SetParent(this.transform, false);
			obj.transform.localPosition += offset[i];
			
			obj.GetComponent<Rigidbody2D>().gravityScale = gravity;
			obj.GetComponent<Rigidbody2D>().velocity = velocity[i];
			obj.GetComponent<Rigidbody2D>().angularVelocity = angularVelocity[i];
			
			obj.GetComponent<SpriteRenderer>().sprite = sprite[i];
		}
	}
}
