/*
 * Replays a child ParticleSystem after random waits between the minimum and maximum delay, turning
 * the object before each play when rotation is enabled. Setting IsOnlyOne to true before the first
 * wait ends stops any play.
 */
using UnityEngine;
using System.Collections;

public class CSParticleRotate : MonoBehaviour {

	private ParticleSystem _particleSystem;
	private bool _isRotate = false;
	private bool _isOnceRotate = false;
	private bool _isOnlyOne = false;

	private float _minDelay = 4;
	private float _maxDelay = 10;

    public bool IsOnlyOne
    {
        set { _isOnlyOne = value; }
    }

	// Use this for initialization
	void Start () {
		_particleSystem = (ParticleSystem)gameObject.GetComponentInChildren(typeof(ParticleSystem));
		StartCoroutine("UpdateParticle");
	}

	public void setDelay(float min , float max, bool isRotate, bool isOnce)
	{
		_minDelay = min;
		_maxDelay = max;
		_isRotate = isRotate;
		_isOnceRotate = isOnce;

        ChangeRotate();
	}

    void ChangeRotate()
    {
        if (_isRotate)
        {
            float minRot = -21;
            float maxRot = -16;

            // Random.Range on ints excludes 10, so the alternate angle has a 1 in 10 chance; the
            // once flag forces it a single time and is then cleared.
            if (_isOnceRotate || Random.Range(0, 10) < 1) // 확률적으로 꼬일수있음
            {
                minRot = 18;
                maxRot = -136;
                _isOnceRotate = false;
            }

            transform.rotation = Quaternion.Euler(minRot, maxRot, 0);
        }
    }

	public void PlayParticle()
	{
        // Only a stopped system restarts, so a call during playback does nothing.
        if (_particleSystem.isStopped)
        {
            _particleSystem.time = 0;
            _particleSystem.Play();

            ChangeRotate();
        }
    }


	IEnumerator UpdateParticle()
	{
        float r = Random.Range(_minDelay, _maxDelay);
		yield return new WaitForSeconds( r);

        // The coroutine restarts itself by name, so OnDestroy can stop the chain with that same
        // name.
        if (!_isOnlyOne)
        {
            PlayParticle();
            StartCoroutine("UpdateParticle");
        }
	}

    void OnDestroy()
    {
        StopCoroutine("UpdateParticle");

        _particleSystem = null;
    }
}
