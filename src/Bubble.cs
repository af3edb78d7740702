using System;
using UnityEngine;

public class Bubble : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		float scale = UnityEngine.Random.Range (0.04f, 0.08f);
		float time = UnityEngine.Random.Range (1.0f, 2.0f);
		iTween.ScaleTo (gameObject, iTween.Hash ("scale", new Vector3 (gameObject.transform.localScale.x - scale, gameObject.transform.localScale.y - scale, 0.0f), "time", time, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.linear));
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
