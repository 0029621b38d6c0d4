// Stand-in for the Unity engine: the application, its data folder, time, log,
// player preferences, resources and immediate-mode GUI buttons.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

	public class Application {
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string dataPath = Path.GetFullPath("Data");

		public static string persistentDataPath { get { return dataPath; } }

		public static void LoadLevel(string name){
			Engine.levelToLoad = name;
		}
		public static void LoadLevelAsync(string name){
			Engine.levelToLoad = name;
		}
		public static void Quit(){
			Engine.quit = true;
		}
	}

	public class Debug {
		public static void Log(object message){
			Console.WriteLine(message);
		}
	}

	public class Time {
		public static float deltaTime = 1f / 30;
		public static float time;
	}

	// kept in a file of the data folder, a "key=value" line each
	public class PlayerPrefs {
		static Dictionary<string, string> prefs;
		static string file;

		static Dictionary<string, string> Prefs(){
			string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
			if(path != file){
				file = path;
				prefs = File.Exists(path) ? File.ReadAllLines(path).ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1)) : new Dictionary<string, string>();
			}
			return prefs;
		}
		static void Set(string key, string value){
			Prefs()[key] = value;
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
		}

		public static int GetInt(string key, int defaultValue = 0){
			string value;
			return Prefs().TryGetValue(key, out value) ? int.Parse(value) : defaultValue;
		}
		public static void SetInt(string key, int value){
			Set(key, value.ToString());
		}
		public static string GetString(string key, string defaultValue = ""){
			string value;
			return Prefs().TryGetValue(key, out value) ? value : defaultValue;
		}
		public static void SetString(string key, string value){
			Set(key, value);
		}
	}

	// assets the player registers for a path or a leading part of it
	public class Resources {
		public static Dictionary<string, Func<string, Object>> assets = new Dictionary<string, Func<string, Object>>();
		static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path){
			Object asset;
			if(!loaded.TryGetValue(path, out asset)){
				string key = assets.Keys.FirstOrDefault(k => path.StartsWith(k));
				if(key == null){
					return null;
				}
				asset = loaded[path] = assets[key](path);
			}
			return asset;
		}
		public static Object Load(string path, Type type){
			Object asset = Load(path);
			return type.IsInstanceOfType(asset) ? asset : null;
		}
		// the textures that the scripts load for a moment; prefabs stay
		public static void UnloadUnusedAssets(){
			foreach(string path in loaded.Keys.Where(k => loaded[k] is Texture2D).ToList()){
				loaded.Remove(path);
			}
		}
	}

	public class GUI {
		public static List<string> buttons = new List<string>();//drawn in the last frame

		// true in the frame in which mouse button 0 is released inside the rect (y from the top)
		public static bool Button(Rect rect, string text){
			buttons.Add(text);
			float x = Input.mousePosition.x, y = Screen.height - Input.mousePosition.y;
			return Input.GetMouseButtonUp(0) && x >= rect.x && x <= rect.x + rect.width && y >= rect.y && y <= rect.y + rect.height;
		}
	}
}
