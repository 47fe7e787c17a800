using UnityEngine;

public class Music : MonoBehaviour
{
    /// <summary>
    /// Whichever Music wakes last becomes the shared instance, and OnDestroy clears it.
    /// </summary>
    private static Music _instance = null;
    public static Music instance { get { return _instance; } }

    public ObjectListAsset clips;

    private AudioSource _audioSource = null;

    /// <summary>
    /// Static, so the last picked index is shared across instances. Start resets it to 0.
    /// </summary>
    private static int _currentClipNum = 0;

    private float _volumeScale = 1;

    /// <summary>
    /// Set by Stop and Pause, so Update starts no new track until Play or Resume.
    /// </summary>
    private bool _halted = false;

    #region Monobehaviours

    private void Awake()
    {
        _instance = this;
    }

    private void OnDestroy()
    {
        _instance = null;
    }
	
	// Use this for initialization
	void Start ()
    {
        _audioSource = this.GetComponent<AudioSource>();

        _currentClipNum = 0;
	}

    #endregion

    #region Playback Functions

    public void Play(string clipName = null)
    {
        AudioClip clip = clips.GetObject<AudioClip>(clipName);

        if (_audioSource.clip != clip)
        {
            _audioSource.clip = clip;
        }

        // Volume is re-read from the settings on every play, so changes there take effect.
        SetVolume();

        _halted = false;
        _audioSource.Play();
    }
	
    private void PlayRandom()
    {
        // randoimizer is inclusive to min, exclusive on max
        int newClipNum = UnityEngine.Random.Range(0, clips.objects.Length);

        // if new clip is same as old play next one
        if ( newClipNum == _currentClipNum )
        {
            // A repeat pick steps to the next index instead, so the same track never plays twice
            // in a row, wrapping to 0 past the end.
            newClipNum++;

            if (newClipNum >= clips.objects.Length)
            {
                newClipNum = 0;
            }
        }
        
        _currentClipNum = newClipNum;

        AudioClip clip = (AudioClip) clips.objects[newClipNum];

		if(_audioSource.clip != clip)
		{
			_audioSource.clip = clip;
		}

        SetVolume();
        
        _audioSource.Play();
    }

    #endregion

    #region Playback Controls
    
	void Update() 
	{
        // Whenever nothing is playing and the music is not stopped or paused, a new random track
        // starts on this frame.
        if ( ! _halted && ! _audioSource.isPlaying )
        {
            PlayRandom();
        }
	}
	
	public void Stop ()
	{
		_halted = true;
		_audioSource.Stop();
	}

    public void Pause()
    {
        _halted = true;
        _audioSource.Pause();
    }

    public void Resume()
    {
        SetVolume();
        _halted = false;

        _audioSource.Play();
    }

    #endregion

    #region Accessor

    public void SetVolume()
    {
		// For example, a scale of 1 times a setting of 0.5 gives 0.5.
		_audioSource.volume = (_volumeScale) * Example.comp.musicVolume;
    }
    #endregion
}
