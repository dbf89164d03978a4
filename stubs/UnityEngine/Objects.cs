// Stand-in for the Unity engine: game objects, their components and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Only a null reference gives false here; Unity also gives false for an object that has
        /// been destroyed.
        /// </summary>
        public static implicit operator bool(Object o) => (object)o != null;

        public static Object Instantiate(Object original) => ((GameObject)original).Copy(original.name + "(Clone)");

        /// <summary>
        /// The object is removed at once, and only game objects are accepted; Unity defers
        /// destruction to the end of the frame and also destroys single components.
        /// </summary>
        public static void Destroy(Object o)
        {
            var g = (GameObject)o;
            g.transform.parent = null;
            g.Remove();
        }

        public static void DontDestroyOnLoad(Object o) => ((GameObject)o).kept = true;

        public static Object[] FindObjectsOfType(Type type) =>
            GameObject.scene.Where(g => g.active).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene, kept;
        public bool active = true;
        public Transform transform { get; }

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            if (this.inScene = inScene) scene.Add(this);
        }

        /// <summary>
        /// The name must match exactly here, while Unity also accepts a slash-separated path.
        /// </summary>
        public static GameObject Find(string name) => scene.FirstOrDefault(g => g.active && g.name == name);

        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

        internal Component Add(Component c)
        {
            c.gameObject = this;
            c.awoken = c.started = false;
            components.Add(c);
            return c;
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public GUIText guiText => (GUIText)GetComponent(typeof(GUIText));
        public GUITexture guiTexture => (GUITexture)GetComponent(typeof(GUITexture));
        public Collider collider => (Collider)GetComponent(typeof(Collider));
        public Rigidbody rigidbody => (Rigidbody)GetComponent(typeof(Rigidbody));

        public void SetActiveRecursively(bool state)
        {
            active = state;
            foreach (Transform child in transform) child.gameObject.SetActiveRecursively(state);
        }

        public void BroadcastMessage(string methodName)
        {
            if (!Send(methodName)) Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }

        bool Send(string methodName)
        {
            bool received = false;
            foreach (var c in components.ToArray()) received |= Engine.Call(c, methodName, out _);
            foreach (Transform child in transform) received |= child.gameObject.Send(methodName);
            return received;
        }

        internal GameObject Copy(string copyName)
        {
            var copy = new GameObject(copyName) { active = active };
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            foreach (var c in components.Where(c => !(c is Transform))) copy.Add(c.Copy());
            foreach (Transform child in transform) child.gameObject.Copy(child.name).transform.parent = copy.transform;
            return copy;
        }

        internal void Remove()
        {
            inScene = false;
            scene.Remove(this);
            foreach (Transform child in transform) child.gameObject.Remove();
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Transform transform => gameObject.transform;
        public GUIText guiText => gameObject.guiText;
        public GUITexture guiTexture => gameObject.guiTexture;
        public Collider collider => gameObject.collider;
        public Rigidbody rigidbody => gameObject.rigidbody;
        public AudioSource audio => (AudioSource)GetComponent(typeof(AudioSource));

        public Component GetComponent(Type type) => gameObject.GetComponent(type);

        internal Component Copy() => (Component)MemberwiseClone();
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine_Auto(IEnumerator routine) => Engine.Run(this, routine);

        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 position
        {
            // Only the parent's position is added here, so its rotation and scale are ignored,
            // unlike Unity's world position.
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public Transform FindChild(string name) => children.FirstOrDefault(c => c.name == name);

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }
}
