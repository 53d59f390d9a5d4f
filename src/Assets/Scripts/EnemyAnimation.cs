/*
 * Passes the appear event on to the nearest Enemy above it.
 */
using UnityEngine;

public class EnemyAnimation : MonoBehaviour
{
	public void OnAppeared()
	{
		GetComponentInParent<Enemy>().OnAppeared();
	}
}
