/*
 * Shrinks the object to zero over 0.3 s, then despawns it to "GamePool" 0.4 s later, after the
 * shrink has ended.
 */
using UnityEngine;

public class Recycle : MonoBehaviour
{
	public void RecycleObj()
	{
		LeanTween.scale(this.gameObject, Vector3.zero, 0.3f);
		Invoke("Remove", 0.4f);
	}

	public virtual void Remove()
	{
	    if (this.gameObject.activeInHierarchy)
	    {
            // Cancels the pending invoke, so a direct call to Remove isn't followed by a second
            // despawn.
            CancelInvoke("Remove");
            PathologicalGames.PoolManager.Pools["GamePool"].Despawn(this.transform);    
	    }
		
	}
}
