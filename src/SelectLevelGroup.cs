/*
 * Builds the level list: it reads the same puzzle file, creates one SelectLevel tile per line,
 * shows the solved sprite below maxIndex and the "<name>-0" sprite otherwise, and then scrolls to
 * maxIndex's row.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using PELVODEX;
public class SelectLevelGroup : MonoBehaviour {

	public GameObject prefab;
	public TextAsset file;
	List<string> answerList = new List<string> ();
	// Use this for initialization
	void Start () {
		
		// Uses the same keys as GameController; here the seed is stored before ReadFile, so even
		// the first run reads it.
		if (!PlayerPrefsX.GetBool ("isSetSeed", false)) {
			PlayerPrefsX.SetBool ("isSetSeed", true);
			PlayerPrefs.SetInt ("seed", (int)System.DateTime.Now.Ticks);
		}
			
		CreateSelect ();
	}
	void CreateSelect(){
		ReadFile ();
		for (int i = 0; i < answerList.Count; i++) {
			GameObject go = Instantiate (prefab);
			SelectLevel se = go.GetComponent<SelectLevel> ();
			go.transform.SetParent (this.gameObject.transform);
			go.transform.localScale = Vector2.one;
			se.index = i;


			bool isLock = true;
			// With maxIndex 4, tiles 0 to 3 start unlocked; SetLock also unlocks tile 4.
			if (PlayerPrefs.GetInt ("maxIndex") > i) {
				isLock = false;
			}

			if (isLock) {
				se.image.sprite = Resources.Load<Sprite> (answerList [i].Split (","[0]) [1] + "-" + 0);
			} else {
				se.image.sprite = Resources.Load<Sprite> (answerList [i].Split (","[0]) [1]);
			}

			se.SetLock (isLock);
		}
		ScrollToCurrentLevel ();
	}

	void ScrollToCurrentLevel(){
		
		// Three tiles per row, 300 units apart: maxIndex 7 gives 7 / 3 = 2 in integer division, so
		// 2 * 300 - 150 = 450.
		this.gameObject.transform.localPosition = new Vector2(0,Mathf.FloorToInt((PlayerPrefs.GetInt ("maxIndex",0)/3))*300-150);

	}

	// Update is called once per frame
	void Update () {
		
	}
	void ReadFile ()
	{
		// Seeded before TextAssetToList, the same way as GameController.ReadFile.
		NFile.rng = new System.Random (PlayerPrefs.GetInt("seed"));
		answerList = NFile.TextAssetToList (file);
	}

}
