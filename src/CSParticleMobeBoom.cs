/*
 * Flies a particle object from a fixed start point along a random upward pitch until it reaches a
 * random height. It then stops and clears its own particles, spawns _boomParticle there as a
 * child, and destroys itself, and with it the child, two seconds later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class CSParticleMobeBoom : MonoBehaviour {

	public GameObject _boomParticle;
	private ParticleSystem _particleSystem;
	private bool _isUpdate = false;
    Vector3 _startPos = new Vector3(-1001.74f, -0.97f, 18f);
    private float _endPosY = 1f;
	// Use this for initialization
	void Start () {
		_particleSystem = (ParticleSystem)gameObject.GetComponentInChildren(typeof(ParticleSystem));
		transform.position = _startPos;
		_endPosY = Random.Range(0.4f, 1f);
		 transform.rotation = Quaternion.Euler(Random.Range(-90f, -30f), 90, 0);
		_isUpdate = true;
		StartCoroutine("IEunumUpdateMove");
	}


	//Particle Stop
	IEnumerator IEunumUpdateMove()
	{
		while(_isUpdate)
		{
			yield return null;
			// Moves along local forward at 4 units per second; the pitch from Start decides how
			// quickly Y reaches the 0.4 to 1 target.
			transform.Translate(0, 0, 4 * Time.deltaTime);

			if(transform.position.y >= _endPosY)
				_isUpdate = false;
		}

		_particleSystem.Stop();
		_particleSystem.Clear(true);
		GameObject go = Instantiate(_boomParticle, transform.position, Quaternion.identity) as GameObject;
		go.transform.parent = transform;
		yield return new WaitForSeconds(2f);
		
		Destroy(gameObject);
	}
}
