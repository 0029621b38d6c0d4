// Stand-in for 2D Toolkit: sprites keep their collection and sprite id, animated
// sprites the frame they show.
using UnityEngine;

public class tk2dSpriteCollectionData : Object {
}

public class tk2dSprite : MonoBehaviour {
	public Color color = new Color(1, 1, 1, 1);
	public tk2dSpriteCollectionData collection;
	public int spriteId;

	public void SwitchCollectionAndSprite(tk2dSpriteCollectionData collection, int spriteId){
		this.collection = collection;
		this.spriteId = spriteId;
	}
}

public class tk2dAnimatedSprite : tk2dSprite {
	public int clipId;
	public int frame;
	public bool isPlaying;

	public void Play(){
		Play(clipId);
	}
	public void Play(int clip){
		clipId = clip;
		isPlaying = true;
	}
	public void Pause(){
		isPlaying = false;
	}
	public void SetFrame(int frame){
		this.frame = frame;
	}
}
