using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using System.Collections.Generic;

/// <summary>
/// Map page of the mode hub: one button for each of the maps 1 to 4 in the mode chosen on the hub.
/// Choosing a map starts the run by reloading this scene as a game.
/// </summary>
public class UI_Mode_ItemGroup : MonoBehaviour
{
    /// <summary>
    /// Button i opens map i + 1; each has a child "Text" for the map name.
    /// </summary>
    public List<Button> mMaps = new List<Button>();

    private GameHubData.GameMode mMode = GameHubData.GameMode.None;

    void Start()
    {
        for (int i = 0; i < mMaps.Count; i++)
        {
            int mapId = i + 1;
            mMaps[i].onClick.AddListener(() => { OnClickMap(mapId); });
            UI_Event ev = UI_Event.Get(mMaps[i]);
            ev.onEnter = (_eventData, _ev) => { OnMove(mapId); };
        }
    }

    /// <summary>
    /// Pointing at a map shows that map's achievements on the achievement screen.
    /// </summary>
    void OnMove(int _mapId)
    {
        SoundController.mSoundEffect.Play(SoundID.UI_MENU_HOVER);
        AchievementManager.instance.InitAchievement(_mapId);
        UIManager.instance.UpdateAchievement(_mapId);
    }

    /// <summary>
    /// Called by the hub each time a mode page opens. The names come from the map table.
    /// </summary>
    public void InitPage(GameHubData.GameMode mode)
    {
        mMode = mode;
        if (ClientTableDataManager.Instance.mTableHighScoreInfo == null)
        {
            ClientTableDataManager.Instance.InitHighScoreMode();
        }
        for (int i = 0; i < mMaps.Count; i++)
        {
            TableMapInfo.ObjMapInfo map = ClientTableDataManager.Instance.GetHighScoreMode(i + 1);
            mMaps[i].transform.Find("Text").GetComponent<Text>().text = TextManager.GetInstance().GetText(map.mName);
        }
    }

    /// <summary>
    /// Time attack runs in Speed mode and high score in Score mode. With the show type set to Game,
    /// GameController.Awake enters the run instead of the menu when the scene is built again.
    /// </summary>
    private void OnClickMap(int mapId)
    {
        SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
        GameDataManager.instance.MapID = mapId;
        if (mMode == GameHubData.GameMode.TimeAttack)
        {
            GameDataManager.instance.GameMode = GameModeEnum.Speed;
        }
        else
        {
            GameDataManager.instance.GameMode = GameModeEnum.Score;
        }
        GameDataManager.instance.ShowType = ShowEnum.Game;
        GameController.Static.ShowLoading();
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
