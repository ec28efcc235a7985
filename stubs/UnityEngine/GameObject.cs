// Stands in for the Unity engine: scene objects, their components and the transform.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Has AddComponent add the named component first when the object lacks one.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent : Attribute
    {
        public Type type;

        public RequireComponent(Type type)
        {
            this.type = type;
        }
    }

    /// <summary>
    /// An object of the scene: a name, a tag, a layer and its components, the first its Transform.
    /// </summary>
    public class GameObject
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        public string name;
        public string tag = "Untagged";
        public int layer;
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        public GameObject gameObject => this;
        public Animation animation => GetComponent<Animation>();
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            foreach (RequireComponent required in typeof(T).GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (!components.Any(required.type.IsInstanceOfType))
                {
                    Attach((Component)Activator.CreateInstance(required.type));
                }
            }
            return (T)Attach(new T());
        }

        Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public static GameObject Find(string name) => scene.FirstOrDefault(g => g.activeSelf && g.name == name);
        public static GameObject[] FindGameObjectsWithTag(string tag) => scene.Where(g => g.activeSelf && g.tag == tag).ToArray();
    }

    /// <summary>
    /// A part of a GameObject; name and tag are its object's.
    /// </summary>
    public class Component
    {
        public GameObject gameObject;
        public string name => gameObject.name;
        public string tag => gameObject.tag;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    /// <summary>
    /// A component that can be switched off.
    /// </summary>
    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    /// <summary>
    /// A script: Engine.Frame calls its Start, Update and OnTriggerEnter by name.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool started;
    }

    /// <summary>
    /// Position in the world, children following their parent, and a turn about the vertical axis.
    /// </summary>
    public class Transform : Component
    {
        Vector3 localPosition;
        float localYaw;
        Transform parentTransform;
        List<Transform> children = new List<Transform>();

        float yaw => localYaw + (parentTransform == null ? 0 : parentTransform.yaw);

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.TransformDirection(localPosition); }
            set { localPosition = parentTransform == null ? value : Turn(value - parentTransform.position, -parentTransform.yaw); }
        }

        // Keeps the world position and heading, as the engine does.
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                float heading = yaw;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
                localYaw = heading - (value == null ? 0 : value.yaw);
            }
        }

        public Transform GetChild(int index) => children[index];
        public void Rotate(float x, float y, float z) => localYaw += y;
        public Vector3 TransformDirection(Vector3 direction) => Turn(direction, yaw);

        public void LookAt(Transform target)
        {
            Vector3 toward = target.position - position;
            localYaw += (float)(Math.Atan2(toward.x, toward.z) * 180 / Math.PI) - yaw;
        }

        static Vector3 Turn(Vector3 v, float degrees)
        {
            float cos = (float)Math.Cos(degrees * Math.PI / 180), sin = (float)Math.Sin(degrees * Math.PI / 180);
            return new Vector3(v.x * cos + v.z * sin, v.y, v.z * cos - v.x * sin);
        }
    }

    /// <summary>
    /// Plays one clip at a time and keeps each clip's state.
    /// </summary>
    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        // The clip now playing, null before the first.
        public string playing { get; private set; }
        public AnimationState this[string clip] => states.TryGetValue(clip, out AnimationState state) ? state : states[clip] = new AnimationState();
        public void Play(string clip) => playing = clip;
        public void CrossFade(string clip) => playing = clip;
        public bool IsPlaying(string clip) => playing == clip;
    }

    /// <summary>
    /// One clip's playback speed.
    /// </summary>
    public class AnimationState
    {
        public float speed = 1f;
    }

    /// <summary>
    /// An orthographic HUD camera, one world unit a pixel.
    /// </summary>
    public class Camera : Behaviour
    {
        public Ray ScreenPointToRay(Vector3 point) => new Ray(transform.position + transform.TransformDirection(new Vector3(point.x, point.y, 0)), transform.TransformDirection(Vector3.forward));
    }
}
