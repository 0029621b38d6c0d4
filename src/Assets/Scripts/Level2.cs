/*
 * Holds one tile of a single row: an image showing animation frame aniId plus a lock overlay, with
 * name, open state, unlock cost and open style kept for callers. SetImage and SetLockImage must
 * come before InitLevel, SetIsLock or SetIsShow, which all use both objects.
 */
using UnityEngine;

public class Level2 {
	
	GameObject image;
	GameObject lockImage;
	
	int location;
	int aniId;
	bool isLock;
	int unLockUse;
	int openStyle;
	
	string name;
	
	bool isOpen;
	bool isShow;
	
	float x =  -0.5779511f;
	float y = -0.9314529f ;
	float disLR = 0.38621128f;
	
	public Level2(){
		
	}
	
	public void InitLevel(){
		
		// Column is location%4 and every tile shares one y: location 5 gives x = -0.578+0.386 ≈
		// -0.192. The lock sits 0.1 in front.
		image.transform.position = new Vector3(x + disLR * (location%4), y, 0);
		image.GetComponent<tk2dAnimatedSprite>().Play();
		image.GetComponent<tk2dAnimatedSprite>().Pause();
		image.GetComponent<tk2dAnimatedSprite>().SetFrame(aniId);
		lockImage.transform.position = new Vector3(x + disLR * (location%4), y, - 0.1f);
	}

	public void SetImage(GameObject image){
		this.image = image;
	}
	public GameObject GetImage(){
		return image;
	}

	public void SetAniId(int aniId){
		this.aniId = aniId;
	}
	public int GetAniId(){
		return aniId;
	}
	public void SetLocation(int location){
		this.location = location;
	}
	public int GetLocation(){
		return location;
	}

	public void SetName(string name){
		this.name = name;
	}
	public string GetName(){
		return name;
	}

	public void SetIsOpen(bool isOpen){
		this.isOpen = isOpen;
	}
	public bool GetIsopen(){
		return isOpen;
	}

	public void SetIsShow(bool isShow){
		this.isShow = isShow;
		// Hiding hides both objects; showing shows the lock only when locked.
		if(this.isShow){
			image.renderer.enabled = true;
			if(isLock){
				lockImage.renderer.enabled = true;
			}else{
				lockImage.renderer.enabled = false;
			}
		}else{
			image.renderer.enabled = false;
			lockImage.renderer.enabled = false;
		}
	}
	public bool GetIsShow(){
		return isShow;
	}

	public void SetLockImage(GameObject obj){
		lockImage = obj;
		lockImage.renderer.enabled = false;
	}
	public void SetIsLock(bool isLock){
		this.isLock = isLock;
		// Shows the lock even while the tile is hidden.
		if(isLock){
			lockImage.renderer.enabled = true;
		}else{
			lockImage.renderer.enabled = false;
		}
	}
	public bool GetIsLock(){
		return isLock;
	}
	public void SetUnLockUse(int unLockUse){
		this.unLockUse = unLockUse;
	}
	public int GetUnLockUse(){
		return unLockUse;
	}

	public void SetOpenStyle(int st){
		openStyle = st;
	}
	public int GetOpenStyle(){
		return openStyle;
	}

	public bool GetIsClick(){
		// Hidden tiles never report a click.
		if(!image.transform.renderer.enabled){
			return false;
		}
		if(UseMethod.IsDownBtn(image)){
			image.transform.localScale = new Vector3(1.1f,1.1f,1);
		}
		
		if(UseMethod.IsUpBtn (image) == 2){
			image.transform.localScale = new Vector3(1,1,1);
			return true;
		}else if(UseMethod.IsUpBtn (image) == 1){
			image.transform.localScale = new Vector3(1,1,1);
		}
		return false;
	}
}
