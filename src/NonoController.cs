/*
 * Triggers the character's wrong, win and dance animations through a static instance. After 60
 * seconds without a mouse release it raises two idle chances in its StateEnterRandomizer.
 */
using UnityEngine;

public class NonoController : MonoBehaviour
{
	public static NonoController instance;
	
	private Animator animator;
	private float idleCounter;
	
	private StateEnterRandomizer randomizer;

	void Awake()
	{
		instance = this;
		animator = GetComponent<Animator>();
		randomizer = animator.GetBehaviour<StateEnterRandomizer>();
	}
	
	void OnEnable()
	{
		instance = this;
	}
	
	public void Wrong()
	{
		animator.SetTrigger("wrong");
	}
	
	public void Win()
	{
		animator.SetTrigger("win");
	}
	
	public void Dance()
	{
		animator.SetTrigger("win");
		// Dance fires the win trigger first and sets the dance flag one second later.
		Invoke("StartDance", 1f);
	}
	
	private void StartDance()
	{
		animator.SetBool("dance", true);
	}
	
	void OnDestroy()
	{
		instance = null;
	}
	
	void Update()
	{
		idleCounter += Time.deltaTime;
		if(idleCounter > 60f)
		{
			randomizer.chances[2] = 10;
			randomizer.chances[3] = 10;
		}
		
		// Any left-button release resets the idle timer and zeroes both chances.
		if(Input.GetMouseButtonUp(0))
		{
			idleCounter = 0f;
			randomizer.chances[2] = 0;
			randomizer.chances[3] = 0;
		}
	}
}
