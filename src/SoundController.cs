using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays the game's sounds by SoundID through the clip that the Sound table names
/// (Resources/sound/file). Two channels: mSoundEffect for effects and interface sounds, which
/// overlap, and mCharacterSoundEffect for the characters' voices, where a new line replaces the
/// one playing. Sounds whose file name ends in "_loop" repeat until Stop is called with that file
/// name. Nothing plays while the sound switch of GameSetting is off, and running loops stop when
/// it is turned off. Each channel is a scene object made on first use, so a scene change ends
/// its sounds and the next call makes a new one.
/// </summary>
public class SoundController : MonoBehaviour
{
    public const string SOUND_PATH = "sound/";
    public const string LOOP_SUFFIX = "_loop";

    private static SoundController s_SoundEffect = null;
    private static SoundController s_CharacterSoundEffect = null;

    public static SoundController mSoundEffect
    {
        get
        {
            if (s_SoundEffect == null)
            {
                s_SoundEffect = Create("SoundEffect", false);
            }
            return s_SoundEffect;
        }
    }

    public static SoundController mCharacterSoundEffect
    {
        get
        {
            if (s_CharacterSoundEffect == null)
            {
                s_CharacterSoundEffect = Create("CharacterSoundEffect", true);
            }
            return s_CharacterSoundEffect;
        }
    }

    //true: a new sound stops the one playing (voices)
    private bool mSingleVoice = false;
    private AudioSource mAudioSource = null;
    private Dictionary<string, AudioSource> mLoopSources = new Dictionary<string, AudioSource>();

    private static SoundController Create(string _name, bool _singleVoice)
    {
        GameObject _obj = new GameObject(_name);
        SoundController _controller = _obj.AddComponent<SoundController>();
        _controller.mSingleVoice = _singleVoice;
        _controller.mAudioSource = _obj.AddComponent<AudioSource>();
        return _controller;
    }

    public void Play(SoundID _id)
    {
        if (!GameSetting.instance.enableSfx)
        {
            return;
        }

        TableSoundInfo.ObjSoundInfo _info = ClientTableDataManager.Instance.GetSoundInfo((int)_id);
        if (_info == null)
        {
            Debug.LogError("---sound not found---:" + _id);
            return;
        }

        AudioClip _clip = Resources.Load(SOUND_PATH + _info.mFileName, typeof(AudioClip)) as AudioClip;
        if (_clip == null)
        {
            Debug.LogError("---sound clip not found---:" + _info.mFileName);
            return;
        }

        if (_info.mFileName.EndsWith(LOOP_SUFFIX))
        {
            AudioSource _loop;
            if (!mLoopSources.TryGetValue(_info.mFileName, out _loop))
            {
                _loop = gameObject.AddComponent<AudioSource>();
                _loop.loop = true;
                mLoopSources[_info.mFileName] = _loop;
            }
            _loop.clip = _clip;
            _loop.Play();
        }
        else if (mSingleVoice)
        {
            mAudioSource.Stop();
            mAudioSource.clip = _clip;
            mAudioSource.Play();
        }
        else
        {
            mAudioSource.PlayOneShot(_clip);
        }
    }

    /// <summary>
    /// Stops the looping sound of this file name, for example "points_loop".
    /// </summary>
    public void Stop(string _fileName)
    {
        AudioSource _loop;
        if (mLoopSources.TryGetValue(_fileName, out _loop))
        {
            _loop.Stop();
        }
    }

    void Update()
    {
        if (!GameSetting.instance.enableSfx)
        {
            foreach (AudioSource _loop in mLoopSources.Values)
            {
                _loop.Stop();
            }
            if (mSingleVoice)
            {
                mAudioSource.Stop();
            }
        }
    }
}
