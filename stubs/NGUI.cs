// Stand-in for NGUI: labels, sprites, atlases, and the click that its event camera
// turns into a button's message.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text = "";
}

public class UISprite : MonoBehaviour {
	public string spriteName;
}

public class UIAtlas : MonoBehaviour {
	public class Sprite {
		public string name;
		public Rect outer;
	}
	public List<Sprite> spriteList = new List<Sprite>();
}

// sends functionName to target, or to its own object, when clicked
public class UIButtonMessage : MonoBehaviour {
	public GameObject target;
	public string functionName;

	void OnClick(){
		(target != null ? target : gameObject).SendMessage(functionName);
	}
}

// a click: pressed on an object and released on it again
public class UICamera : MonoBehaviour {
	List<GameObject> pressed = new List<GameObject>();

	void Update(){
		if(Input.GetMouseButtonDown(0)){
			pressed = Hits();
		}
		if(Input.GetMouseButtonUp(0)){
			List<GameObject> hits = Hits();
			foreach(GameObject go in pressed.Where(hits.Contains)){
				go.SendMessage("OnClick");
			}
			pressed.Clear();
		}
	}

	List<GameObject> Hits(){
		return Physics.RaycastAll(Camera.main.ScreenPointToRay(Input.mousePosition), 30).Select(h => h.collider.gameObject).ToList();
	}
}
