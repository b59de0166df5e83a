using UnityEngine;

/// <summary>
/// The player's settings, kept through PlayerPrefs. The three switches (tutorial, music, sound)
/// are stored as soon as they change; the graphic values (camera switch speed, goggle size,
/// texture limit) are stored by SaveSettingInfo.
/// </summary>
public class GameSetting
{
    private const string KEY_TUTORIAL = "Setting_Tutorial";
    private const string KEY_MUSIC = "Setting_Music";
    private const string KEY_SFX = "Setting_Sfx";
    private const string KEY_CAMERA_SWITCH_SPEED = "Setting_CameraSwitchSpeed";
    private const string KEY_GOGGLE_SIZE = "Setting_GoggleSize";
    private const string KEY_TEXTURE_LIMIT = "Setting_TextureLimit";

    private static GameSetting s_instance;
    public static GameSetting instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new GameSetting();
                s_instance.LoadSettingInfo();
            }
            return s_instance;
        }
    }

    private bool mEnableTutorial = true;
    private bool mEnableMusic = true;
    private bool mEnableSfx = true;

    /// <summary>
    /// CameraSwitchSpeed value: slow 1, middle 2, fast 3.
    /// </summary>
    public int CameraSwitchSpeed = (int)global::CameraSwitchSpeed.Middle;

    /// <summary>
    /// GoggleSize value: small 1, middle 2, large 3, hidden 4.
    /// </summary>
    public int GoggleSize = (int)global::GoggleSize.Middle;

    /// <summary>
    /// Texture mip limit: high 0, middle 2, low 3.
    /// </summary>
    public int TextureLimit = 0;

    public bool enableTutorial
    {
        get { return mEnableTutorial; }
        set
        {
            mEnableTutorial = value;
            PlayerPrefs.SetInt(KEY_TUTORIAL, value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }

    public bool enableMusic
    {
        get { return mEnableMusic; }
        set
        {
            mEnableMusic = value;
            PlayerPrefs.SetInt(KEY_MUSIC, value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }

    public bool enableSfx
    {
        get { return mEnableSfx; }
        set
        {
            mEnableSfx = value;
            PlayerPrefs.SetInt(KEY_SFX, value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Reads every setting from PlayerPrefs; a setting never stored keeps its default.
    /// </summary>
    private void LoadSettingInfo()
    {
        mEnableTutorial = PlayerPrefs.GetInt(KEY_TUTORIAL, mEnableTutorial ? 1 : 0) == 1;
        mEnableMusic = PlayerPrefs.GetInt(KEY_MUSIC, mEnableMusic ? 1 : 0) == 1;
        mEnableSfx = PlayerPrefs.GetInt(KEY_SFX, mEnableSfx ? 1 : 0) == 1;
        CameraSwitchSpeed = PlayerPrefs.GetInt(KEY_CAMERA_SWITCH_SPEED, CameraSwitchSpeed);
        GoggleSize = PlayerPrefs.GetInt(KEY_GOGGLE_SIZE, GoggleSize);
        TextureLimit = PlayerPrefs.GetInt(KEY_TEXTURE_LIMIT, TextureLimit);
    }

    /// <summary>
    /// Stores every setting in PlayerPrefs.
    /// </summary>
    public void SaveSettingInfo()
    {
        PlayerPrefs.SetInt(KEY_TUTORIAL, mEnableTutorial ? 1 : 0);
        PlayerPrefs.SetInt(KEY_MUSIC, mEnableMusic ? 1 : 0);
        PlayerPrefs.SetInt(KEY_SFX, mEnableSfx ? 1 : 0);
        PlayerPrefs.SetInt(KEY_CAMERA_SWITCH_SPEED, CameraSwitchSpeed);
        PlayerPrefs.SetInt(KEY_GOGGLE_SIZE, GoggleSize);
        PlayerPrefs.SetInt(KEY_TEXTURE_LIMIT, TextureLimit);
        PlayerPrefs.Save();
    }
}
