/*
 * Loops forever, cross-fading a random animator into a random named state over 0.5 seconds.
 */
using UnityEngine;

public class TextAnimation : MonoBehaviour
{
    public Animator[] anim;

    private string[] animName = new string[]
	{
		"I",
		"O",
		"M",
		"I1",
		"O1",
		"M1"
	};

    private void Start()
    {
		Invoke("RunAnim", 0f);
    }

    private void RunAnim()
    {
		anim[Random.Range(0, anim.Length)].CrossFade(animName[Random.Range(0, animName.Length)], 0.5f);
		// Integer Range excludes 7, so the next run waits 2 to 6 whole seconds.
		Invoke("RunAnim", Random.Range(2, 7));
    }
}
