/*
 * On state entry, plays audio once through the animator object's AudioSource, only if that source
 * is enabled.
 */
using UnityEngine;

public class StateEnterSound : StateMachineBehaviour
{
	public AudioClip audio;
	
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		AudioSource audioSource = animator.GetComponent <AudioSource>();
		if(audioSource.enabled) audioSource.PlayOneShot (audio);
	}
}
