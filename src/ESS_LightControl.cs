/*
 * Makes the attached Light flicker in random bursts and spawns a copy of lightningObj at the start
 * of each burst. Start records the light's base intensity and schedules the first burst window.
 * Update runs each frame and compares Time.time against two shared timestamps. Inside the window
 * it switches the intensity on alternate frames. Once the window has passed, it restores the base
 * intensity and schedules the next burst.
 */
using UnityEngine;
using System;

public class ESS_LightControl : MonoBehaviour
{	
	public GameObject lightningObj;

	/// <summary>
	/// Base intensity read once in Start; every restore and every brightened frame is computed from
	/// this value.
	/// </summary>
	float m_fOrgIntensity;

	/// <summary>
	/// Frames elapsed in the current burst. Zero triggers the spawn, even counts brighten and odd
	/// counts restore. It is reset to zero whenever a new window is scheduled.
	/// </summary>
	int m_iCount;

	protected float m_fStartTime;

	protected float m_fEndTime;

	public float min_Interval = 2.0f;

	public float max_Interval = 3.0f;



	public float min_Duration = 0.2f;

	public float max_Duration = 0.5f;

	void Start()
	{
		Light light = GetComponent<Light>();

		if (light)
		{
			m_fOrgIntensity = light.intensity;

			// With the defaults, the first burst starts 2 to 3 seconds from now and lasts 0.2 to
			// 0.5 seconds after that.
			m_fStartTime = Time.time + UnityEngine.Random.Range(min_Interval, max_Interval);

			m_fEndTime = m_fStartTime + UnityEngine.Random.Range(min_Duration, max_Duration);

			m_iCount = 0;
		}
	}
	
	void Update()
	{
        // This branch is checked first, so a window that has ended is rescheduled before any
        // flicker logic runs.
        if (Time.time > m_fEndTime)
        {
			GetComponent<Light>().intensity = m_fOrgIntensity;

			m_fStartTime = Time.time + UnityEngine.Random.Range(min_Interval, max_Interval);

			m_fEndTime = m_fStartTime + UnityEngine.Random.Range(min_Duration, max_Duration);

			m_iCount = 0;
		}
		else if (Time.time > m_fStartTime)
		{
			// Only the first frame of a window spawns, so each burst creates exactly one instance
			// at lightningObj's own position with no rotation.
			if (m_iCount == 0)
			{
				Instantiate(lightningObj, lightningObj.transform.position, Quaternion.identity);
			}

			// For example, counts 0, 1, 2, 3 give base+2.5, base, base+2.5, base, which makes the
			// flicker rate depend on frame rate.
			if (m_iCount % 2 == 0)
			{
				GetComponent<Light>().intensity = m_fOrgIntensity + 2.5f;
			}
			else
			{
				GetComponent<Light>().intensity = m_fOrgIntensity;
			}

			m_iCount++;
		}
	}	
}
