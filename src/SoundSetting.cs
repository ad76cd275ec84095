using UnityEngine;

public class SoundSetting : MonoBehaviour
{
  public static bool sound;
  public UILabel label;

  private void Start()
  {
    // Sound is on when no setting has been saved.
    sound = PlayerPrefs.GetInt("SOUND", 1) == 1;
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
  }
}
