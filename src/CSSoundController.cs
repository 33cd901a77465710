/*
 * Plays sounds and stores the effect and background-music volumes, both 0.5 by default, on one
 * shared controller. AddAudioSourceSub loads a clip through ResourceMgr, adds and starts an
 * AudioSource on the given object, or on a new "One shot audio" object when none is given, and
 * applies the matching volume. A non-looping source is scheduled for removal after its clip
 * length, and a "One shot audio" host is destroyed 0.2 seconds after that. Background music lives
 * on the controller's own object: PlayBGM replaces its source and EndBGM removes it.
 */
using UnityEngine;

public class CSSoundController : MonoBehaviour
{
    /// <summary>
    /// Filled lazily by Instance.
    /// </summary>
    private static CSSoundController _instance;
    
    private float _effectSountVolume = 0.5f;
    private float _bgmSountVolume = 0.5f;
    
    public static CSSoundController Instance
    {
        get
        {
            if (_instance == null)
            {
                // An instance found in the scene is used as is; only one created here is kept
                // across scene loads.
                _instance = FindObjectOfType<CSSoundController>();

                //Tell unity not to destroy this object when loading a new scene!
                if (_instance == null)
                {
                    _instance = new GameObject("CSSoundController").AddComponent<CSSoundController>();
                    DontDestroyOnLoad(_instance.gameObject);
                }
;            }
            return _instance;
        }
    }

    void Awake()
    {
        // A copy found after the singleton is set removes itself so only one stays; the singleton
        // itself, found by Instance before it woke, stays.
        if (_instance != null && _instance != this) {
            Destroy(base.gameObject);
        }
        
        
    }
    
    public float EffectSountVolume
    {
        get
        {
            return _effectSountVolume; 
        }
        set
        {
            _effectSountVolume = value;   
        }
    }
    
    /// <summary>
    /// The setter also updates the controller's own AudioSource, so background music that is
    /// already playing changes volume at once. Effect sources are only changed by
    /// UpdateSoundVolume.
    /// </summary>
    public float BGSountVolume
    {
        get
        {
            return _bgmSountVolume; 
        }
        set
        {
            _bgmSountVolume = value;
            
            AudioSource audioSource = (AudioSource)gameObject.GetComponent(typeof(AudioSource));
            if(audioSource)
            {
            	audioSource.volume = _bgmSountVolume;
            }
        }
    }


    /// <summary>
    /// Removes only the first AudioSource on go and stops its iTween animations. The object itself
    /// is destroyed only when it is a "One shot audio" host.
    /// </summary>
    public void DeleteAudioSource(GameObject go, float delay)
    {
        if(go != null)
        {
            AudioSource audioSource = (AudioSource)go.GetComponent(typeof(AudioSource));
            if(audioSource != null)
            {
                iTween.Stop(go);
                Destroy(audioSource, delay);
                if (go.name == "One shot audio")
                {
                    Destroy(go, delay + 0.2f);
                }
                
            }
        }
    }

    public void DeleteOnlyAudioSource(GameObject go, AudioSource source, float delay)
    {
        if (go != null)
        {
            if (source != null)
            {
                Destroy(source, delay);
            }
        }
    }

    public AudioSource GetAudioSource(GameObject go)
    {
        return (AudioSource)go.GetComponent(typeof(AudioSource));

    }

    /// <summary>
    /// Adds a source with no clip, using the current effect or background-music volume.
    /// </summary>
    public AudioSource AddAudioSource(GameObject go, bool IsEffect)
    {
        AudioSource audioSource = (AudioSource)go.AddComponent(typeof(AudioSource));
        if (audioSource != null)
        {
            if (IsEffect)
            {
                audioSource.volume = this.EffectSountVolume;
            }
            else
            {
                audioSource.volume = this.BGSountVolume;
            }
        }
        return audioSource;
    }
    public AudioSource AddAudioSource(GameObject go, string audioPath, bool IsLoop = false)
    {
        // Plays as an effect and loads from the SecondBundles path.
        return AddAudioSourceSub(go, audioPath, IsLoop, true, false);
    }
    /// <summary>
    /// The result comes only from the first AudioSource on the controller's own object.
    /// </summary>
    public bool IsPlayingAudio(string audioPath)
    {
        if (base.gameObject != null)
        {
            AudioSource audioSource = (AudioSource)base.gameObject.GetComponent(typeof(AudioSource));
            if (audioSource != null)
            {
                return audioSource.isPlaying;
            }
        }
        return false;
    }
    private AudioSource AddAudioSourceSub(GameObject go, string audioPath, bool IsLoop, bool IsEffect, bool isSecondPath)
    {
        if(go == null)
        {
            go = new GameObject("One shot audio");    
        }
        
        AudioClip clip = null;
        
        // The SecondBundles path is converted per platform; otherwise the clip is read from
        // Sound/.
        if( isSecondPath ) 
        {
	        string clipPath = UIPathInfo.Instance.GetConvertPathByPlatfrom("SecondBundles/Sound/" + audioPath);
            clip = (AudioClip)ResourceMgr.Instance.Load(clipPath, typeof(AudioClip));            
        }
        else 
        {
            clip = (AudioClip)ResourceMgr.Instance.Load("Sound/" + audioPath, typeof(AudioClip));
        }
        
        
        
        // If the clip cannot be loaded, no source is added and null is returned.
        if (clip == null)
        {
            return null;
        }

        AudioSource audioSource = (AudioSource)go.AddComponent(typeof(AudioSource));
        audioSource.clip = clip;

        audioSource.Play();

        float volume = 0.5f;
        if( IsEffect )
        {
            volume = this.EffectSountVolume;
        }
        else
        {
            volume = this.BGSountVolume;
        }

        if ( IsLoop == false )
        {
            
            // On the main camera, only the source is removed and iTween is left running. For
            // example, a 1.5-second clip removes the source at 1.5 seconds, and a one-shot host
            // goes at 1.7 seconds.
            if (go.name == "Main Camera")
            {
                this.DeleteOnlyAudioSource(go, audioSource, audioSource.clip.length);
            }
            else
            {
                iTween.Stop(go);
                this.DeleteOnlyAudioSource(go, audioSource, audioSource.clip.length);
                if (go.name == "One shot audio")
                {
                    Destroy(go, audioSource.clip.length + 0.2f);
                }
            }
            audioSource.volume = volume;
        }
        else
        {
            // A looping source stays until it is removed with DeleteAudioSource or EndBGM.
            audioSource.loop = true;
            audioSource.volume = volume;
        }

        return audioSource;
    }
    public AudioClip GetAudioClip(string audioPath)
    {
        return (AudioClip)ResourceMgr.Instance.Load("Sound/" + audioPath, typeof(AudioClip));
    }
    public void UpdateSoundVolume(GameObject go, bool IsEffect = true)
    {
        // Covers the active AudioSources on go and its children.
        Component[] audioSoundList = go.GetComponentsInChildren<AudioSource>();
        foreach (AudioSource audio in audioSoundList)
        {
            if (IsEffect)
            {
                audio.volume = this.EffectSountVolume;
            }
            else
            {
                audio.volume = this.BGSountVolume;
            }
        }
    }

    public void SetSoundTurOn()
    {
        // AudioListener.volume mutes or unmutes everything, independent of each source's volume.
        AudioListener.volume = 1.0f;
    }

    public void SetSoundTurnOff()
    {
        AudioListener.volume = 0.0f;
    }

    //AOS, iOS 공통.
    public void InitSoundVolum()
    {
        // Stored values are percentages, so 50 becomes 0.5. Setting them through Instance also
        // updates any background music that is playing.
        long bgmSound = 0;
        CSPlayer.Instance.GetPlayerInfo(0).GetPlayerNormalData(21192L, out bgmSound);

        long effectSound = 0;
        CSPlayer.Instance.GetPlayerInfo(0).GetPlayerNormalData(21193L, out effectSound);
        
        CSSoundController.Instance.BGSountVolume = (float)bgmSound/100;
        CSSoundController.Instance.EffectSountVolume = (float)effectSound/100;   
    }

    //배경음악 정지.
    public void EndBGM()
    {
        // A zero delay still defers the destroy until the end of the frame.
        DeleteAudioSource(this.gameObject, 0.0f);
    }



	public void PlayBGM(string audioPath, bool IsLoop, float Distance)
	{
	    // Removes the current music source before adding the new one at background-music volume
	    // from the SecondBundles path.
	    DeleteAudioSource(this.gameObject, 0.0f);
        AddAudioSourceSub(this.gameObject, audioPath, IsLoop, false, true);
    }
}
