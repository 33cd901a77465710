/*
 * On start, plays a clip picked at random from CreateSound through a CSSoundController audio
 * source, and destroys a non-looping source once the clip has finished.
 */
using UnityEngine;

public class OnCreatePlaySound : MonoBehaviour
{

	[SerializeField]
	AudioClip[] CreateSound;
	
	void Start()
	{
		if(CreateSound != null && CreateSound.Length > 0)
		{
			int randnum = Random.Range(0,CreateSound.Length);
			
			AudioClip randsound = CreateSound[randnum];
			
			AudioSource source = CSSoundController.Instance.AddAudioSource(gameObject, true);
			
			source.clip = randsound;
			source.Play();
			
			if(source.loop == false)
				Destroy(source, source.clip.length);
			
			
		}
	}
}
