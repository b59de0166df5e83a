using UnityEngine;

/// <summary>
/// Background music of the challenge (BOARD) level. It starts in the menu scene as the challenge
/// scene is loaded and is kept across scene loads until Stop, so one object plays on; a copy that
/// a reloaded scene brings along removes itself. The music is the AudioSource on this object.
/// </summary>
public class BoardLevBgm : MonoBehaviour
{
    public static BoardLevBgm Static;

    private AudioSource mAudioSource;

    void Awake()
    {
        if (Static != null && Static != this)
        {
            Destroy(gameObject);
            return;
        }
        Static = this;
        DontDestroyOnLoad(gameObject);
        mAudioSource = GetComponent<AudioSource>();
        mAudioSource.loop = true;
    }

    public void Play()
    {
        // The music switch of the settings turns it off.
        if (!GameSetting.instance.enableMusic)
        {
            return;
        }
        if (!mAudioSource.isPlaying)
        {
            mAudioSource.Play();
        }
    }

    public void Stop()
    {
        mAudioSource.Stop();
    }
}
