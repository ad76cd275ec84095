/*
 * Reads the sound setting from PlayerPrefs on Start and shows it on the label; sound is on only
 * when the stored value is 1, which is the default. A click toggles it, saves 1 or 0, and mutes or
 * unmutes both music and effects.
 */
using UnityEngine;

public class SoundSetting : MonoBehaviour
{
  public static bool sound;
  public UILabel label;

  private void Start()
  {
    sound = PlayerPrefs.GetInt("sound", 1) == 1;
    ShowLabel();
  }

  private void ShowLabel()
  {
    if (sound)
    {
      label.text = "Sound On";
    }
    else
    {
      label.text = "Sound Off";
    }
  }

  public void OnSoundClick()
  {
    // Flips the setting the way the menu's sound button does.
    sound = !sound;
    PlayerPrefs.SetInt("sound", sound ? 1 : 0);
    SoundManager.MuteMusic(!sound);
    SoundManager.MuteSFX(!sound);
    ShowLabel();
  }
}
