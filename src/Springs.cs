using UnityEngine;

public class Springs : MonoBehaviour
{
  public GameObject normalImage;
  public GameObject activeImage;

  /// <summary>
  /// A pooled spring is reset on each enable, tagged ground_jump again; the active image starts
  /// flat (y scale 0).
  /// </summary>
  private void OnEnable()
  {
    this.tag = "ground_jump";
    this.normalImage.SetActive(true);
    this.activeImage.transform.localScale = new Vector3(1, 0, 1);
    this.activeImage.SetActive(false);
  }

  public void Active()
  {
    this.normalImage.SetActive(false);
    this.activeImage.SetActive(true);
    // Springs out to full height over 0.5 s.
    LeanTween.scaleY(this.activeImage, 1, 0.5f).setEase(LeanTweenType.easeOutElastic);
    this.tag = "Untagged";
    SoundManager.PlaySFX("spring");
  }
}
