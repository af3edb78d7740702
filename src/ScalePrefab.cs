using UnityEngine;

public class ScalePrefab : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		float ratio = (float)(480 * Screen.width) / (320 * Screen.height);

		float curScale = transform.localScale.y * ratio;

		transform.localScale = new Vector3(curScale,transform.localScale.y,0.1f);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
