// Stand-in for the Unity engine: world positions, a child moving with its parent;
// rotation is kept as angles only.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public enum Space { World, Self }

	public class Transform : Component {
		Vector3 pos;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 eulerAngles;

		public Vector3 position {
			get { return pos; }
			set { Move(value - pos); }
		}
		void Move(Vector3 d){
			pos = pos + d;
			foreach(Transform t in children){
				t.Move(d);
			}
		}

		public Transform parent {
			get { return parentTransform; }
			set {
				if(parentTransform != null){
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if(value != null){
					value.children.Add(this);
				}
			}
		}
		public Transform GetChild(int index){
			return children[index];
		}
		public int GetChildCount(){
			return children.Count;
		}
		public Transform FindChild(string name){
			return children.Find(t => t.name == name);
		}

		public void Rotate(Vector3 angles){
			eulerAngles = eulerAngles + angles;
		}
		/// <summary>
		/// relativeTo is ignored and the angles are simply added.
		/// </summary>
		public void Rotate(Vector3 angles, Space relativeTo){
			Rotate(angles);
		}
		public void Translate(Vector3 translation){
			position = pos + translation;
		}
		/// <summary>
		/// relativeTo is ignored, so Space.Self moves along world axes, unlike Unity, which uses
		/// the object's rotation.
		/// </summary>
		public void Translate(Vector3 translation, Space relativeTo){
			Translate(translation);
		}

		// turns the object and its children around point, axis being a unit vector
		public void RotateAround(Vector3 point, Vector3 axis, float angle){
			float c = (float)Math.Cos(angle * Math.PI / 180), s = (float)Math.Sin(angle * Math.PI / 180);
			Vector3 v = pos - point, k = axis;
			Vector3 kxv = new Vector3(k.y * v.z - k.z * v.y, k.z * v.x - k.x * v.z, k.x * v.y - k.y * v.x);
			float kv = k.x * v.x + k.y * v.y + k.z * v.z;
			pos = point + v * c + kxv * s + k * (kv * (1 - c));
			Rotate(axis * angle);
			foreach(Transform t in children){
				t.RotateAround(point, axis, angle);
			}
		}
	}
}
