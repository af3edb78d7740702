/*
 * Each time Escape is released, the StartApp wrapper gets to handle the back press, and the app
 * quits when the wrapper reports it did not.
 */
using UnityEngine;
using StartApp;

public class StartAppBackPlugin : MonoBehaviour
{
	public StartAppBackPlugin()
	{

	}
	void Start()
	{
		StartAppWrapper.loadAd ();
	}
	void Update()
	{
		if (Input.GetKeyUp (KeyCode.Escape)) {
			if (!StartAppWrapper.onBackPressed (gameObject.name)) {

				exit ();
				} 
			}
		}
		void exit()
	   {
		Application.Quit ();
	}
	
}
