// Stand-in for the Unity engine: vectors, colours, rectangles, rays and random numbers.
namespace UnityEngine {

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y){
			this.x = x;
			this.y = y;
		}
		public static implicit operator Vector3(Vector2 v){
			return new Vector3(v.x, v.y, 0);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z){
			this.x = x;
			this.y = y;
			this.z = z;
		}
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 down { get { return new Vector3(0, -1, 0); } }
		public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }

		public static Vector3 operator +(Vector3 a, Vector3 b){
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}
		public static Vector3 operator -(Vector3 a, Vector3 b){
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}
		public static Vector3 operator -(Vector3 a){
			return new Vector3(-a.x, -a.y, -a.z);
		}
		public static Vector3 operator *(Vector3 a, float d){
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a){
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height){
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public struct Ray {
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction){
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit {
		public BoxCollider collider;
		public Vector3 point;
	}

	public class Mathf {
		public static float Pow(float f, float p){
			return (float)System.Math.Pow(f, p);
		}
	}

	public class Random {
		static System.Random random = new System.Random();

		// max excluded
		public static int Range(int min, int max){
			return random.Next(min, max);
		}
		// both ends included
		public static float Range(float min, float max){
			// Only 1,000,001 evenly spaced values between min and max can come out here, unlike
			// Unity, whose float Range is not limited to such a grid.
			return min + (max - min) * random.Next(0, 1000001) / 1000000f;
		}
	}
}
