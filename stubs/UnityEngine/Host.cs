// Stand-in for the Unity player's loop, the host side of the engine: example/ and the tests run
// frames through it. One frame: Start for components not yet started, Update, the coroutines
// whose wait has passed, OnGUI, then the screenshots asked for in the frame.
using System.Collections;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<string> drawing = new List<string>();
        internal static readonly List<string> screenshots = new List<string>();
        internal static (float x, float y)? tap;
        static readonly List<(decimal at, IEnumerator routine)> waiting = new List<(decimal, IEnumerator)>();
        static decimal time;

        /// <summary>What the last frame drew, in order.</summary>
        public static IReadOnlyList<string> Drawing => drawing;

        /// <summary>Moves the clock on by the frame's length, then runs the frame, with a tap at screen pixels x, y or none.</summary>
        public static void Frame(float seconds, (float x, float y)? tapAt = null)
        {
            time += (decimal)seconds;
            tap = tapAt;
            drawing.Clear();
            var behaviours = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (var b in behaviours.Where(b => !b.started))
                if (b.active) { b.started = true; b.Send("Start"); }
            foreach (var b in behaviours) if (b.active && b.started) b.Send("Update");
            foreach (var due in waiting.Where(w => w.at <= time).ToList())
            {
                waiting.Remove(due);
                Step(due.routine);
            }
            foreach (var b in behaviours) if (b.active && b.started) b.Send("OnGUI");
            foreach (var path in screenshots)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllLines(path, drawing);
            }
            screenshots.Clear();
            tap = null;
        }

        internal static void Step(IEnumerator routine)
        {
            if (routine.MoveNext())
                waiting.Add((time + (routine.Current is WaitForSeconds w ? (decimal)w.seconds : 0), routine));
        }

        /// <summary>Unloads the scene: OnDisable for what is active, then every object is destroyed.</summary>
        public static void EndScene()
        {
            foreach (var o in objects.Where(o => o.active).ToList())
                foreach (var c in o.components.ToList()) c.Send("OnDisable");
            foreach (var o in objects)
            {
                o.destroyed = true;
                foreach (var c in o.components) c.destroyed = true;
            }
            objects.Clear();
            waiting.Clear();
        }
    }
}
