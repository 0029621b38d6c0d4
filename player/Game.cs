// Stands in for the Unity player: starts the game at a scene and runs its frames
// with typed commands, one a line.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public class Game {
	/// <summary>
	/// Mouse position of the previous Frame; on Android, Frame compares against it to choose Moved
	/// or Stationary.
	/// </summary>
	Vector3 lastMouse;

	public static void Main(string[] args){
		// The first argument names the starting scene. The data folder is "Data" under the working
		// directory.
		Game game = new Game("Data", args.Length > 0 ? args[0] : "scene_welcome");
		string line;
		// Stops when input ends or when a script's Application.Quit sets Engine.quit.
		while(!Engine.quit && (line = Console.ReadLine()) != null){
			game.Run(line);
		}
	}

	public Game(string dataFolder, string scene){
		Application.dataPath = Path.GetFullPath(dataFolder);
		Directory.CreateDirectory(Application.dataPath);
		Scenes.Register();
		Engine.quit = false;
		Engine.Load(scene);
		// This first frame runs the new scene's Start methods, such as DateBaseManage creating its
		// tables.
		Frame();
	}

	// tap PATH, hold PATH SECONDS, click X Y, mouse 1|2, key escape, wait SECONDS, show
	public void Run(string line){
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if(w.Length == 0){
			return;
		}
		GameObject target = w[0] == "tap" || w[0] == "hold" ? GameObject.Find(w[1]) : null;
		switch(w[0]){
		case "tap":
		case "hold":
			if(target == null){
				Console.WriteLine("no " + w[1]);
				return;
			}
			Press(Camera.main.WorldToScreenPoint(target.transform.position), 0);
			// "hold X 1" at a deltaTime of 1/30: Seconds gives 30, so 31 frames pass with the
			// button held before the release frame.
			Frames(w[0] == "hold" ? Seconds(w[2]) + 1 : 0);
			Release(0);
			break;
		case "click":
			// The command's y counts from the top and is flipped to Input's bottom-left origin.
			Press(new Vector3(Number(w[1]), Screen.height - Number(w[2]), 0), 0);
			Release(0);
			break;
		case "mouse":
			// Presses and releases button N where the mouse already is.
			Press(Input.mousePosition, int.Parse(w[1]));
			Release(int.Parse(w[1]));
			break;
		case "key":
			// The name is case-insensitive, so "escape" gives KeyCode.Escape. Frame clears it
			// after one frame.
			Input.keysDown.Add(Enum.Parse<KeyCode>(w[1], true));
			Frame();
			break;
		case "wait":
			Frames(Seconds(w[1]));
			break;
		case "show":
			Show();
			// Returns without a frame, so the game does not advance.
			return;
		default:
			Console.WriteLine("unknown command: " + line);
			return;
		}
		// A final input-free frame lets what a click opened appear before the next command.
		Frame();
	}

	static float Number(string s){
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	static int Seconds(string s){
		// Rounds seconds to frames: 0.5 / (1/30) gives 15.
		return (int)Math.Round(Number(s) / Time.deltaTime);
	}

	void Frames(int n){
		for(int i = 0; i < n && !Engine.quit; i++){
			Frame();
		}
	}

	void Press(Vector3 at, int button){
		Input.mousePosition = at;
		// The down flag lasts only this frame, because Frame clears it afterwards.
		Input.mouseHeld[button] = Input.mouseDown[button] = true;
		Frame();
	}

	void Release(int button){
		Input.mouseHeld[button] = false;
		Input.mouseUp[button] = true;
		Frame();
	}

	// one frame with the input set; on the phone mouse button 0 is the touch
	public void Frame(){
		Input.touches = new Touch[0];
		// On Android, button 0 becomes one touch while held or in its release frame: down gives
		// Began, up gives Ended, otherwise Moved or Stationary.
		if(Application.platform == RuntimePlatform.Android && (Input.mouseHeld[0] || Input.mouseUp[0])){
			bool moved = Input.mousePosition.x != lastMouse.x || Input.mousePosition.y != lastMouse.y;
			TouchPhase phase = Input.mouseDown[0] ? TouchPhase.Began : Input.mouseUp[0] ? TouchPhase.Ended : moved ? TouchPhase.Moved : TouchPhase.Stationary;
			Input.touches = new Touch[]{ new Touch { position = new Vector2(Input.mousePosition.x, Input.mousePosition.y), phase = phase } };
		}
		lastMouse = Input.mousePosition;
		Engine.Frame();
		// Down, up and key flags last exactly one frame.
		Array.Clear(Input.mouseDown);
		Array.Clear(Input.mouseUp);
		Input.keysDown.Clear();
	}

	// each active object with an enabled renderer: path, x, y, and what it shows
	void Show(){
		foreach(GameObject go in Engine.objects.Where(o => o.activeInHierarchy && o.renderer != null && o.renderer.enabled)){
			string path = go.name;
			// Prepends each parent's name, giving e.g. "TopUpDialog(Clone)/Btn_getFree/Button".
			for(Transform t = go.transform.parent; t != null; t = t.parent){
				path = t.name + "/" + path;
			}
			Vector3 p = go.transform.position;
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} {1:0.00} {2:0.00}{3}", path, p.x, p.y, Looks(go)));
		}
		// Texts that OnGUI passed to GUI.Button in the last frame.
		foreach(string text in GUI.buttons){
			Console.WriteLine("button \"" + text + "\"");
		}
	}

	/// <summary>
	/// The first match wins: label text, NGUI sprite name, animated frame, tk2d
	/// collection/spriteId, otherwise nothing.
	/// </summary>
	static string Looks(GameObject go){
		UILabel label = go.GetComponent<UILabel>();
		UISprite sprite = go.GetComponent<UISprite>();
		tk2dSprite tk = go.GetComponent<tk2dSprite>();
		if(label != null){
			return " \"" + label.text + "\"";
		}
		if(sprite != null){
			return " sprite " + sprite.spriteName;
		}
		if(tk is tk2dAnimatedSprite){
			return " frame " + ((tk2dAnimatedSprite)tk).frame;
		}
		return tk != null && tk.collection != null ? " sprite " + tk.collection.name + "/" + tk.spriteId : "";
	}
}
