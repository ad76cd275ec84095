/*
 * Stage-select screen that keeps the stored "keys" count in the static amountFish and writes it to
 * a label every frame. Its static helpers total PlayerPrefs scores over levels 1 to 11.
 */
using UnityEngine;

public class SelectLevel : MonoBehaviour
{
  private const int MAX_LEVEL = 11;
  public UILabel highScoreText;

  private int highScore;

  public static int amountFish = 0;

  private void Awake()
  {
    amountFish = 0;
    GoogleAnalytics.instance.LogScreen("Select Stage");

    amountFish = PlayerPrefs.GetInt("keys");
  }

  public static int GetHighScore()
  {
    int highScore = 0;
    for (int i = 1; i <= MAX_LEVEL; i++)
    {
      // Missing keys read as 0, so unplayed levels add nothing, and both the normal and the hidden
      // score count.
      highScore += PlayerPrefs.GetInt("Highscore" + i, 0);
      highScore += PlayerPrefs.GetInt("Highscore_hiden" + i, 0);
    }
    return highScore;
  }

  private void Update()
  {
    this.highScoreText.text = SelectLevel.amountFish.ToString();
  }

  public static int GetKey()
  {
    return PlayerPrefs.GetInt("keys");
  }

  public static void AddKey()
  {
    // Reloads from storage first, so the increment is correct even if amountFish is stale.
    amountFish = GetKey();
    amountFish++;
    PlayerPrefs.SetInt("keys", amountFish);
  }

  public void OnBack()
  {
    Application.LoadLevel("Menu");
    ButtonSound.PlayButtonSound();
  }

  public static int GetHighScoreFish()
  {
    int score = 0;
    for (int i = 1; i <= MAX_LEVEL; i++ )
    {
      // Each level has three stored flags, and each counts 1 when it equals 1, so the most is 11 *
      // 3 = 33.
      if (PlayerPrefs.GetInt("Highscore_hiden" + i + "Index" + 0, 0) == 1)
      {
        score++;
      }
      if (PlayerPrefs.GetInt("Highscore_hiden" + i + "Index" + 1, 0) == 1)
      {
        score++;
      }
      if (PlayerPrefs.GetInt("Highscore_hiden" + i + "Index" + 2, 0) == 1)
      {
        score++;
      }
    }
    return score;
  }
}
