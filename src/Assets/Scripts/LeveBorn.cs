/*
 * Shows 15 copies of PreLev01 in three columns, each frozen on its own animation frame. OnGUI
 * buttons nudge the camera size and the spacing, rebuilding the grid after each spacing change,
 * and Escape quits.
 */
using UnityEngine;
using System.Collections.Generic;

public class LeveBorn : MonoBehaviour {

	public GameObject PreLev01;

	List<GameObject> levelList;

	int disX = 500;
	int disY = 500;

	float cameraSize = 1.245f;
	// Use this for initialization
	void Start () {
		Debug.Log(getMinInt() + " " + getMaxInt());
		InitLevel ();

	}

	int getMinInt(){
		return int.MinValue;
	}

	int getMaxInt(){
		return int.MaxValue;
	}

	// Update is called once per frame
	void Update () {
		Exit ();
	}


	void OnGUI(){
				if (GUI.Button (new Rect (10, 10, 150, 40), "cameraSize+"+cameraSize)) {
					cameraSize += 0.01f;
					Camera.main.orthographicSize = cameraSize;
					Debug.Log("cameraSize: " + cameraSize);
				}
				
				if (GUI.Button (new Rect (10, 60, 150, 40), "cameraSize-"+cameraSize)) {
					cameraSize -= 0.01f;
					Camera.main.orthographicSize = cameraSize;
					Debug.Log("cameraSize: " + cameraSize);
				}

				if (GUI.Button (new Rect (10, 110, 150, 40), "pictureDisX"+disX)) {
					disX --;
					InitLevel();
					Debug.Log("pictureDis: " + disX);
				}
				
				if (GUI.Button (new Rect (10, 160, 150, 40), "pictureDisY"+disY)) {
					disY --;
					InitLevel();
					Debug.Log("pictureDis: " + disY);
				}
				
	}


	/// <summary>
	/// Destroys the previous copies first so rebuilds don't stack. Spacing is in thousandths: with
	/// disX and disY at 500, copy 7 is column 1, row 2, at (0, 0).
	/// </summary>
	void InitLevel(){
		if(levelList != null){
			for(int i = 0; i < levelList.Count; i ++){
				Destroy(levelList[i]);
			}
		}
		levelList = new List<GameObject> ();
		for (int i = 0; i < 15; i ++) {
			GameObject gobj = (GameObject)Instantiate (PreLev01);
			tk2dAnimatedSprite tkas = gobj.GetComponent<tk2dAnimatedSprite>();
			// Play, Pause, then SetFrame holds frame i still.
			tkas.Play(0);
			tkas.Pause();
			
			tkas.SetFrame(i);
			gobj.transform.position = new Vector3(disX * (i%3 - 1) / 1000.0f,1 -  disY* (i/3) / 1000.0f, 0);
			
			levelList.Add(gobj);
		}
	}

	void Exit(){
		if(Input.GetKeyDown(KeyCode.Escape)){
			Application.Quit();
		}
	}
}
