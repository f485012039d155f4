/*
 * Marks its 1-based level as in progress on start unless that level is already complete.
 */
using UnityEngine;

public class LevelSetter : MonoBehaviour// for progression saving
{

	public int level;

	void Start()
	{
		if(level > 0)
		{
			if(SaveLoadSystem.Instance.slot.level[level - 1] != LevelProgress.Complete)
			{
				SaveLoadSystem.Instance.slot.level[level - 1] = LevelProgress.Progress;
			}
		}
	}
}
