// Stand-in for the Unity engine: objects, game objects and their components.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {
		public virtual string name { get; set; }
		internal bool destroyed;

		public static Object Instantiate(Object original){
			return Engine.Clone((GameObject)original);
		}

		// removed at the end of the frame
		public static void Destroy(Object obj){
			if((object)obj != null){
				Engine.destroyList.Add((GameObject)obj);
			}
		}

		// a destroyed object equals null, as in Unity
		public static bool operator ==(Object a, Object b){
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : (object)a == (object)b;
		}
		public static bool operator !=(Object a, Object b){
			return !(a == b);
		}
		public override bool Equals(object o){
			return o is Object && this == (Object)o;
		}
		public override int GetHashCode(){
			return base.GetHashCode();
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		public bool activeSelf = true;
		internal List<Component> components = new List<Component>();

		// a new object lives in the current scene
		public GameObject(string name){
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}
		public T[] GetComponents<T>() where T : Component {
			return components.OfType<T>().ToArray();
		}
		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}
		/// <summary>
		/// Only the flag changes here; Unity also calls OnEnable or OnDisable on the object's
		/// scripts.
		/// </summary>
		public void SetActive(bool value){
			activeSelf = value;
		}

		// calls the method of that name on each script of the object
		public void SendMessage(string methodName){
			foreach(MonoBehaviour b in GetComponents<MonoBehaviour>()){
				Engine.Call(b, methodName);
			}
		}

		// a name, or a path such as "TopUpDialog/Btn_getZFB/Button"; active objects only
		public static GameObject Find(string name){
			string[] names = name.Split('/');
			foreach(GameObject go in Engine.objects.ToArray()){
				Transform t = go.name == names[0] ? go.transform : null;
				for(int i = 1; i < names.Length && t != null; i++){
					t = t.FindChild(names[i]);
				}
				if(t != null && t.gameObject.activeInHierarchy){
					return t.gameObject;
				}
			}
			return null;
		}
		public static GameObject FindWithTag(string tag){
			return Engine.objects.FirstOrDefault(go => go.tag == tag && go.activeInHierarchy);
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public AudioSource audio { get { return gameObject.audio; } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}
		internal Component Copy(){
			return (Component)MemberwiseClone();
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	public class BoxCollider : Component {
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class AudioSource : Component {
		public bool loop;
		public bool isPlaying;

		public void Play(){
			isPlaying = true;
		}
		public void Stop(){
			isPlaying = false;
		}
	}

	public class Screen {
		/// <summary>
		/// The screen size is fixed here, whereas Unity reports the real window size.
		/// </summary>
		public static int width = 720;
		public static int height = 1280;
	}

	// orthographic, looking along z
	public class Camera : Component {
		public float orthographicSize = 5;

		public static Camera main {
			get {
				GameObject go = GameObject.FindWithTag("MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}

		/// <summary>
		/// The ray always points along +z and ignores the camera's rotation, while Unity's ray
		/// follows the camera's orientation.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 p){
			float halfW = orthographicSize * Screen.width / Screen.height;
			Vector3 c = transform.position;
			return new Ray(new Vector3(c.x + (p.x * 2 / Screen.width - 1) * halfW, c.y + (p.y * 2 / Screen.height - 1) * orthographicSize, c.z), new Vector3(0, 0, 1));
		}
		public Vector3 WorldToScreenPoint(Vector3 p){
			float halfW = orthographicSize * Screen.width / Screen.height;
			Vector3 c = transform.position;
			return new Vector3(((p.x - c.x) / halfW + 1) * Screen.width / 2, ((p.y - c.y) / orthographicSize + 1) * Screen.height / 2, 0);
		}
	}
}
