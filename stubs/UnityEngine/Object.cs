// Stand-in for Unity's engine (not Unity itself): objects, components and the scene hierarchy.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal static int lastId;
        internal int id = ++lastId;

        public virtual string name { get; set; }

        /// <summary>False once destroyed: such an object then compares equal to null.</summary>
        internal virtual bool alive => true;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || !a.alive;
            bool bNull = b is null || !b.alive;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => !(o is null) && o.alive;

        /// <summary>
        /// Destroying a component here destroys its whole GameObject, while Unity's Destroy on a
        /// component removes only that component.
        /// </summary>
        public static void Destroy(Object obj, float t = 0) => Engine.Destroy(obj as GameObject ?? (obj as Component)?.gameObject, t);

        /// <summary>
        /// Only a GameObject can be copied here: passing a component throws on the cast, whereas
        /// Unity clones the component's object and returns the new component.
        /// </summary>
        public static Object Instantiate(Object original) => Engine.Instantiate((GameObject)original);

        public static void DontDestroyOnLoad(Object target) => (target as GameObject ?? ((Component)target).gameObject).keep = true;
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true, destroyed, template, keep;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            template = Engine.templating;
            if (!template)
            {
                Engine.Roots.Add(this);
            }
        }

        public Transform transform { get; }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal override bool alive => !destroyed;

        public void SetActive(bool value)
        {
            if (activeSelf == value)
            {
                return;
            }
            activeSelf = value;
            if (value)
            {
                Engine.Wake(this);
            }
            else
            {
                Engine.StopInactiveRoutines();
            }
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component => (T)Engine.Add(this, typeof(T));

        /// <summary>"A/B" walks down from the root A; only active objects are seen.</summary>
        public static GameObject Find(string path)
        {
            // A path without '/' matches only root objects here, while Unity's Find looks for an
            // active object of that name at any depth.
            string[] names = path.Split('/');
            GameObject found = Engine.Roots.FirstOrDefault(r => r.name == names[0] && r.activeSelf);
            foreach (string name in names.Skip(1))
            {
                found = found?.transform.children.Select(t => t.gameObject).FirstOrDefault(g => g.name == name && g.activeSelf);
            }
            return found;
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        internal override bool alive => gameObject != null && !gameObject.destroyed;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>The same fields under a new identity.</summary>
        internal Component Copy()
        {
            var copy = (Component)MemberwiseClone();
            copy.id = ++lastId;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(string methodName) => Engine.StartRoutine(this, methodName);

        public void StopCoroutine(string methodName) => Engine.StopRoutine(this, methodName);

        public void Invoke(string methodName, float time) => Engine.Invoke(this, methodName, time);
    }

    public enum Space
    {
        Self
    }

    /// <summary>Positions are world positions; a parent's move does not carry its children.</summary>
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 position { get; set; }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                if (parentTransform != null)
                {
                    parentTransform.children.Remove(this);
                }
                else
                {
                    Engine.Roots.Remove(gameObject);
                }
                parentTransform = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
                else if (!gameObject.template)
                {
                    Engine.Roots.Add(gameObject);
                }
            }
        }

        public void Translate(Vector3 translation, Space relativeTo = Space.Self) => position += translation;

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }
}
