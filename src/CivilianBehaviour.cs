/*
 * Plays the death animation by setting the Animator's "IsDead" bool on each frame once isDead is
 * true.
 */
using GlobalScripts;
using UnityEngine;

public class CivilianBehaviour : MonoBehaviour
{
	public bool isDead;

	private Animator animator;

	private void Start()
	{
		animator = GetComponent<Animator>();
	}

	private void Update()
	{
		if (isDead)
		{
			animator.SetBool("IsDead", true);
		}
	}
}
