using UnityEngine;

public class Scale : MonoBehaviour {
	// Use this for initialization
	void Start () {
		float ratio = (float)(480 * Screen.width) / (320 * Screen.height);

		float curScale = transform.localScale.y * ratio;
		float curPos = transform.localPosition.x * ratio;

		transform.localScale = new Vector3(curScale,transform.localScale.y,0.1f);
		transform.localPosition = new Vector3(curPos,transform.localPosition.y,0.0f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
