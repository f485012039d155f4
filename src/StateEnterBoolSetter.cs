/*
 * On entering the state, sets the animator bool parameter to setTo.
 */
using UnityEngine;

public class StateEnterBoolSetter : StateMachineBehaviour
{
	public string parameter;
	public bool setTo;
	
	public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		animator.SetBool (parameter, setTo);
	}
}
