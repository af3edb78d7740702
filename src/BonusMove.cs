using UnityEngine;

public class BonusMove : MonoBehaviour
{
	// Sent by iTween when the bonus digit has risen.
	void bonusEnd ()
	{
		Destroy (gameObject);
	}
}
