/*
 * Starts the game from this screen, right away when LEV_AUTO_START is set (in Score mode), and
 * fixes the panel at an offset under the SpawnPos object.
 */
using UnityEngine;

/// <summary>
/// 开始游戏界面
/// </summary>
public class Screen_game_start_ui_handler : MonoBehaviour {

	private GameController mController;
	private GameObject objSpawnPos;

	void Start ()
	{
		mController = GameController.Static;
		if(Constants.LEV_AUTO_START)
		{
			GameDataManager.instance.GameMode = GameModeEnum.Score;
			GameStart();
		}

		objSpawnPos = GameObject.Find("SpawnPos");
		transform.SetParent(objSpawnPos.transform);
		transform.localPosition = new Vector3(0f,3.5f,3f);
		transform.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
	}///< Start this instance

	public void GameStart()
	{
		// Hides this panel before the controller starts the game.
		this.gameObject.SetActive(false);
		mController.GameStart();
	}///< Games the start
}
