/*
 * Spawns count coin objects under this emitter, each taking its offset, velocity, spin and sprite
 * from the matching array index and its gravity scale from the shared static field. Coins at index
 * 0 mod 3 get triggerCoin2, those at 1 mod 3 get triggerCoin3, and every third coin gets no
 * trigger.
 */
using UnityEngine;

public class EffectCoinEmitter : MonoBehaviour {
	public GameObject Coin;

	public EffectCoinEmitter(){}
	
	public static float gravity = 1f;
	
	public void EmitCoin(int count, Vector3[] offset, Vector2[] velocity, float[] angularVelocity, Sprite[] sprite) {
		for (int i = 0; i < count; i++)
		{
			GameObject obj = Instantiate(Coin);
			
			// Passing false keeps the prefab's local position relative to the emitter, and the
			// offset is then added to it. Every array needs at least count entries.
			obj.transform.SetParent(this.transform, false);
			obj.transform.localPosition += offset[i];
			
			obj.GetComponent<Rigidbody2D>().gravityScale = gravity;
			obj.GetComponent<Rigidbody2D>().velocity = velocity[i];
			obj.GetComponent<Rigidbody2D>().angularVelocity = angularVelocity[i];
			
			obj.GetComponent<SpriteRenderer>().sprite = sprite[i];
			switch(i % 3)
			{
				case 0:
					obj.GetComponent<Animator>().SetTrigger("triggerCoin2");
					break;
				case 1:
					obj.GetComponent<Animator>().SetTrigger("triggerCoin3");
					break;
			}
		}
	}
}
