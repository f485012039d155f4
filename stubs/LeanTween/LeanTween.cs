// Replacement of the LeanTween tweening library: the calls the game makes, tweened frame by frame.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum LeanTweenType
{
	linear,
	easeOutElastic
}

public class LTDescr
{
	internal GameObject target;
	internal float time;
	internal float delay;
	internal float elapsed;
	internal LeanTweenType ease;
	internal Func<Action<float>> begin;
	internal Action<float> apply;
	internal Action onComplete;

	public LTDescr setEase(LeanTweenType ease)
	{
		this.ease = ease;
		return this;
	}

	public LTDescr setOnComplete(Action onComplete)
	{
		this.onComplete = onComplete;
		return this;
	}

	public LTDescr setDelay(float delay)
	{
		this.delay = delay;
		return this;
	}
}

// Its hidden object's Update advances every tween by Time.deltaTime.
public class LeanTween : MonoBehaviour
{
	private static LeanTween runner;
	private static List<LTDescr> tweens = new List<LTDescr>();

	public static LTDescr move(GameObject gameObject, Vector3 to, float time)
	{
		return Add(gameObject, time, () =>
		{
			Vector3 from = gameObject.transform.position;
			return ratio => gameObject.transform.position = from + (to - from) * ratio;
		});
	}

	public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
	{
		return Add(gameObject, time, () =>
		{
			Vector3 from = gameObject.transform.localScale;
			return ratio => gameObject.transform.localScale = from + (to - from) * ratio;
		});
	}

	public static LTDescr rotateZ(GameObject gameObject, float to, float time)
	{
		return Add(gameObject, time, () =>
		{
			float from = gameObject.transform.rotation.eulerAngles.z;
			return ratio => gameObject.transform.rotation = Quaternion.Euler(0, 0, from + (to - from) * ratio);
		});
	}

	// Fades the sprites of the object and of its children.
	public static LTDescr alpha(GameObject gameObject, float to, float time)
	{
		return Add(gameObject, time, () =>
		{
			SpriteRenderer[] renderers = gameObject.GetComponentsInChildren<SpriteRenderer>();
			float[] from = renderers.Select(r => r.color.a).ToArray();
			return ratio =>
			{
				for (int i = 0; i < renderers.Length; i++)
				{
					Color color = renderers[i].color;
					color.a = from[i] + (to - from[i]) * ratio;
					renderers[i].color = color;
				}
			};
		});
	}

	public static LTDescr delayedCall(float delayTime, Action callback)
	{
		return Add(null, delayTime, () => ratio => { }).setOnComplete(callback);
	}

	private static LTDescr Add(GameObject target, float time, Func<Action<float>> begin)
	{
		if (!runner)
		{
			GameObject obj = new GameObject("~LeanTween");
			DontDestroyOnLoad(obj);
			runner = obj.AddComponent<LeanTween>();
			tweens.Clear();
		}
		LTDescr tween = new LTDescr { target = target ?? runner.gameObject, time = time, begin = begin };
		tweens.Add(tween);
		return tween;
	}

	private void Update()
	{
		foreach (LTDescr tween in tweens.ToArray())
		{
			// A tween ends with its object.
			if (!tween.target)
			{
				tweens.Remove(tween);
				continue;
			}
			tween.elapsed += Time.deltaTime;
			if (tween.elapsed < tween.delay) continue;
			// The start values are taken when the delay has passed.
			if (tween.apply == null) tween.apply = tween.begin();
			float ratio = tween.time > 0 ? Math.Min((tween.elapsed - tween.delay) / tween.time, 1) : 1;
			tween.apply(Ease(tween.ease, ratio));
			if (ratio < 1) continue;
			tweens.Remove(tween);
			tween.onComplete?.Invoke();
		}
	}

	private static float Ease(LeanTweenType ease, float ratio)
	{
		if (ease == LeanTweenType.linear || ratio >= 1) return ratio;
		// Overshoots and settles, as an elastic ease out does.
		return (float)(Math.Pow(2, -10 * ratio) * Math.Sin((ratio - 0.075) * 2 * Math.PI / 0.3) + 1);
	}
}
