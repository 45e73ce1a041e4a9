// A plain stand-in for the Unity engine's objects and components: no physics, no drawing, no hierarchy maths.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // Copies the component's object with its children and loads the copy; src/ passes Transforms.
        public static Object Instantiate(Object original)
        {
            // Only components are accepted here: a GameObject fails this cast, unlike Unity, which
            // clones it.
            var source = ((Component)original).gameObject;
            var clone = Copy(source, null);
            clone.name = source.name + "(Clone)";
            Host.Load(clone);
            return clone.components[source.components.IndexOf((Component)original)];
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var clone = (Component)Instantiate(original);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone;
        }

        static GameObject Copy(GameObject source, Transform parent)
        {
            var clone = new GameObject(source.name);
            clone.components = source.components.Select(c => (Component)c.MemberwiseClone()).ToList();
            foreach (var c in clone.components)
            {
                c.gameObject = clone;
                if (c is Renderer r) r.material = (Material)r.material?.MemberwiseClone();
            }
            clone.transform.children = new List<Transform>();
            clone.transform.parent = parent;
            foreach (var child in source.transform.children) Copy(child.gameObject, clone.transform);
            return clone;
        }

        public static void Destroy(Object obj)
        {
            // Only GameObjects are accepted here: a component fails this cast, unlike Unity, which
            // removes just that component.
            var g = (GameObject)obj;
            Host.destroyed.Add(g);
            foreach (var child in g.transform.children) Destroy(child.gameObject);
        }
    }

    public class GameObject : Object
    {
        public List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);
        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

        public static GameObject Find(string name) => Host.loaded.FirstOrDefault(g => g.name == name);

        // Calls the named method with the value on each script of this object that has one.
        public void SendMessage(string method, object value = null)
        {
            foreach (var script in components.OfType<MonoBehaviour>())
            {
                // Only public methods are found and a missing one is skipped, whereas Unity also
                // calls non-public ones and by default logs an error when nothing receives the
                // message.
                var m = script.GetType().GetMethod(method);
                m?.Invoke(script, m.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public Renderer renderer => gameObject.GetComponent<Renderer>();
        public AudioSource audio => gameObject.GetComponent<AudioSource>();
        public Animation animation => gameObject.GetComponent<Animation>();
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public void SendMessage(string method, object value) => gameObject.SendMessage(method, value);
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
    }

    public enum Space { Self }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation;
        public List<Transform> children = new List<Transform>();
        Transform parentTransform;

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

        /// <summary>
        /// Space.Self is ignored: the shift is on world axes, unlike Unity, which turns it by the
        /// object's rotation.
        /// </summary>
        public void Translate(Vector3 translation, Space relativeTo) => position = position + translation;
    }

    public class Texture : Object { }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public AudioClip played;

        public void Play() => played = clip;
    }

    public class AnimationClip : Object
    {
        // The names of the methods that the clip's events call.
        public List<string> events = new List<string>();
    }

    public class Animation : Component
    {
        public List<AnimationClip> clips = new List<AnimationClip>();
        public AnimationClip played;

        public void Play(string animation)
        {
            played = clips.First(c => c.name == animation);
            // All events fire at once here rather than at their times in the clip.
            foreach (var method in played.events) gameObject.SendMessage(method);
        }
    }
}
