// Stand-in for the iTween plug-in (not to be had here): the two tweens the scripts start, each a component on its target
// that the frame loop updates, easing linearly.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum LoopType { none, pingPong }
	public enum EaseType { linear }

	Vector3 from, to;
	float time, delay, elapsed;
	bool scale, pingPong;
	string oncomplete;

	public static Hashtable Hash (params object[] args)
	{
		var hash = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash [args [i]] = args [i + 1];
		return hash;
	}

	public static void ScaleTo (GameObject target, Hashtable args)
	{
		Begin (target, args, true, target.transform.localScale).to = (Vector3)args ["scale"];
	}

	public static void MoveBy (GameObject target, Hashtable args)
	{
		var tween = Begin (target, args, false, target.transform.position);
		tween.to = tween.from + new Vector3 (0, Convert.ToSingle (args ["y"]), 0);
	}

	static iTween Begin (GameObject target, Hashtable args, bool scale, Vector3 from)
	{
		var tween = target.AddComponent<iTween> ();
		tween.scale = scale;
		tween.from = from;
		tween.time = Convert.ToSingle (args ["time"]);
		tween.delay = Convert.ToSingle (args ["delay"] ?? 0);
		tween.pingPong = LoopType.pingPong.Equals (args ["looptype"]);
		tween.oncomplete = args ["oncomplete"] as string;
		return tween;
	}

	void Update ()
	{
		elapsed += Time.deltaTime;
		if (elapsed < delay)
			return;
		// The tween always eases linearly, whatever easetype is passed; iTween's own default ease
		// is easeOutExpo.
		float done = Math.Min ((elapsed - delay) / time, 1);
		Vector3 value = from + (to - from) * done;
		if (scale)
			transform.localScale = value;
		else
			transform.position = value;
		if (done < 1)
			return;
		if (pingPong) {
			elapsed = delay;
			(from, to) = (to, from);
			return;
		}
		Destroy (this);
		if (oncomplete != null)
			gameObject.SendMessage (oncomplete);
	}
}
