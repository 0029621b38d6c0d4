/*
 * Stores one chapter of the level scene through its setters: its image, grid slot, open flag and
 * Level2 entries. InitLevel places the image in a three-column grid and shows the frame that
 * matches its slot.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 关卡场景中的一个章节，包含它的主题
/// </summary>
public class ClassLevel {

	GameObject levelImage;
	List<Level2> listLevel = new List<Level2>();

	int location;
	bool isOpen;

	float x = -0.5f;
	float y = 0.8542337f;
	float disUD = 0.61236465f;
	float disLR = 0.5f;

	public ClassLevel(){

	}

	//三列排列，在主题那一行的上面
	public void InitLevel(){
		// Location 4 is column 1, row 1: x = -0.5 + 0.5 = 0 and y = 0.854 - 0.612 = 0.242.
		levelImage.transform.position = new Vector3(x + disLR * (location%3), y - disUD * (location/3), 0);
		levelImage.GetComponent<tk2dAnimatedSprite>().Play();
		levelImage.GetComponent<tk2dAnimatedSprite>().Pause();
		levelImage.GetComponent<tk2dAnimatedSprite>().SetFrame(location);
	}

	public void SetIsOpen(bool isOpen){
		this.isOpen = isOpen;
	}
	public void SetLocation(int location){
		this.location = location;
	}

	public void SetLevelImage(GameObject levelImage){
		this.levelImage = levelImage;
	}
	public GameObject GetLevelImage(){
		return levelImage;
	}

	public void SetListLevel(Level2 level){
		listLevel.Add(level);
	}
	public List<Level2> GetListLevel(){
		return listLevel;
	}
}
