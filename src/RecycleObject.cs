/*
 * Returns each pooled object to the pool named poolName timeDuring seconds after every enable,
 * unless it is already inactive.
 */
using UnityEngine;

public class RecycleObject : MonoBehaviour
{
  public string poolName;

  public float timeDuring;

  private void Recycle()
  {
      if (this.gameObject.activeInHierarchy)
      {
          PathologicalGames.PoolManager.Pools[this.poolName].Despawn(this.transform);
      }
  }

  private void OnEnable()
  {
    Invoke("Recycle", this.timeDuring);
  }
}
