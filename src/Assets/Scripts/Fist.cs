/*
 * Removes this object and its parent together once its animation finishes.
 */
using UnityEngine;

public class Fist : MonoBehaviour
{
	void OnAnimationFinished()
	{
		GameObject parent = gameObject.transform.parent.gameObject;
		UnityEngine.Object.Destroy(gameObject);
		UnityEngine.Object.Destroy(parent);
	}
}
