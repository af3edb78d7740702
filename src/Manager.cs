/*
 * Runs a falling-block game on a 22 by 12 grid of GameObjects whose outer ring holds one shared
 * sentinel, leaving rows 1–20 and columns 1–10 playable. A piece is a shape id 1–19 whose four
 * cells are offsets in a 4×4 box around the anchor curI, curJ. A repeating timer and Control's
 * handlers call goDown, goLeft, goRight and goCircle; a piece that cannot drop is written into the
 * grid, full rows are cleared and scored, and the next piece spawns. Score, best and bonus are
 * drawn as digit sprites, and the best is kept in PlayerPrefs.
 */
using System;
using System.Collections;
using UnityEngine;

public class Manager : MonoBehaviour
{
	/**
	 * sounds
	 **/
	public AudioClip startGameClip;
	public AudioClip gameOverClip;
	public AudioClip rotageClip;
	public AudioClip moveClip;
	public AudioClip levelUpClip;
	public AudioClip pauseClip;
	public AudioClip unPauseClip;
	public AudioClip clearClip;
	public AudioClip lockClip;
	
	/// <summary>
	/// A cell is 36 pixels, so at 100 pixels per unit it spans 0.36 world units in GetPosition.
	/// </summary>
	public const float unitW = 36f;
	public const float unitH = 36f;
	public const float numW = 12f;
	public const float numH = 22f;
	public const float pixelPerUnit = 100f;
	/// <summary>
	/// Spawn anchor at top row 20, column 6; initI is also the exclusive bound of the random shape
	/// id and the last row getKQ scans.
	/// </summary>
	public const int initI = 20;
	public const int initJ = 6;
	
	/// <summary>
	/// Grid coordinates where the preview piece is first placed before StartNewItem recentres it on
	/// box_brick.
	/// </summary>
	public const int nextI = 11;
	public const int nextJ = 13;

	/// <summary>
	/// Block prefabs, indexed by GetCurPrefabId so every rotation of one piece uses the same
	/// prefab.
	/// </summary>
	public GameObject[] items;
	
	/// <summary>
	/// Ascending cleared-row thresholds; countLevel picks level i+1 when numAn lies in
	/// [levelValues[i], levelValues[i+1]).
	/// </summary>
	public int[] levelValues;
	
	public GameObject gameOver;
	
	private GameObject[] scoreGO;
	private GameObject[] bestGO;
	private GameObject[] bonusGO;
	
	public GameObject[] gameObjectNumbers;

	private int curPrefabId;
	
	public int curObjectId;
	/// <summary>
	/// Seconds between automatic drops; countLevel recomputes it and goDown applies it when it
	/// reschedules itself.
	/// </summary>
	public float speed;
	private int curI;
	private int curJ;
	/// <summary>
	/// Occupancy indexed [row, column] with row 0 at the bottom; null is empty, and locked blocks
	/// keep their GameObject here so cleared rows can despawn them.
	/// </summary>
	GameObject[,] gridObjects = new GameObject[22, 12];
	/// <summary>
	/// The falling piece's four pooled blocks, in the same order as its GetTetrisValue cells.
	/// </summary>
	GameObject[] curObjects = new GameObject[4];
	
	/// <summary>
	/// -1 until the first StartNewItem call, which then draws both the current and the next id.
	/// </summary>
	private int nextObjectId = -1;
	GameObject[] nextTetris = new GameObject[4];
	
	private static Manager instance;
	
	private int score;
	private int level;
	
	private float ratio;
	
	/// <summary>
	/// While true, goDown, goLeft, goRight and goCircle do nothing; EndGame sets it.
	/// </summary>
	public bool isEndGame = true;
	
	public bool isPaused;
	
	/// <summary>
	/// Set when a piece locks so Control stops repeating goDown for a held down button until
	/// release.
	/// </summary>
	public bool isEndDown;
	
	public GameObject partical;
	
	/// <summary>
	/// Total rows cleared, which countLevel turns into the level.
	/// </summary>
	private int numAn;
	// Use this for initialization
	Manager ()
	{
	}

	void Start ()
	{
        showScore();
        showBest();
		// Sounds play only when the soundEnabled preference is exactly "true"; the same check
		// guards every clip below.
		if (PlayerPrefs.GetString ("soundEnabled").CompareTo ("true") == 0) {
			AudioSource.PlayClipAtPoint (startGameClip, transform.position);
		}
		// Width-to-height ratio relative to 320×480: 1 on 320×480, 0.84375 on 1080×1920;
		// GetPosition scales x by it.
		ratio = (float)(480 * Screen.width) / (320 * Screen.height);
		StartNewItem ();
		// First automatic drop after speed seconds, then every speed seconds; goDown cancels and
		// restarts this schedule.
		InvokeRepeating ("goDown", speed, speed);
		initValue ();
	}
	
	public static Manager Instance ()
	{
		if (instance == null) {
			// Looked up once from the GameScreen object and cached, so callers such as Control
			// need no reference.
			instance = GameObject.Find ("GameScreen").GetComponent<Manager> ();
		}
		return instance;
	}
	
	public void StartNewItem ()
	{
		curI = initI;
		curJ = initJ;

		if (nextObjectId == -1) {
			// Integer Random.Range excludes its maximum, so ids fall in 1–19, matching the shape
			// tables.
			curObjectId = UnityEngine.Random.Range (1, initI);
			nextObjectId = UnityEngine.Random.Range (1, initI);
		} else {
			curObjectId = nextObjectId;
			nextObjectId = UnityEngine.Random.Range (1, initI);
		}

		int[] cur = GetTetrisValue (curObjectId);
		int[] next = GetTetrisValue (nextObjectId);

		// Bounding box of the preview piece in grid coordinates, used below to centre it.
		int beginI = 1000;
		int endI = 0;

		int beginJ = 1000;
		int endJ = 0;
		
		for (int i = 0; i<4; i++) {
			int temp = cur [i];
			int tempNext = next [i];
			
			// Example: shape 1 {0,4,8,12} at (20, 6) fills rows 20, 19, 18 and 17 of column 6.
			int newI = curI - temp / 4;
			int newJ = curJ + temp % 4;
			
			int newINext = nextI - tempNext / 4;
			int newJNext = nextJ + tempNext % 4;
			
			if (newINext < beginI) {
				beginI = newINext;
			}
			if (newINext > endI) {
				endI = newINext;
			}

			if (newJNext < beginJ) {
				beginJ = newJNext;
			}
			if (newJNext > endJ) {
				endJ = newJNext;
			}
			curObjects [i] = PoolManager.Pools ["squarePool"].Spawn (items [GetCurPrefabId (curObjectId)].transform, GetPosition (newI, newJ), Quaternion.identity).gameObject;

			// Checked after the block is spawned: an occupied spawn cell ends the game and returns
			// before the remaining cells and the preview are handled.
			if (gridObjects [newI, newJ] != null) {
				EndGame ();
				return;
			}
			// The previous preview block returns to the pool before the new one takes its slot.
			if (nextTetris [i] != null) {
				PoolManager.Pools ["squarePool"].Despawn (nextTetris [i].transform);
			}
			nextTetris [i] = PoolManager.Pools ["squarePool"].Spawn (items [GetCurPrefabId (nextObjectId)].transform, GetPosition (newINext, newJNext), Quaternion.identity).gameObject;
		}
		
		// Moves the preview's bounding-box centre onto box_brick's position.
		Vector3 center = (GetPosition (beginI, beginJ) + GetPosition (endI, endJ)) / 2;
		for (int i = 0; i<4; i++) {
			nextTetris [i].transform.position += -center + GameObject.Find ("box_brick").transform.position;
		}
	}
	
	/// <summary>
	/// Repositions the four falling blocks from curI, curJ and the current shape; gridObjects is
	/// not changed.
	/// </summary>
	void resetPosition ()
	{
		int[] cur = GetTetrisValue (curObjectId);
		
		for (int i = 0; i<4; i++) {
			int temp = cur [i];
			
			int newI = curI - temp / 4;
			int newJ = curJ + temp % 4;
			
			curObjects [i].transform.position = GetPosition (newI, newJ);
		}
	}

	Vector3 GetPosition (int i, int j)
	{
		// x = ((j − 6) × 0.36 + 0.18) × ratio and y = (i − 11) × 0.36 + 0.18 from
		// background_table, so cell (11, 6) sits at (0.18 × ratio, 0.18).
		return GameObject.Find ("background_table").transform.position + new Vector3 (((j - 6) * unitW / pixelPerUnit + 0.18f) * ratio, (i - 11) * unitH / pixelPerUnit + 0.18f, 0);
	}
	
	/// <summary>
	/// Maps a shape id to prefab index 0–6 so a piece keeps its look while rotating; unknown ids
	/// give -1.
	/// </summary>
	int GetCurPrefabId (int id)
	{
		switch (id) {
		case 1:
			return 0;
		case 2:
			return 0;
		case 3:
			return 1;
		case 4:
			return 1;
		case 5:
			return 1;
		case 6:
			return 1;
		case 7:
			return 2;
		case 8:
			return 2;
		case 9:
			return 2;
		case 10:
			return 2;
		case 11:
			return 3;
		case 12:
			return 4;
		case 13:
			return 4;
		case 14:
			return 4;
		case 15:
			return 4;
		case 16:
			return 5;
		case 17:
			return 5;
		case 18:
			return 6;
		case 19:
			return 6;
		}
		return -1;
	}
	
	/// <summary>
	/// Rotation step: 1↔2, 3→4→5→6→3, 7→8→9→10→7, 12→13→14→15→12, 16↔17, 18↔19, and 11 maps to
	/// itself; unknown ids give -1.
	/// </summary>
	int GetNextObjectId (int id)
	{
		switch (id) {
		case 1:
			return 2;
		case 2:
			return 1;
		case 3:
			return 4;
		case 4:
			return 5;
		case 5:
			return 6;
		case 6:
			return 3;
		case 7:
			return 8;
		case 8:
			return 9;
		case 9:
			return 10;
		case 10:
			return 7;
		case 11:
			return 11;
		case 12:
			return 13;
		case 13:
			return 14;
		case 14:
			return 15;
		case 15:
			return 12;
		case 16:
			return 17;
		case 17:
			return 16;
		case 18:
			return 19;
		case 19:
			return 18;
		}
		return -1;
	}
	
	/// <summary>
	/// Each value v is a cell v/4 rows below and v%4 columns right of the anchor; ids outside 1–19
	/// give null.
	/// </summary>
	int[] GetTetrisValue (int id)
	{
		switch (id) {
		case 1:
			return new int[] { 0, 4, 8, 12 };
		case 2:
			return new int[] { 0, 1, 2, 3 };
		case 3:
			return new int[] { 0, 1, 2, 6 };
		case 4:
			return new int[] { 1, 5, 8, 9 };
		case 5:
			return new int[] { 0, 4, 5, 6 };
		case 6:
			return new int[] { 0, 1, 4, 8 };
		case 7:
			return new int[] { 2, 4, 5, 6 };
		case 8:
			return new int[] { 0, 4, 8, 9 };
		case 9:
			return new int[] { 0, 1, 2, 4 };
		case 10:
			return new int[] { 0, 1, 5, 9 };
		case 11:
			return new int[] { 0, 1, 4, 5 };
		case 12:
			return new int[] { 0, 1, 2, 5 };
		case 13:
			return new int[] { 1, 4, 5, 9 };
		case 14:
			return new int[] { 1, 4, 5, 6 };
		case 15:
			return new int[] { 0, 4, 5, 8 };
		case 16:
			return new int[] { 1, 4, 5, 8 };
		case 17:
			return new int[] { 0, 1, 5, 6 };
		case 18:
			return new int[] { 1, 2, 4, 5 };
		case 19:
			return new int[] { 0, 4, 5, 9 };
		}
		return null;
	}
	
	void showBest ()
	{
		ArrayList arr = new ArrayList ();
		// Saves a new best as soon as the current score exceeds the stored one.
		int temp = PlayerPrefs.GetInt ("best");
		if (temp < score) {
			temp = score;
			PlayerPrefs.SetInt ("best", temp);
		}
		if (temp == 0) {
			arr.Add (0);
		} else {
			// Digits are collected least significant first, so 305 becomes [5, 0, 3].
			while (temp > 0) {
				arr.Add (temp % 10);
				temp = temp / 10;
			}
		}
		if ((bestGO != null) && (bestGO.Length >= 1)) {
			for (int i = 0; i < bestGO.Length; i++) {
				Destroy (bestGO [i]);
			}
		}
		bestGO = new GameObject[arr.Count];
		// The ones digit sits at box_best, each further digit goes left by the width drawn so far,
		// then the group shifts right by a quarter of the total width.
		bestGO [0] = Instantiate (gameObjectNumbers [(int)arr [0]], GameObject.Find ("box_best").transform.position, Quaternion.identity) as GameObject;
		float size = bestGO [0].GetComponent<Renderer> ().bounds.size.x;
		for (int i = 1; i < arr.Count; i++) {
			bestGO [i] = Instantiate (gameObjectNumbers [(int)arr [i]], GameObject.Find ("box_best").transform.position + new Vector3 (-size, 0, 0), Quaternion.identity) as GameObject;
			size += bestGO [i].GetComponent<Renderer> ().bounds.size.x;
		}
		for (var i = 0; i < bestGO.Length; i++) {
			bestGO [i].transform.position += new Vector3 (size / 4, 0, 0);
		}
	}
	
	void showScore ()
	{
		// Same digit layout as showBest, anchored at box_score.
		ArrayList arr = new ArrayList ();
		int temp = score;
		if (temp == 0) {
			arr.Add (0);
		} else {
			while (temp > 0) {
				arr.Add (temp % 10);
				temp = temp / 10;
			}
		}
		if ((scoreGO != null) && (scoreGO.Length >= 1)) {
			for (int i = 0; i < scoreGO.Length; i++) {
				Destroy (scoreGO [i]);
			}
		}
		scoreGO = new GameObject[arr.Count];
		scoreGO [0] = Instantiate (gameObjectNumbers [(int)arr [0]], GameObject.Find ("box_score").transform.position, Quaternion.identity) as GameObject;
		float size = scoreGO [0].GetComponent<Renderer> ().bounds.size.x;
		for (int i = 1; i < arr.Count; i++) {
			scoreGO [i] = Instantiate (gameObjectNumbers [(int)arr [i]], GameObject.Find ("box_score").transform.position + new Vector3 (-size, 0, 0), Quaternion.identity) as GameObject;
			size += scoreGO [i].GetComponent<Renderer> ().bounds.size.x;
		}
		for (var i = 0; i < scoreGO.Length; i++) {
			scoreGO [i].transform.position += new Vector3 (size / 4, 0, 0);
		}
	}
	
	void showBonus (int bonus, Vector3 anPos)
	{
		ArrayList arr = new ArrayList ();
		// bonus is at least 1 because getKQ passes songN² only when songN > 0.
		while (bonus > 0) {
			arr.Add (bonus % 10);
			bonus = bonus / 10;
		}
		// Glyph 10 of gameObjectNumbers is drawn after the digits, so it ends up leftmost.
		arr.Add (10);
		
		bonusGO = new GameObject[arr.Count];
		
		bonusGO [0] = Instantiate (gameObjectNumbers [(int)arr [0]], anPos, Quaternion.identity) as GameObject;
		float size = bonusGO [0].GetComponent<Renderer> ().bounds.size.x;
		for (int i = 1; i < arr.Count; i++) {
			bonusGO [i] = Instantiate (gameObjectNumbers [(int)arr [i]], anPos + new Vector3 (-size, 0, 0), Quaternion.identity) as GameObject;
			size += bonusGO [i].GetComponent<Renderer> ().bounds.size.x;
		}
		for (var i = 0; i < bonusGO.Length; i++) {
			bonusGO [i].transform.position += new Vector3 (size / 4, 0, 0);
			// Each glyph rises one unit over two seconds and names bonusEnd as its iTween
			// completion callback.
			bonusGO [i].AddComponent<BonusMove> ();
			iTween.MoveBy (bonusGO [i], iTween.Hash ("y", 1, "time", 2, "delay", 0, "oncomplete", "bonusEnd"));
		}
	}
	
	void initValue ()
	{
		// One shared empty object fills rows 0 and 21 and columns 0 and 11, so collision checks
		// treat walls and floor as occupied.
		GameObject obj = new GameObject ();
		for (int i = 0; i < 12; ++i) {
			gridObjects [0, i] = obj;
			gridObjects [21, i] = obj;
		}
		for (int i = 0; i < 22; ++i) {
			gridObjects [i, 0] = obj;
			gridObjects [i, 11] = obj;
		}
	}
	// Update is called once per frame
	void Update ()
	{
	}
	
	/// <summary>
	/// True when every cell of the current shape at curI, curJ is null in gridObjects.
	/// </summary>
	bool canMove ()
	{
		int[] cur = GetTetrisValue (curObjectId);
		
		for (int i = 0; i<4; i++) {
			int temp = cur [i];
			
			int newI = curI - temp / 4;
			int newJ = curJ + temp % 4;

			if (gridObjects [newI, newJ] != null) {
				return false;
			}
		}
		return true;
	}
	
	public void goDown ()
	{
		if (isPaused || isEndGame) {
			return;
		}
		// The move is tried and undone on collision, so curI never stays on a blocked position.
		curI--;
		if (canMove ()) {
			if (PlayerPrefs.GetString ("soundEnabled").CompareTo ("true") == 0) {
				AudioSource.PlayClipAtPoint (moveClip, transform.position);
			}
			resetPosition ();
		} else {
			curI++;

			int[] cur = GetTetrisValue (curObjectId);
			
			for (int i = 0; i<4; i++) {
				int temp = cur [i];
				
				int newI = curI - temp / 4;
				int newJ = curJ + temp % 4;				
				// Locks the piece: its blocks become grid entries and resetPosition no longer
				// moves them.
				gridObjects [newI, newJ] = curObjects [i];
			}
			
			if (PlayerPrefs.GetString ("soundEnabled").CompareTo ("true") == 0) {
				AudioSource.PlayClipAtPoint (lockClip, transform.position);
			}
			
			// Rows are cleared before isEndDown and the next spawn, so the new piece is checked
			// against the compacted grid.
			getKQ ();
			
			
			isEndDown = true;
			
			StartNewItem ();
		}
		// Rescheduling after each call resets the fall timer, so a manual drop delays the next
		// automatic one and a new speed takes effect.
		CancelInvoke ();
		InvokeRepeating ("goDown", speed, speed);
	}
	
	/// <summary>
	/// Places the game-over object near the board centre, blocks further moves through isEndGame
	/// and requests an interstitial.
	/// </summary>
	void EndGame ()
	{
		Instantiate (gameOver, GetPosition (10, 6)+new Vector3(-0.17f,0,0), Quaternion.identity);
		isEndGame = true;
		if (PlayerPrefs.GetString ("soundEnabled").CompareTo ("true") == 0) {
			AudioSource.PlayClipAtPoint (gameOverClip, transform.position);
		}
		ShowAdmob.Instance.ShowInterstitial2 ();
	}
	
	void getKQ ()
	{
		int i = 1;
		int songN = 0;
		Vector3 sAnPos = Vector3.zero;
		// Row i advances only when not full; after a clear the rows above shift into i and it is
		// rechecked, so stacked full rows all clear.
		while (i <= initI) {
			bool check = true;
			//xet tung hang
			for (int j = 1; j <= 10; j++) {
				if (gridObjects [i, j] == null) {
					check = false;
					break;
				}
			}
			if (!check) {
				i++;
			} else {
				songN++;
				numAn = numAn + 1;
				for (int j = 1; j <= 10; j++) {
					GameObject temp = gridObjects [i, j];
					// Column 5's position becomes the bonus anchor; the last cleared row wins.
					if (j == 5) {
						sAnPos = temp.transform.position;
					}
					// Particles appear at even columns, five per cleared row.
					if (j % 2 == 0) {
						Instantiate (partical, temp.transform.position, Quaternion.identity);
					}
					PoolManager.Pools ["squarePool"].Despawn (temp.transform);
					gridObjects [i, j] = null;
				}
				
				// Shifts rows i+1 to 20 down one step in both grid and world position; border row
				// 21 is left untouched.
				for (int k = i; k <= initI - 1; k++) {
					for (int j = 1; j <= 10; j++) {
						if (gridObjects [k + 1, j] != null) {
							gridObjects [k + 1, j].transform.position = GetPosition (k, j);
							gridObjects [k, j] = gridObjects [k + 1, j];
							gridObjects [k + 1, j] = null;
						}
					}
				}
				if (PlayerPrefs.GetString ("soundEnabled").CompareTo ("true") == 0) {
					AudioSource.PlayClipAtPoint (clearClip, transform.position);
				}
			}
		}
		
		if (songN > 0) {
			// Score grows by the square of rows cleared at once: 1 → 1, 2 → 4, 3 → 9, 4 → 16.
			int d = songN * songN;
			score += d;
			drawScore();
			showBonus (d, sAnPos);
		}
	}
	
	void drawScore ()
	{
		showScore ();
		//level up
		countLevel ();
	}
	
	void countLevel ()
	{
		// If numAn is past the last threshold no range matches and level keeps its previous value.
		for (int i = 0; i < levelValues.Length -1; i++) {
			if (numAn >= levelValues [i] && numAn < levelValues [i+1]) {
				level = i + 1;
				break;
			}
		}
		// Each level cuts 0.1 s from the drop interval: level 3 gives 0.7 s.
		speed = 1.0f - level * 0.1f;
		// Redraws the best display, which also saves a new best.
		showBest ();
	}
	
	public void goRight ()
	{
		if (isPaused || isEndGame) {
			return;
		}
		// The move sound below plays even when the shift is refused.
		curJ++;
		if (canMove ()) {
			resetPosition ();
		} else {
			curJ--;
		}
		if (PlayerPrefs.GetString ("soundEnabled").CompareTo ("true") == 0) {
			AudioSource.PlayClipAtPoint (moveClip, transform.position);
		}
	}
	
	public void goLeft ()
	{
		if (isPaused || isEndGame) {
			return;
		}
		curJ--;
		if (canMove ()) {
			resetPosition ();
		} else {
			curJ++;
		}
		if (PlayerPrefs.GetString ("soundEnabled").CompareTo ("true") == 0) {
			AudioSource.PlayClipAtPoint (moveClip, transform.position);
		}
	}
	
	public void goCircle ()
	{
		if (isPaused || isEndGame) {
			return;
		}
		// The rotated shape is tested at the same anchor; any occupied cell cancels the rotation
		// silently.
		int nextId = GetNextObjectId (curObjectId);
		int[] cur = GetTetrisValue (nextId);
		
		for (int i = 0; i<4; i++) {
			int temp = cur [i];
			
			int newI = curI - temp / 4;
			int newJ = curJ + temp % 4;

			if (gridObjects [newI, newJ] != null) {
				return;
			}
		}
		
		curObjectId = GetNextObjectId (curObjectId);
		cur = GetTetrisValue (curObjectId);
		
		int maxJ = curJ;
		int minI = curI;
		
		for (int i = 0; i<4; i++) {
			int temp = cur [i];
			
			int newI = curI - temp / 4;
			int newJ = curJ + temp % 4;
			
			if (maxJ < newJ) {
				maxJ = newJ;
			}
			if (minI > newI) {
				minI = newI;
			}
		}
		
		// Pushes the piece inside: maxJ 11 moves curJ left by 1 so the rightmost cell lands in
		// column 10; minI 0 raises curI by 1 so the lowest cell lands in row 1.
		if (maxJ >= 11) {
			curJ = curJ + 12 - maxJ - 2;
		}
		
		if(minI <= 0){
			curI = curI - minI + 1;
		}
		
		resetPosition ();
		if (PlayerPrefs.GetString ("soundEnabled").CompareTo ("true") == 0) {
			AudioSource.PlayClipAtPoint (rotageClip, transform.position);
		}
	}
}
