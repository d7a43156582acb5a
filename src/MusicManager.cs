using UnityEngine;

public class MusicManager : MonoBehaviour {

    public static MusicManager instance;

    public AudioSource audioSource;
    public AudioClip ClickSound;
    public AudioClip LevelComplete;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void Click()
    {
        audioSource.PlayOneShot(ClickSound);
    }

    public void PlayLevelComplete(AudioClip clip)
    {
        audioSource.PlayOneShot(clip);
    }
}
