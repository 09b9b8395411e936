// Stand-in for the Unity engine, which does not run here: the objects, components and services that
// the scripts in src/ and the start in example/ call, under Unity's names. Nothing is drawn and there
// is no physics engine: colliders are spheres, rigidbodies move by their velocity. Engine runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

#pragma warning disable CS0660, CS0661
namespace UnityEngine {
	public class Object {
		public string name;
		internal virtual bool destruido => false;
		static bool Vivo(Object o) => (object)o != null && !o.destruido;
		// A destroyed object is false and equal to null, as in Unity.
		public static implicit operator bool(Object o) => Vivo(o);
		public static bool operator ==(Object a, Object b) => Vivo(a) || Vivo(b) ? ReferenceEquals(a, b) : true;
		public static bool operator !=(Object a, Object b) => !(a == b);
		/// <summary>
		/// Only GameObjects can be cloned or destroyed here: a component passed to Instantiate or
		/// Destroy fails the cast, where Unity clones the component's object or removes just that
		/// component.
		/// </summary>
		public static Object Instantiate(Object original) => ((GameObject)original).Clona(null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var g = ((GameObject)original).Clona(null);
			g.transform.position = position;
			g.transform.rotation = rotation;
			return g;
		}
		public static void Destroy(Object obj, float t = 0) => Engine.destruir.Add(((GameObject)obj, Time.time + t));
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool active = true;
		public Transform transform;
		internal List<Component> componentes = new List<Component>();
		internal bool destruida;
		internal override bool destruido => destruida;
		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.scene.Add(this);
		}
		public void SetActive(bool value) => active = value;
		public bool activeInHierarchy => active && (!transform.parent || transform.parent.gameObject.activeInHierarchy);
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Component GetComponent(string type) => componentes.Find(c => c.GetType().Name == type);
		public Component GetComponent(Type type) => componentes.Find(type.IsInstanceOfType);
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			componentes.Add(c);
			// Awake runs at once even on an inactive object, where Unity waits until the object is
			// activated.
			c.Llama("Awake");
			return c;
		}
		// Calls the method, public or private, on every script of the object.
		public void SendMessage(string methodName, object value = null) {
			// A method that no script has is skipped silently, where Unity's default SendMessage
			// logs an error for a message with no receiver.
			foreach (var c in componentes.ToArray())
				c.Llama(methodName, value);
		}
		public static GameObject Find(string name) => Engine.scene.Find(g => g.name == name && g.activeInHierarchy);

		internal GameObject Clona(Transform padre) {
			var g = new GameObject(padre ? name : name + "(Clone)") { tag = tag, active = active };
			g.transform.Cuelga(padre);
			g.transform.localPosition = transform.localPosition;
			g.transform.localRotation = transform.localRotation;
			g.transform.localScale = transform.localScale;
			foreach (var c in componentes.Where(c => !(c is Transform))) {
				// Fields are copied as they are: references to the original's children are not
				// redirected to the clone's, as Unity's Instantiate does, and a script copied
				// after its Start keeps iniciado set, so its Start does not run again.
				var copia = c.Copia();
				copia.gameObject = g;
				g.componentes.Add(copia);
			}
			foreach (var h in transform.hijos)
				h.gameObject.Clona(g.transform);
			foreach (var c in g.componentes)
				c.Llama("Awake");
			return g;
		}

		internal void Destruye() {
			destruida = true;
			Engine.scene.Remove(this);
			transform.Cuelga(null);
			foreach (var h in transform.hijos.ToArray())
				h.gameObject.Destruye();
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		internal override bool destruido => gameObject.destruida;
		public Transform transform => gameObject.transform;
		public AudioSource audio => gameObject.GetComponent<AudioSource>();
		public Component GetComponent(string type) => gameObject.GetComponent(type);
		public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
		internal Component Copia() => (Component)MemberwiseClone();
		internal void Llama(string metodo, object valor = null) {
			var m = GetType().GetMethod(metodo, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			m?.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { valor });
		}
	}

	public class MonoBehaviour : Component {
		internal bool iniciado;
		public void StartCoroutine(IEnumerator routine) => Engine.Sigue(this, routine);
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		Transform padre;
		internal List<Transform> hijos = new List<Transform>();
		// Setting the parent keeps the world position and rotation.
		public Transform parent {
			get => padre;
			set {
				var p = position;
				var r = rotation;
				Cuelga(value);
				position = p;
				rotation = r;
			}
		}
		internal void Cuelga(Transform t) {
			padre?.hijos.Remove(this);
			padre = t;
			t?.hijos.Add(this);
		}
		public Vector3 position {
			// Parent scale is ignored, unlike Unity, which applies the parent's scale to local
			// positions.
			get => padre ? padre.position + padre.rotation * localPosition : localPosition;
			set => localPosition = padre ? Quaternion.Inverse(padre.rotation) * (value - padre.position) : value;
		}
		public Quaternion rotation {
			get => padre ? padre.rotation * localRotation : localRotation;
			set => localRotation = padre ? Quaternion.Inverse(padre.rotation) * value : value;
		}
		public Vector3 forward => rotation * Vector3.forward;
		public void Translate(Vector3 translation) => position += rotation * translation;
		public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation *= Quaternion.Euler(xAngle, yAngle, zAngle);
		public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);
	}

	public class Camera : Component {
		const float tan = 0.57735f; // half of the 60° vertical field of view
		public static Camera main => Engine.scene.Find(g => g.tag == "MainCamera" && g.activeInHierarchy)?.GetComponent<Camera>();
		public static Camera mainCamera => main;
		public Ray ScreenPointToRay(Vector3 position) => new Ray(transform.position, transform.rotation * new Vector3(
			(position.x * 2 / Screen.width - 1) * tan * Screen.width / Screen.height, (position.y * 2 / Screen.height - 1) * tan, 1));
		public Vector3 WorldToScreenPoint(Vector3 position) {
			var p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3((p.x / p.z / tan * Screen.height / Screen.width + 1) * Screen.width / 2, (p.y / p.z / tan + 1) * Screen.height / 2, p.z);
		}
	}

	public class Rigidbody : Component {
		/// <summary>
		/// No gravity is applied: velocity changes only through AddForce or direct writes, where
		/// Unity's rigidbodies fall by default.
		/// </summary>
		public Vector3 velocity;
		public float mass = 1;
		// One physics step of 0.02 s.
		public void AddForce(Vector3 force) => velocity += force * (0.02f / mass);
	}

	public class Collider : Component { }
	public class SphereCollider : Collider { public float radius = 0.5f; }

	public struct RaycastHit {
		public Transform transform;
		public Vector3 point, normal;
		public float distance;
	}

	public static class Physics {
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) => Raycast(ray.origin, ray.direction, out hitInfo, maxDistance);
		// The nearest sphere collider of the active objects that the ray meets from outside.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit { distance = maxDistance };
			direction = direction.normalized;
			foreach (var g in Engine.scene) {
				var c = g.GetComponent<SphereCollider>();
				if (!c || !g.activeInHierarchy)
					continue;
				var o = origin - g.transform.position;
				float b = Vector3.Dot(o, direction), d = b * b - Vector3.Dot(o, o) + c.radius * c.radius;
				float t = -b - (float)Math.Sqrt(d);
				if (d < 0 || t < 0 || t > hitInfo.distance)
					continue;
				hitInfo = new RaycastHit { transform = g.transform, distance = t, point = origin + direction * t };
				hitInfo.normal = (hitInfo.point - g.transform.position).normalized;
			}
			return hitInfo.transform;
		}
	}

	public class AudioClip : Object { }
	public class Sprite : Object { }

	public class AudioSource : Component {
		public float pitch = 1;
		public bool mute;
		public void PlayOneShot(AudioClip clip) {
			if (!mute)
				Debug.Log("sound " + clip.name);
		}
	}

	public enum PlayMode { StopAll }

	public class Animation : Component {
		string clip;
		// A clip that is already playing goes on; another one starts.
		public void Play(string animation, PlayMode mode) {
			if (clip != animation)
				Debug.Log("animation " + animation + " on " + gameObject.name);
			clip = animation;
		}
		public void Stop() => clip = null;
	}

	public class ParticleSystem : Component {
		public float duration = 1;
		public bool loop = true, enableEmission = true;
		// How far the particles reach along the system's forward; at 0 they send no collision messages.
		public float reach;
		float inicio;
		void Awake() => inicio = Time.time;
		public bool isStopped => !loop && Time.time - inicio > duration;
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public static class Time {
		internal static int frames, nivel;
		public static float time => frames / 30f;
		public static float deltaTime => 1 / 30f;
		public static float timeSinceLevelLoad => (frames - nivel) / 30f;
	}

	public enum KeyCode { Escape }

	public static class Input {
		public static Vector3 mousePosition;
		internal static bool down, up, escape;
		public static bool GetMouseButtonDown(int button) => button == 0 && down;
		public static bool GetMouseButtonUp(int button) => button == 0 && up;
		public static bool GetKeyDown(KeyCode key) => key == KeyCode.Escape && escape;
	}

	public static class Screen {
		public const int width = 800, height = 480;
	}

	public static class Application {
		public static void LoadLevel(string name) => Engine.siguiente = name;
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
	}

	// Kept in PlayerPrefs.txt in the working folder.
	public static class PlayerPrefs {
		const string archivo = "PlayerPrefs.txt";
		static Dictionary<string, int> valores;
		static Dictionary<string, int> Valores => valores ??= File.Exists(archivo)
			? File.ReadAllLines(archivo).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => int.Parse(p[1]))
			: new Dictionary<string, int>();
		public static int GetInt(string key) => Valores.TryGetValue(key, out var v) ? v : 0;
		public static void SetInt(string key, int value) => Valores[key] = value;
		public static void Save() => File.WriteAllLines(archivo, Valores.Select(p => p.Key + "\t" + p.Value));
	}

	// The engine's own part on this stand-in: the scene, the levels that the start registers, and the
	// frames, fixed at 30 a second.
	public static class Engine {
		public static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
		public static readonly List<GameObject> scene = new List<GameObject>();
		internal static List<(GameObject g, float t)> destruir = new List<(GameObject, float)>();
		static List<(MonoBehaviour m, IEnumerator e, float t)> rutinas = new List<(MonoBehaviour, IEnumerator, float)>();
		internal static string siguiente;

		// A prefab stays outside the scene: it is not found, updated or hit until instantiated.
		public static GameObject Prefab(GameObject g) {
			scene.Remove(g);
			foreach (var h in g.transform.hijos)
				Prefab(h.gameObject);
			return g;
		}

		public static void Load(string level) {
			foreach (var g in scene.ToArray())
				g.Destruye();
			destruir.Clear();
			rutinas.Clear();
			Time.nivel = Time.frames;
			Debug.Log("level " + level);
			levels[level]();
		}

		internal static void Sigue(MonoBehaviour m, IEnumerator e) {
			if (e.MoveNext())
				rutinas.Add((m, e, Time.time + (e.Current is WaitForSeconds w ? w.seconds : 0.001f)));
		}

		// One frame, with the mouse button pressed or released, or Escape down, for that frame only.
		public static void Frame(bool press = false, bool release = false, bool escape = false) {
			Input.down = press;
			Input.up = release;
			Input.escape = escape;
			Time.frames++;
			foreach (var g in Activos())
				if (g.rigidbody)
					g.transform.position += g.rigidbody.velocity * Time.deltaTime;
			var scripts = Activos().SelectMany(g => g.componentes.OfType<MonoBehaviour>()).ToList();
			foreach (var s in scripts.Where(s => !s.iniciado && s.gameObject.activeInHierarchy)) {
				s.iniciado = true;
				s.Llama("Start");
			}
			foreach (var s in scripts)
				if (s.iniciado && s.gameObject.activeInHierarchy)
					s.Llama("Update");
			// A routine is dropped only when its script is destroyed; it goes on while its object
			// is inactive, where Unity stops the coroutines of a deactivated object.
			foreach (var r in rutinas.ToArray())
				if (!r.m)
					rutinas.Remove(r);
				else if (Time.time >= r.t) {
					rutinas.Remove(r);
					Sigue(r.m, r.e);
				}
			// The message goes only to the particle system's own object, with the hit object as
			// argument; Unity also sends OnParticleCollision to the object that was hit.
			foreach (var p in Activos().Select(g => g.GetComponent<ParticleSystem>()))
				if (p && p.reach > 0 && p.enableEmission && !p.isStopped &&
					Physics.Raycast(p.transform.position, p.transform.forward, out var hit, p.reach))
					p.SendMessage("OnParticleCollision", hit.transform.gameObject);
			foreach (var d in destruir.ToArray())
				if (Time.time >= d.t) {
					destruir.Remove(d);
					d.g.Destruye();
				}
			Input.down = Input.up = Input.escape = false;
			if (siguiente != null) {
				var nivel = siguiente;
				siguiente = null;
				Load(nivel);
			}
		}

		public static void Run(float seconds) {
			for (int i = 0; i < Math.Round(seconds * 30); i++)
				Frame();
		}

		static List<GameObject> Activos() => scene.FindAll(g => g.activeInHierarchy);
	}
}
