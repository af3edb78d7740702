/*
 * Runs the title screen. On wake it downloads a number that picks the ad network and then starts
 * that network. On start it restores the saved sound setting and plays the background clip. Each
 * frame it quits on Escape and routes clicks by the prefix of the hit object's name to loading the
 * game, toggling sound, quitting, opening a store page or calling into Android.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class StartGame : MonoBehaviour {

	public AudioClip backClip;
	public Animator soundAnimator;
	public string _urlFileTXT="http://config.example/tetris1.txt";
	void Awake()
	{
		GetFileTXTFromUrl ();
	}

	void Start () {
		soundAnimator = GameObject.Find ("sound").GetComponent<Animator>();

		// The sound flag is saved as the text "true" or "false". An empty value means a first
		// launch, which turns sound on.
		string value=PlayerPrefs.GetString ("soundEnabled");
		if (value == null || value.Length == 0) {
			PlayerPrefs.SetString ("soundEnabled", "true");
			PlayerPrefs.Save ();
			AudioSource.PlayClipAtPoint (this.backClip, transform.position);
		} else {
			
			// Any value other than exactly "true" counts as off.
			soundAnimator.SetBool ("soundEnabled", value.CompareTo("true")==0);
			if (value.CompareTo ("true") == 0) {
				AudioSource.PlayClipAtPoint (this.backClip, transform.position);
			}
		}
	}
	void GetFileTXTFromUrl()
	{
		StartCoroutine (downloadFileTXT ());
	}
	IEnumerator downloadFileTXT()
	{
		WWW www = new WWW (_urlFileTXT);

		// Suspends the coroutine until the request finishes, so its text is complete when read.
		yield return www;
		// A failed download or a text that isn't a number keeps the network chosen so far, AdMob at first.
		int type;
		if (int.TryParse (www.data, out type)) {
			GameContext.typeAdmob = type;
		}

		// Any value other than the StartApp constant starts the AdMob setup instead.
		if(GameContext.typeAdmob==GameContext.ADMOB_STARTAPP)
		{
			StartAppAds.Instance.SetAdmobStartApps ();
		}
		else
		{
			ShowAdmob.Instance.SetAdmobGoogle();
		}
		print("type admob "+GameContext.typeAdmob);
	}
	void Update () {

		if (Input.GetKeyDown (KeyCode.Escape)) {
			// PlayClipAtPoint plays on a temporary object Unity names "One shot audio", so the
			// clip is found and stopped by that name.
			if (GameObject.Find ("One shot audio") != null) {
				GameObject.Find ("One shot audio").GetComponent<AudioSource> ().Stop ();
			}
			Application.Quit ();
		}

		if (Input.GetMouseButtonDown (0)) {
			RaycastHit hit;
			Ray positionRay = Camera.main.ScreenPointToRay (Input.mousePosition);
			if (Physics.Raycast (positionRay, out hit, Mathf.Infinity) && hit.transform != null) {
				// Objects with a disabled renderer still take raycast hits, so clicks on them are
				// ignored here.
				if (!hit.transform.gameObject.GetComponent<Renderer> ().enabled)
					return;


				
				if (hit.transform.gameObject.name.StartsWith ("start")) {
					Application.LoadLevel ("GameScreen");
				}
				else if (hit.transform.gameObject.name.StartsWith ("sound")) {
					// The animator's bool holds the live sound state, and the saved preference is
					// kept in step with it.
					if (soundAnimator.GetBool ("soundEnabled")) {
						soundAnimator.SetBool ("soundEnabled", false);
						
						PlayerPrefs.SetString ("soundEnabled", "false");
							PlayerPrefs.Save ();
						GameObject playingObj = GameObject.Find ("One shot audio");
						if (playingObj != null) {
							playingObj.GetComponent<AudioSource> ().Stop ();
						}
					} else {
						soundAnimator.SetBool ("soundEnabled", true);
						PlayerPrefs.SetString ("soundEnabled", "true");
							PlayerPrefs.Save ();
						GameObject audioObj=GameObject.Find ("One shot audio");
						// The one-shot object is removed once its clip ends, so a new one is
						// started. Otherwise the existing source plays again.
						if (audioObj== null) {

							AudioSource.PlayClipAtPoint (this.backClip, transform.position);
						} else {
							audioObj.GetComponent<AudioSource>().Play ();
						}
					}
				}
				else if (hit.transform.gameObject.name.StartsWith ("exit")) {
					Application.Quit ();
					Debug.Log("exittt");
					
				}
				else if (hit.transform.gameObject.name.StartsWith ("SMore")) {
					OnMore ();
				}

				else if (hit.transform.gameObject.name.StartsWith ("bigone")) {
						// Gets the current Android activity through UnityPlayer and calls its
						// static startBigOne method. The using blocks release the Java references.
						using (AndroidJavaClass javaClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
							using (AndroidJavaObject context = javaClass.GetStatic<AndroidJavaObject> ("currentActivity")) {
								context.CallStatic ("startBigOne");
							}
						}
					}
			}
		}
	}
	void OnRecord()
	{
	}
	void OnMore()
	{
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Sample+Studio");
		print ("open url");
	}
	

}
