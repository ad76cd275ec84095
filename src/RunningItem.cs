/*
 * Switches the player back to running when a "player"-tagged collider enters.
 */
using UnityEngine;

public class RunningItem : MonoBehaviour
{

  private void OnTriggerEnter2D(Collider2D other)
  {
    if (other.transform.tag == "player")
    {
      PLayerController.instance.ChangeToRunning();
    }
  }
}
