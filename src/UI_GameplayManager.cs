/*
 * Holds the gameplay UI texts and panels and the running kill count. The control-type button
 * handler sets the control type, hides the selector and starts the game through MyGameManager. The
 * score texts are rewritten from the values passed in, and GetKillCount supplies the total used
 * for the high-score check at game end.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_GameplayManager : Singleton<UI_GameplayManager>
{
    #region Public Field
    public Text TXT_Score;
    public Text TXT_HighScore;
    public Text TXT_Debug;
    public GameObject GO_SelectControlType;

    [Header("GameOver: Reference")]
    public GameObject GO_GameOverUI;
    #endregion

    #region Private Field
    int killCount;
    #endregion

    //======================================//

    #region Methods

    public void SelectControlType_At_Gameplay(int type)
    {
        // Change Control type.
        Singleton<MyGameManager>.Instance.ChangeControlType((ControlType)type);

        // The button's int is cast straight to ControlType, so button values must match the enum's
        // numeric values.
        GO_SelectControlType.SetActive(false);

        // Start Game
        Singleton<MyGameManager>.Instance.StartGame();
    }

    public void UpdateDebugText(string debugText)
    {
        TXT_Debug.text = debugText;
    }

    public void IncrementScore(int incrementCount)
    {
        // The text shows the running total, not the increment. For example, a total of 3 followed
        // by IncrementScore(2) shows "Score: 5".
        this.killCount += incrementCount;

        TXT_Score.text = "Score: " + killCount.ToString();
    }

    public void UpdateHighscoreText(int newhighscore)
    {
        // The text only shows the value passed in. Saving is handled by MyGameManager.
        TXT_HighScore.text = "Highscore: " + newhighscore.ToString();
    }

    public void ShowGameOverUI()
    {
        GO_GameOverUI.SetActive(true);
    }

    public int GetKillCount()
    {
        return killCount;
    }
    #endregion
}
