using UnityEngine;

public class GoldCode : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		UpdateGoldCode ();
	}
	
	void UpdateGoldCode(){
		// Runs every frame; GoldT and CodeT labels must exist in the scene.
		GameObject.Find("GoldT").GetComponent<UILabel>().text = StaticValue.goldNumber.ToString();
		GameObject.Find("CodeT").GetComponent<UILabel>().text = StaticValue.codeNumber.ToString();
	}
}
