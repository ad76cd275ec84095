using System;
using UnityEngine;

public class TextAnimation : MonoBehaviour
{
    public Animator[] anim;

    private string[] animName = new string[]
	{
		string.Intern("I"),
		string.Intern("O"),
		string.Intern("M"),
		string.Intern("I1"),
		string.Intern("O1"),
		string.Intern("M1")
	};

    private void Start()
    {
		base.Invoke(string.Intern("RunAnim"), 0f);
    }

    private void RunAnim()
    {
		// An empty anim array throws here.
		anim[UnityEngine.Random.Range(0, anim.Length)].CrossFade(animName[UnityEngine.Random.Range(0, animName.Length)], 0.5f);
		// Integer Range excludes its max, so delays are 2 to 6 seconds.
		base.Invoke(string.Intern("RunAnim"), (float)UnityEngine.Random.Range(2, 7));
    }
}
