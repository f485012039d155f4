/*
 * On state entry, picks a weighted random index. Once delay seconds have passed in the state, it
 * sets the animator trigger named by that index's number.
 */
using UnityEngine;

public class StateEnterRandomizer : StateMachineBehaviour
{
	public int[] chances;
	public float delay;
	private string targetIndex;
	public float counter;
	
	public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		counter = 0;
		int options = chances.Length;
		if(options == 0) return;
		int randomRange = 0;
		for(int i=0; i<options; i++) randomRange += chances[i];
		int randomValue = Random.Range(1, randomRange + 1);
		int index = 0;
		// Example: with chances {2,3} and a value of 4, 4 > 2 leaves 2 at index 1; then 2 <= 3
		// stops the loop, giving trigger "1".
		for(; index<options && randomValue > chances[index]; randomValue -= chances[index++]) {}
		if(index == options) targetIndex = "0";
		else targetIndex = index.ToString();
	}
	
	public override void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		counter += Time.deltaTime;
		if(counter >= delay) animator.SetTrigger(targetIndex);
	}
}
