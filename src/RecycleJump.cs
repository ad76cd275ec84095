using UnityEngine;
using PathologicalGames;

public class RecycleJump : Recycle
{
	public override void Remove ()
	{
		// Smoke shares the cloud's parent, so it moves with the same layer.
		Transform smoke = PoolManager.Pools["Effect"].Spawn("Smoke", this.transform.position, Quaternion.identity);
		smoke.parent = transform.parent;
		base.Remove();
		SoundManager.PlaySFX("cloud");
	}

	private void OnEnable()
	{
		// Passing a cloud untags it; a pooled cloud is tagged jump again when reused.
		this.tag = "jump";
	}

	public void Deactive()
	{
		// Deactive removes the cloud right away, without the shrink tween.
		MapGenerate.instance.RemoveObj(this.transform);
		this.Remove();
	}
}
