/*
 * While the state is active, loops audio on the animator object's AudioSource, replacing that
 * source's clip and loop setting, and stops it on exit.
 */
using UnityEngine;

public class StateLoopSound : StateMachineBehaviour 
{
	public AudioClip audio;
	
	private AudioSource audioSourceRef;
	
	public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		audioSourceRef = animator.GetComponent <AudioSource>();
		audioSourceRef.loop = true;
		audioSourceRef.clip = audio;	
		audioSourceRef.Play();
	}
	
	public override void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		audioSourceRef.Stop();
	}
}
