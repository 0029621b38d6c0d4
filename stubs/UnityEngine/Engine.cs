// Stand-in for the Unity engine: the current scene and its frame loop, which the
// player drives; Instantiate and Destroy work on this scene.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;

namespace UnityEngine {

	public class Engine {
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();//builders, by scene name
		public static List<GameObject> objects = new List<GameObject>();//the scene's objects
		public static string sceneName;
		public static bool quit;
		internal static string levelToLoad;
		internal static List<GameObject> destroyList = new List<GameObject>();

		// what Unity's Mono runtime has: GBK, and sqlite3 found as libsqlite3.so.0
		[ModuleInitializer]
		internal static void Init(){
			Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
			AppDomain.CurrentDomain.AssemblyLoad += (s, e) => {
				if(e.LoadedAssembly.GetName().Name == "Mono.Data.Sqlite"){
					NativeLibrary.SetDllImportResolver(e.LoadedAssembly, (name, asm, path) => name == "sqlite3" ? NativeLibrary.Load("libsqlite3.so.0") : IntPtr.Zero);
				}
			};
		}

		// destroys every scene object and builds the named scene
		public static void Load(string name){
			foreach(GameObject go in objects.ToArray()){
				Remove(go);
			}
			destroyList.Clear();
			levelToLoad = null;
			sceneName = name;
			Debug.Log("scene " + name);
			scenes[name]();
		}

		// takes an object and its children out of the scene
		public static GameObject Prefab(GameObject go){
			objects.Remove(go);
			foreach(Transform t in go.transform.children){
				Prefab(t.gameObject);
			}
			return go;
		}

		public static void Frame(){
			List<MonoBehaviour> live = Behaviours();
			while(live.Any(x => !x.started)){
				foreach(MonoBehaviour b in live.Where(x => !x.started)){
					b.started = true;
					Call(b, "Start");
				}
				live = Behaviours();
			}
			foreach(MonoBehaviour b in live){
				if(b.gameObject.activeInHierarchy){
					Call(b, "Update");
				}
			}
			GUI.buttons.Clear();
			// OnGUI runs once per frame here, while Unity calls it for each GUI event, often
			// several times a frame.
			foreach(MonoBehaviour b in Behaviours().Where(x => x.started)){
				Call(b, "OnGUI");
			}
			foreach(GameObject go in destroyList.ToArray()){
				go.transform.parent = null;
				Remove(go);
			}
			destroyList.Clear();
			if(levelToLoad != null){
				Load(levelToLoad);
			}
			// Time.time always advances by the fixed deltaTime, while Unity's follows the real
			// length of each frame.
			Time.time += Time.deltaTime;
		}

		static List<MonoBehaviour> Behaviours(){
			return objects.Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<MonoBehaviour>()).ToList();
		}

		static void Remove(GameObject go){
			go.destroyed = true;
			objects.Remove(go);
			foreach(Component c in go.components){
				c.destroyed = true;
			}
			foreach(Transform t in go.transform.children){
				Remove(t.gameObject);
			}
		}

		// a script's method by name, private ones too; what it throws is logged
		internal static void Call(Component c, string method){
			MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			try {
				if(m != null){
					m.Invoke(c, null);
				}
			} catch(TargetInvocationException e){
				Console.WriteLine(e.InnerException);
			}
		}

		// copies the hierarchy into the scene; references inside it point at the copy
		internal static GameObject Clone(GameObject original){
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject copy = CloneTree(original, null, map);
			copy.name = original.name + "(Clone)";
			foreach(Component c in map.Values.OfType<MonoBehaviour>()){
				for(Type t = c.GetType(); t != typeof(Component); t = t.BaseType){
					foreach(FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)){
						object value = f.GetValue(c), mapped;
						if(value != null && map.TryGetValue(value, out mapped)){
							f.SetValue(c, mapped);
						}
					}
				}
			}
			return copy;
		}

		static GameObject CloneTree(GameObject go, Transform parent, Dictionary<object, object> map){
			GameObject copy = new GameObject(go.name);
			copy.tag = go.tag;
			copy.activeSelf = go.activeSelf;
			copy.transform.position = go.transform.position;
			copy.transform.localScale = go.transform.localScale;
			copy.transform.eulerAngles = go.transform.eulerAngles;
			copy.transform.parent = parent;
			map[go] = copy;
			map[go.transform] = copy.transform;
			foreach(Component c in go.components.Where(c => !(c is Transform))){
				Component cc = c.Copy();
				cc.gameObject = copy;
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach(Transform t in go.transform.children){
				CloneTree(t.gameObject, copy.transform, map);
			}
			return copy;
		}
	}
}
