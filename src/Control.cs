/*
 * Turns pointer presses on named scene objects into calls on Manager.Instance(), raycasting from
 * the mouse position each frame. Holding Fire1 over a "down" object calls goDown every frame until
 * Manager sets isEndDown when the piece locks, and releasing over it clears the flag. Escape and
 * the exit button load MainScreen, and pause_resume keeps its Animator bool and Manager.isPaused
 * in step.
 */
using System;
using UnityEngine;

public class Control : MonoBehaviour
{
	/// <summary>
	/// Found by name in Start; its isPaused bool decides which way the pause toggle goes.
	/// </summary>
	public Animator prAnimator;
	
	// Use this for initialization
	void Start ()
	{
		prAnimator = GameObject.Find ("pause_resume").GetComponent<Animator> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.LoadLevel ("MainScreen");
		}
		if (Input.GetButton ("Fire1")) {
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			
			if (Physics.Raycast (ray, out hit, Mathf.Infinity) && hit.transform != null) {
				// A hit on an object whose Renderer is disabled returns from Update, so the later
				// input checks are skipped for this frame.
				if (!hit.transform.gameObject.GetComponent<Renderer> ().enabled) {
					return;
				}
				if (hit.transform.gameObject.name.StartsWith ("down")) {
					if (!Manager.Instance ().isEndDown) {
						Manager.Instance ().goDown ();
					}
				}
			}
		}
		if (Input.GetButtonUp ("Fire1")) {
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			
			if (Physics.Raycast (ray, out hit, Mathf.Infinity) && hit.transform != null) {
				if (!hit.transform.gameObject.GetComponent<Renderer> ().enabled) {
					return;
				}
				if (hit.transform.gameObject.name.StartsWith ("down")) {
					Manager.Instance ().isEndDown = false;
				}
			}
		}
		
		// The move, rotate, pause and exit actions fire only on the press frame, unlike the held
		// down button.
		if (Input.GetMouseButtonDown (0)) {
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			
			if (Physics.Raycast (ray, out hit, Mathf.Infinity) && hit.transform != null) {
				if (!hit.transform.gameObject.GetComponent<Renderer> ().enabled) {
					return; 
				}
				if (hit.transform.gameObject.name.StartsWith ("right")) {
					Manager.Instance ().goRight ();
				} else if (hit.transform.gameObject.name.StartsWith ("left")) {
					Manager.Instance ().goLeft ();
				} else if (hit.transform.gameObject.name.StartsWith ("circle")) {
					Manager.Instance ().goCircle ();
				} else if (hit.transform.gameObject.name.StartsWith ("pause_resume")) {
					
					if (prAnimator.GetBool ("isPaused")) {
						prAnimator.SetBool ("isPaused", false);
						Manager.Instance ().isPaused = false;
						AudioSource.PlayClipAtPoint (Manager.Instance ().unPauseClip, transform.position);
					} else {
						prAnimator.SetBool ("isPaused", true);
						Manager.Instance ().isPaused = true;
						AudioSource.PlayClipAtPoint (Manager.Instance ().pauseClip, transform.position);
						// Random.Range(0, 2) inside ShowInterstitial yields 0 or 1, so a loaded
						// interstitial shows on about half of pauses; exit below passes (0, 3),
						// about one in three.
						ShowAdmob.Instance.ShowInterstitial (0, 2);
					}
					
				} else if (hit.transform.gameObject.name.StartsWith ("exit")) {
					ShowAdmob.Instance.ShowInterstitial (0, 3);
					Application.LoadLevel ("MainScreen");
				}
				
			} 
		}
	}
}
