// Stand-in for NGUI, the Unity UI kit that can't be had here: labels, sprites and the position and
// scale tweens, with no drawing.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = string.Empty;
}

public class UISprite : MonoBehaviour
{
	public string spriteName;
	public float fillAmount = 1f;
}

// Plays from "from" to "to" while enabled; at the end it disables itself and sends callWhenFinished to
// eventReceiver.
public abstract class UITweener : MonoBehaviour
{
	public Vector3 from, to;
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;
	float elapsed;

	public void Reset ()
	{
		elapsed = 0f;
		Sample (from);
	}

	void Update ()
	{
		elapsed += Time.deltaTime;
		float factor = duration > 0f ? Mathf.Clamp (elapsed / duration, 0f, 1f) : 1f;
		Sample (from + (to - from) * factor);
		if (factor < 1f)
			return;
		enabled = false;
		if (eventReceiver != null && !string.IsNullOrEmpty (callWhenFinished))
			eventReceiver.SendMessage (callWhenFinished);
	}

	protected abstract void Sample (Vector3 value);

	// Adds or reuses the tween on that object and starts it from the current value.
	protected static T Begin<T> (GameObject go, float duration, Vector3 from, Vector3 to) where T : UITweener, new()
	{
		T tween = go.GetComponent<T> () ?? go.AddComponent<T> ();
		tween.duration = duration;
		tween.from = from;
		tween.to = to;
		tween.elapsed = 0f;
		tween.enabled = true;
		return tween;
	}
}

public class TweenPosition : UITweener
{
	protected override void Sample (Vector3 value)
	{
		transform.localPosition = value;
	}

	public static TweenPosition Begin (GameObject go, float duration, Vector3 pos)
	{
		return Begin<TweenPosition> (go, duration, go.transform.localPosition, pos);
	}
}

public class TweenScale : UITweener
{
	protected override void Sample (Vector3 value)
	{
		transform.localScale = value;
	}

	public static TweenScale Begin (GameObject go, float duration, Vector3 scale)
	{
		return Begin<TweenScale> (go, duration, go.transform.localScale, scale);
	}
}
