// Stands in for the game's Unity scenes and prefabs: just the objects, names,
// components and button wiring that the scripts look up. The art is blank.
using UnityEngine;

/// <summary>
/// Builds each scene as plain objects in code; the dialogs become prefabs that the scripts
/// instantiate later.
/// </summary>
public class Scenes {

	/// <summary>
	/// Resources.Load uses the first registered key the path starts with and caches the result for
	/// that path.
	/// </summary>
	public static void Register(){
		Scene("scene_welcome", Welcome);
		Scene("scene_level", LevelScene);
		Scene("scene_level2", Level2Scene);
		Scene("scene_game", GameScene);
		Scene("scene_leveborn", LeveBornScene);
		// Each collection prefab carries a tk2d collection named after the path's last segment.
		Resources.assets["PreAniLevel/Collection/"] = path => {
			GameObject go = Asset(path);
			go.AddComponent<tk2dSprite>().collection = new tk2dSpriteCollectionData { name = go.name };
			return go;
		};
		Resources.assets["PreAniLevel/Lock_level3"] = Asset;
		// Level3 images get a 0.44 by 0.5 collider so they can be clicked; a star gets none
		// because its width is 0.
		Resources.assets["PreAniLevel/Level3/"] = path => Animated(Asset(path), 0.44f, 0.5f);
		Resources.assets["PreAniLevel/star"] = path => Animated(Asset(path), 0, 0);
		// The root has no Renderer, so Show lists only its "Sprite" child, which has the collider,
		// atlas and UISprite.
		Resources.assets["PreAniLevel/GameLevel/"] = path => {
			GameObject root = new GameObject(Name(path));
			GameObject sprite = Box(Part("Sprite", 0, 0, root), 0.38f, 0.45f);
			sprite.AddComponent<UIAtlas>();
			sprite.AddComponent<UISprite>();
			return Engine.Prefab(root);
		};
		// These textures drop out of the cache on Resources.UnloadUnusedAssets.
		Resources.assets["Image/Level/"] = path => new Texture2D(1008, 1024);
	}

	// NGUI's event camera comes after the scene's scripts: what a click opens shows from the next frame
	static void Scene(string name, System.Action build){
		// FindWithTag needs every builder to make a MainCamera-tagged object, which MainCamera
		// does.
		Engine.scenes[name] = () => {
			build();
			GameObject.FindWithTag("MainCamera").AddComponent<UICamera>();
		};
	}

	static void Welcome(){
		GameObject cam = MainCamera(true);
		WelcomeManage welcome = cam.AddComponent<WelcomeManage>();
		cam.AddComponent<DateBaseManage>();
		GameObject particle = Part("Particle", 0, 0);
		particle.AddComponent<MyParticle>();
		particle.AddComponent<tk2dSprite>();
		welcome.preParticle = Engine.Prefab(particle);
		GameObject set = Part("DialogSet", 0, 0);
		set.AddComponent<SureDeleAd>().preTopUpDialog = TopUpDialog();
		// The delete-ad button sends its message to the dialog root, where SureDeleAd sits.
		Message(Part("Btn_deleAd", 0, 0.3f, set), "BtnSureDeleAd", set);
		welcome.pre_set = Engine.Prefab(set);

		GameObject music = new GameObject("Music");
		for(int i = 0; i < 5; i++){
			music.AddComponent<AudioSource>();
		}
		music.AddComponent<SoundManage>();
		// Message already adds the 0.3 by 0.12 collider, and Animated with width 0 adds no second
		// one.
		Animated(Message(Part("Btn_music", 0.5f, 1), "ButtonVoice", cam), 0, 0);
		// These buttons send to the camera, which holds WelcomeManage.
		Message(Part("Btn_set", -0.5f, 1), "ButtonSet", cam);
		Message(Part("Btn_continue", 0, -0.6f), "ButtonContinue", cam);
		Message(Part("Btn_level", 0, -0.9f), "ButtonLevel", cam);
	}

	static void LevelScene(){
		LevelClass level = MainCamera(true).AddComponent<LevelClass>();
		level.pre_openLevelDialog = OpenLevelDialog();
		level.pre_topUpDialog = TopUpDialog();
		level.pre_payNumberDialog = PayDialog();
		level.pre_levelClass = Engine.Prefab(Animated(Part("ClassLevel", 0, 0), 0.44f, 0.5f));
		level.pre_levelClass2 = Engine.Prefab(Animated(Part("Level2", 0, 0), 0.34f, 0.3f));
	}

	static void Level2Scene(){
		GameObject cam = MainCamera(true);
		LevelDetail detail = cam.AddComponent<LevelDetail>();
		detail.pre_openLevelDialog = OpenLevelDialog();
		detail.pre_topUpDialog = TopUpDialog();
		detail.pre_payNumberDialog = PayDialog();
		detail.pre_saveH = SaveButton("Btn_saveH");
		detail.pre_saveS = SaveButton("Btn_saveS");
		detail.pre_saveLoad = Engine.Prefab(Part("SaveLoad", 0, 0));
		GameObject saved = Part("SavedTost", 0, 0);
		saved.AddComponent<SaveTost>();
		detail.pre_savedTost = Engine.Prefab(saved);
		detail.pre_Tost = Engine.Prefab(Part("Tost", 0, 0.5f));
		// Has no Renderer, so Show does not list it.
		new GameObject("ViewImg");
		Message(Part("Btn_view", 0.5f, 1.2f), "ButtonView", cam);
	}

	static void GameScene(){
		GameManage game = MainCamera(true).AddComponent<GameManage>();
		GameObject complete = Part("CompleteDialog", 0, 0);
		// Button returns the "Button" child, so GoldScore and Label sit under
		// CompleteDialog/Btn_nextLevel/Button.
		GameObject next = Button(complete, "Btn_nextLevel", "DCNextLevel", 0.3f, -0.5f);
		Part("GoldScore", 0.2f, -0.5f, next);
		Label("Label", 0.35f, -0.5f, next);
		Button(complete, "Btn_replay", "DCReplay", -0.3f, -0.5f);
		// Title is a holder with no Renderer; only its Label shows.
		Label("Label", 0, 0.5f, Holder("Title", complete));
		for(int i = 1; i <= 3; i++){
			// The stars sit at x -0.3, 0 and 0.3, and each "add" part sits above its star at y
			// 0.35.
			GameObject star = Part("CD_star_" + i, 0.3f * i - 0.6f, 0.2f, complete);
			star.AddComponent<StarAni>();
			star.AddComponent<AudioSource>();
			Part("CD_star_" + i + "add", 0.3f * i - 0.6f, 0.35f, complete);
		}
		game.preCompleteDialog = Engine.Prefab(complete);
		game.preTopUpDialog = TopUpDialog();
		game.preChooseRotate = Engine.Prefab(Part("ChooseRotate", 0, 0));
		game.pre_payNumberDialog = PayDialog();
	}

	static void LeveBornScene(){
		// No gold or code labels here, because isGameScene is false.
		MainCamera(false).AddComponent<LeveBorn>().PreLev01 = Engine.Prefab(Animated(Part("Lev01", 0, 0), 0, 0));
	}

	// the top-up dialog: its buttons go to its own TopUpDialogManage unless a script points them elsewhere
	static GameObject TopUpDialog(){
		GameObject dialog = Part("TopUpDialog", 0, 0);
		// Each top-up dialog gets its own pay dialog prefab.
		dialog.AddComponent<TopUpDialogManage>().pre_payNumberDialog = PayDialog();
		// The target lies inside the dialog, so Engine.Clone points it at the copy when the dialog
		// is instantiated.
		Button(dialog, "Btn_getFree", "DTopUpGetFree", -0.3f, 0.1f).GetComponent<UIButtonMessage>().target = dialog;
		Button(dialog, "Btn_getZFB", "DTopUpZFB", 0.3f, 0.1f).GetComponent<UIButtonMessage>().target = dialog;
		return Engine.Prefab(dialog);
	}

	static GameObject PayDialog(){
		GameObject dialog = Part("PayNumber", 0, 0);
		dialog.AddComponent<PayNumber>();
		Button(dialog, "AddNum", "AddNum", 0.4f, 0);
		Button(dialog, "DeleNum", "DeleNum", -0.4f, 0);
		Button(dialog, "BuySure", "BuySure", 0, -0.3f);
		Label("Label", 0, 0, Holder("Number", dialog));
		Label("Label", 0, 0.3f, Holder("Title", dialog));
		return Engine.Prefab(dialog);
	}

	static GameObject OpenLevelDialog(){
		GameObject dialog = Part("OpenLevelDialog", 0, 0);
		Button(dialog, "Btn_cancel", "DOLCancel", -0.4f, -0.3f);
		Button(dialog, "Btn_GetGold", "DOLGetGold", 0, -0.3f);
		Button(dialog, "Btn_open", "DOLOpen", 0.4f, -0.3f);
		Label("Label", 0, 0.3f, Holder("Title", dialog));
		return Engine.Prefab(dialog);
	}

	static GameObject SaveButton(string name){
		// A null target sends SaveImg to the button itself, where SaveImage sits.
		GameObject button = Message(Part(name, 0, -0.9f), "SaveImg", null);
		button.AddComponent<SaveImage>();
		return Engine.Prefab(button);
	}

	// the camera of every scene; the game's scenes show the gold and the codes
	static GameObject MainCamera(bool isGameScene){
		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 0, -10);
		cam.AddComponent<Camera>().orthographicSize = 1.245f;
		if(isGameScene){
			// Gold and code labels along the top, beside GoldCode.
			Label("GoldT", -0.5f, 1.2f);
			Label("CodeT", 0, 1.2f);
			cam.AddComponent<GoldCode>();
		}
		return cam;
	}

	// a prefab named after the last part of its path
	static GameObject Asset(string path){
		return Engine.Prefab(Part(Name(path), 0, 0));
	}

	static string Name(string path){
		// "PreAniLevel/Level3/abc" gives "abc"; with no '/', LastIndexOf gives -1 and the whole
		// string is kept.
		return path.Substring(path.LastIndexOf('/') + 1);
	}

	// a visible object at x, y
	static GameObject Part(string name, float x, float y, GameObject parent = null){
		GameObject go = Holder(name, parent);
		// The Renderer is what makes Show list an object; a Holder has none.
		go.AddComponent<Renderer>();
		go.transform.position = new Vector3(x, y, 0);
		return go;
	}

	static GameObject Holder(string name, GameObject parent){
		GameObject go = new GameObject(name);
		go.transform.parent = parent == null ? null : parent.transform;
		return go;
	}

	static GameObject Box(GameObject go, float width, float height){
		// Depth is 1, but RaycastAll tests only x and y.
		go.AddComponent<BoxCollider>().size = new Vector3(width, height, 1);
		return go;
	}

	static GameObject Animated(GameObject go, float width, float height){
		go.AddComponent<tk2dAnimatedSprite>();
		// Width 0 skips the collider, leaving the object unclickable.
		return width > 0 ? Box(go, width, height) : go;
	}

	static void Label(string name, float x, float y, GameObject parent = null){
		Part(name, x, y, parent).AddComponent<UILabel>();
	}

	// NGUI's button: a collider and a message, sent to target (null: its own object)
	static GameObject Message(GameObject go, string function, GameObject target){
		// Every message button gets the same 0.3 by 0.12 hit box.
		Box(go, 0.3f, 0.12f);
		UIButtonMessage message = go.AddComponent<UIButtonMessage>();
		message.functionName = function;
		message.target = target;
		return go;
	}

	// a holder with its "Button" child, as "Btn_open/Button"
	static GameObject Button(GameObject dialog, string name, string function, float x, float y){
		// A null target sends the message to the Button child itself.
		return Message(Part("Button", x, y, Holder(name, dialog)), function, null);
	}
}
