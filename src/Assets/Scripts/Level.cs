/*
 * Holds one level tile: an image, a lock overlay and three star sprites, placed on a three-column
 * grid by location. The owner sets the objects, location and score, calling SetImage before
 * SetImageLock because the latter reads the image name, then calls InitLevel to lay them out and
 * apply the score. MoveObject slides the image up to moveDis above its resting height or back,
 * keeping stars and lock attached. GetIsClick reports a finished tap.
 */
using UnityEngine;

public class Level {

	GameObject image;
	GameObject imageLock;
	GameObject imageStar;
	GameObject imageStar2;
	GameObject imageStar3;

	int score;
	int location;

	float orY;
	float x = -0.5f;
	float y = 0.8542337f;
	float disUD = 0.61236465f;
	float disLR = 0.5f;

	float starX = -0.12f;
	float starY = -0.26f;
	float starDisLR = 0.12f;

	float moveDis = 0.24748391f;
	public Level(){

	}

	public void InitLevel(){

		// Location 4 is column 1, row 1: (-0.5+0.5, 0.8542-0.6124) = (0, 0.2418). Stars sit 0.26
		// below, 0.12 apart starting 0.12 left of centre, and the lock is 0.1 in front.
		image.transform.position = new Vector3(x + disLR*(location%3), y - disUD * (location/3), 0);
		image.GetComponent<tk2dAnimatedSprite>().Play();
		image.GetComponent<tk2dAnimatedSprite>().Pause();
		image.GetComponent<tk2dAnimatedSprite>().SetFrame(location);
		imageStar.transform.position = new Vector3(image.transform.position.x+starX,image.transform.position.y+starY, 0);
		imageStar2.transform.position = new Vector3(image.transform.position.x+starX+starDisLR,image.transform.position.y+starY, 0);
		imageStar3.transform.position = new Vector3(image.transform.position.x+starX+starDisLR*2, image.transform.position.y+starY, 0);
		imageLock.transform.position = new Vector3(image.transform.position.x,image.transform.position.y, -0.1f);
		// Resting height that MoveObject slides from and back to.
		orY = image.transform.position.y;
		InitStar();
	}

	public void MoveObject(int direction){
		if(direction == 2){
			// Moves at 0.5 units per second; one frame may overshoot, and the next call clamps to
			// the limit. Directions other than 2 and -2 only realign the attachments.
			if(image.transform.position.y < orY + moveDis){
				image.transform.Translate(Vector3.up * Time.deltaTime *0.5f, Space.World);
			}else{
				image.transform.position = new Vector3(image.transform.position.x,(orY + moveDis), image.transform.position.z);
			}
		}else if(direction == -2){
			if(image.transform.position.y > orY){
				image.transform.Translate(-Vector3.up * Time.deltaTime *0.5f, Space.World);
			}else{
				image.transform.position = new Vector3(image.transform.position.x,orY, image.transform.position.z);
			}
		}
		imageStar.transform.position = new Vector3((image.transform.position.x+starX),(image.transform.position.y+starY), 0);
		imageStar2.transform.position = new Vector3((image.transform.position.x+starX+starDisLR),(image.transform.position.y+starY), 0);
		imageStar3.transform.position = new Vector3((image.transform.position.x+starX + starDisLR * 2),(image.transform.position.y + starY), 0);
		imageLock.transform.position = new Vector3((image.transform.position.x),(image.transform.position.y), - 0.1f);

	}

	public void InitStar(){
		// -1 shows the lock, 0 hides it, and 1 to 3 switch that many stars to frame 1; other
		// values change nothing.
		switch(score){
		case -1:
			imageLock.renderer.enabled = true;
			break;
		case 0:
			imageLock.renderer.enabled = false;
			break;
		case 1:
			UseMethod.SetAnimFrame(imageStar.GetComponent<tk2dAnimatedSprite>(),1);
			break;
		case 2:
			UseMethod.SetAnimFrame(imageStar.GetComponent<tk2dAnimatedSprite>(),1);
			UseMethod.SetAnimFrame(imageStar2.GetComponent<tk2dAnimatedSprite>(),1);
			break;
		case 3:
			UseMethod.SetAnimFrame(imageStar.GetComponent<tk2dAnimatedSprite>(),1);
			UseMethod.SetAnimFrame(imageStar2.GetComponent<tk2dAnimatedSprite>(),1);
			UseMethod.SetAnimFrame(imageStar3.GetComponent<tk2dAnimatedSprite>(),1);
			break;
		default:
			break;
		}
	}

	public void SetLocation(int location){
		this.location = location;
	}
	public int GetLocation(){
		return location;
	}

	public void SetImage(GameObject image){
		this.image = image;
		// The name needs at least 10 characters; any image whose name doesn't start with
		// girlzzz_yq turns -90 degrees about z.
		if(!this.image.name.Substring(0,10).Equals("girlzzz_yq")){
			this.image.transform.Rotate(new Vector3(0,0,-90));
		}
	}
	public GameObject GetImage(){
		return image;
	}
	public void SetImageLock(GameObject image){
		imageLock = image;
		imageLock.renderer.enabled = false;
		if(!this.image.name.Substring(0,10).Equals("girlzzz_yq")){
			imageLock.transform.Rotate(new Vector3(0,0,-90));
		}
	}
	public GameObject GetImageLock(){
		return imageLock;
	}

	public void SetImageStar(GameObject image){
		imageStar = image;
		// Halves the star's current x and y scale, so a second call quarters it.
		imageStar.transform.localScale = new Vector3(image.transform.localScale.x/2.0f,image.transform.localScale.y/2.0f,image.transform.localScale.z);
	}
	
	public GameObject GetImageStar(){
		return imageStar;
	}

	public void SetImageStar3(GameObject image){
		imageStar3 = image;
		imageStar3.transform.localScale = new Vector3(image.transform.localScale.x/2.0f,image.transform.localScale.y/2.0f,image.transform.localScale.z);
	}
	
	public GameObject GetImageStar3(){
		return imageStar3;
	}

	public void SetImageStar2(GameObject image){
		imageStar2 = image;
		imageStar2.transform.localScale = new Vector3(image.transform.localScale.x/2.0f,image.transform.localScale.y/2.0f,image.transform.localScale.z);
	}
	
	public GameObject GetImageStar2(){
		return imageStar2;
	}


	public void SetScore(int score){
		this.score = score;
	}
	public int GetScore(){
		return score;
	}

	public bool GetIsClick(){
		// Grows the image 3% while pressed; an up result of 2 restores the scale and counts as a
		// click, while 1 only restores it.
		if(UseMethod.IsDownBtn(image)){
			image.transform.localScale = new Vector3(1.03f,1.03f,1);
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
