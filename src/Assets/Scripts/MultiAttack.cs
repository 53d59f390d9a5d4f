/*
 * Scales a gauge's width by time over a maximum; setting the maximum fills the gauge.
 */
using UnityEngine;

public class MultiAttack : MonoBehaviour
{
	[SerializeField] GameObject goTimeGauge;
	float maxLimitTime;

	public void SetMaxLimitTime(float time)
	{
		maxLimitTime = time;
		SetLimitTime(maxLimitTime);
	}

	public void SetLimitTime(float time)
	{
		// Skips scaling when no positive maximum is set, avoiding division by zero.
		if (maxLimitTime <= 0.0f)
		{
			return;
		}

		// For example, time 3 of 6 gives width 0.5.
		Vector3 v = new Vector3(time / maxLimitTime, 1.0f, 1.0f);
		goTimeGauge.transform.localScale = v;
	}
}
