/*
 * Coordinates a game session. Start caches the main camera and platform, loads the saved high
 * score from PlayerPrefs and shows it. StartGame picks a control type for the platform and asks
 * SpawnManager to spawn the player. EndGame shows the game-over UI, stops and disables the wave
 * and spawn managers, disables each active EnemyController and BaseSkill, and then checks the kill
 * count against the high score. RestartGame reloads scene 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MyGameManager : Singleton<MyGameManager>
{
	#region Public Field

	public float m_planetRadius = 28f;
	public Transform T_Planet;

	#endregion

	//======================================//

	#region Private Field

	int highScore;
	string HighscoreKey = "Highscore";

	// Control Type
	ControlType controlType;

	Camera startCamera;

	bool IsMobile;

	#endregion

	#region Mono

	void Start()
	{
		startCamera = Camera.main;
		IsMobile = Application.isMobilePlatform;

		Load();
		Singleton<UI_GameplayManager>.Instance.UpdateHighscoreText(highScore);
	}

	#endregion

	//======================================//

	#region Methods

	public void ChangeControlType(ControlType cT)
	{
		controlType = cT;
	}

	public ControlType GetControlType()
	{
		return controlType;
	}

	public void StartGame()
	{
		if (IsMobile)
		{
			// This replaces any control type set just before. The UI selector calls
			// ChangeControlType and then StartGame, so its choice gives way to the platform
			// default.
			ChangeControlType(ControlType.TILT);
		}

		else
		{
			ChangeControlType(ControlType.WASD);
		}

		Singleton<SpawnManager>.Instance.SpawnPlayer();
	}

	public void RestartGame()
	{
		SceneManager.LoadScene(0);
	}

	public void EndGame()
	{
		// UI
		Singleton<UI_GameplayManager>.Instance.ShowGameOverUI();

		// Turn Off Wave Manager
		Singleton<WaveManager>.Instance.StopCooroutine();
		Singleton<WaveManager>.Instance.enabled = false;

		// Turn Off SpawnManager
		Singleton<SpawnManager>.Instance.StopCooroutine();
		Singleton<SpawnManager>.Instance.enabled = false;

		// Turn Off EnemyController
		EnemyController[] enemyController = FindObjectsOfType<EnemyController>();

		foreach (var eC in enemyController)
		{
			eC.enabled = false;
		}

		// Turn Off Skill
		BaseSkill[] skillConroller = FindObjectsOfType<BaseSkill>();

		foreach (var bS in skillConroller)
		{
			bS.enabled = false;
		}

		CheckNewHighScore();
	}

	void CheckNewHighScore()
	{
		int newScore = Singleton<UI_GameplayManager>.Instance.GetKillCount();

		// A tie also counts as new and is saved again. For example, a stored 12 and a final kill
		// count of 12 writes 12 back.
		if (newScore >= highScore)
		{
			highScore = newScore;
			Singleton<UI_GameplayManager>.Instance.UpdateHighscoreText(highScore);

			Save();
		}
	}

	void Save()
	{
		PlayerPrefs.SetInt(HighscoreKey, highScore);
	}

	void Load()
	{
		// With no key stored yet, the high score starts at 0.
		highScore = PlayerPrefs.GetInt(HighscoreKey, 0);
	}
	#endregion
}
