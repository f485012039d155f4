/*
 * Shows the chest, grows this treasure and flies it to the chest, then records its numeric name as
 * unlocked in the current slot and hides the chest.
 */
using UnityEngine;

public class TrophyItem : MonoBehaviour
{
	void Start ()
	{
		var chest = ChestTrophy.instance.gameObject;
		var targetPos = chest.transform.position;
		chest.SetActive(true);
		transform.localScale = new Vector3(0.1f, 0.1f, 1f);
		LeanTween.scale(gameObject, new Vector3(3f, 3f), 0.5f).setOnComplete(() =>
		{
			LeanTween.move(gameObject, targetPos, 1f).setDelay(1.4f).setOnComplete(() => 
			{
				// The name must parse as an integer, and an id already in the list is not added
				// again.
				var id = int.Parse(gameObject.name);
				var unlockList = SaveLoadSystem.Instance.slot.unlockedTreasure;
				if (!unlockList.Contains(id)) unlockList.Add(id);
				Destroy(gameObject);
				LeanTween.delayedCall(1.5f, () => {
					chest.SetActive(false);
				});
			});
		});
	}
}
