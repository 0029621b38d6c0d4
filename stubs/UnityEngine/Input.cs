// Stand-in for the Unity engine: the input that the player sets for each frame,
// and raycasts against box colliders.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public enum KeyCode { None, Escape }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	public class Input {
		public static Vector3 mousePosition;//pixels, origin bottom-left
		public static bool[] mouseHeld = new bool[3];
		public static bool[] mouseDown = new bool[3];//pressed this frame
		public static bool[] mouseUp = new bool[3];//released this frame
		public static List<KeyCode> keysDown = new List<KeyCode>();
		public static Touch[] touches = new Touch[0];

		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch(int index){
			return touches[index];
		}
		public static bool GetKeyDown(KeyCode key){
			return keysDown.Contains(key);
		}
		public static bool GetMouseButton(int button){
			return mouseHeld[button];
		}
		public static bool GetMouseButtonDown(int button){
			return mouseDown[button];
		}
		public static bool GetMouseButtonUp(int button){
			return mouseUp[button];
		}
	}

	public class Physics {
		// every active object whose box (size times localScale) holds the ray's x, y; rotation ignored
		public static RaycastHit[] RaycastAll(Ray ray, float distance){
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach(GameObject go in Engine.objects.ToArray()){
				BoxCollider box = go.GetComponent<BoxCollider>();
				Vector3 p = go.transform.position, s = go.transform.localScale;
				if(box != null && go.activeInHierarchy && Math.Abs(ray.origin.x - p.x) <= box.size.x * s.x / 2 && Math.Abs(ray.origin.y - p.y) <= box.size.y * s.y / 2){
					hits.Add(new RaycastHit { collider = box, point = new Vector3(ray.origin.x, ray.origin.y, p.z) });
				}
			}
			return hits.ToArray();
		}
	}
}
