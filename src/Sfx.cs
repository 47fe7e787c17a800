using UnityEngine;

/// <summary>
/// Plays the sound effects by name from clips, at the volume of the sfx setting.
/// </summary>
public class Sfx : MonoBehaviour
{
    private static Sfx _instance = null;
    public static Sfx instance { get { return _instance; } }

    public ObjectListAsset clips;

    private AudioSource _audioSource = null;

    private void Awake()
    {
        _instance = this;
    }

    private void OnDestroy()
    {
        _instance = null;
    }

    void Start()
    {
        _audioSource = this.GetComponent<AudioSource>();
    }

    public void Play(string clipName)
    {
        _audioSource.clip = clips.GetObject<AudioClip>(clipName);

        // Read on every play, as the settings slider only stores the value.
        _audioSource.volume = Example.comp.sfxVolume;

        _audioSource.Play();
    }
}
