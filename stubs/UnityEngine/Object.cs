// Stand-in for the Unity engine's object model (there is no Unity here): objects, components and
// the scripts' messages, found by name as the engine finds them. Plain, with the members the
// game's scripts call and no more.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>False for null and for destroyed objects, as in the engine.</summary>
        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        /// <summary>Finds only components of active objects.</summary>
        public static Object FindObjectOfType(Type type) =>
            Host.objects.Where(o => o.active).SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);

        /// <summary>Errors on a null target, as the engine does; here ending the scene ends the run, so every object goes with it.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            if (!target) throw new ArgumentNullException(nameof(target));
        }
    }

    public class Component : Object
    {
        internal GameObject gameObject;

        public Transform transform => gameObject.GetComponent<Transform>();

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal bool active => gameObject.active && !destroyed;

        /// <summary>Calls the message the component's class declares under that name, private ones too.</summary>
        internal void Send(string message) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
    }

    public class Transform : Component { }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>Runs the named coroutine at once up to its first yield.</summary>
        public void StartCoroutine(string methodName)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            Host.Step((IEnumerator)method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null));
        }

        public static void print(object message) => Console.WriteLine(message);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;

        public GameObject()
        {
            name = "New Game Object";
            Host.objects.Add(this);
            AddComponent(typeof(Transform));
        }

        public AudioSource audio => GetComponent<AudioSource>();

        internal T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>On an active object the new component is enabled at once; it starts on the next frame.</summary>
        public Component AddComponent(Type componentType)
        {
            var component = (Component)Activator.CreateInstance(componentType);
            component.gameObject = this;
            components.Add(component);
            if (active) component.Send("OnEnable");
            return component;
        }

        public void SetActive(bool value)
        {
            if (value == active) return;
            active = value;
            foreach (var component in components.ToList()) component.Send(value ? "OnEnable" : "OnDisable");
        }
    }

    public class AudioSource : Behaviour
    {
        public void Play() => Console.WriteLine($"sound {gameObject.name} plays at volume {AudioListener.volume}");
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}
