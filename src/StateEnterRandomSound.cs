/*
 * On state entry, plays one clip picked uniformly from audios through the animator object's
 * AudioSource, unless that source is disabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class StateEnterRandomSound : StateMachineBehaviour
{
	public List <AudioClip> audios;
	
	public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		AudioSource audioSource = animator.GetComponent <AudioSource>();
		if (audioSource.enabled) audioSource.PlayOneShot (audios[Random.Range(0, audios.Count)]);
	}
}
