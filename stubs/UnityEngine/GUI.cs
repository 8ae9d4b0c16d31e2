// Stand-in for the Unity engine's immediate-mode GUI, screen and device (there is no Unity and
// no renderer here): drawing records what is drawn, by name, in order; a button answers the
// frame's tap.
namespace UnityEngine
{
    public class Texture : Object { }

    public class Texture2D : Texture { }

    public class GUISkin : Object { }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x; this.y = y; this.width = width; this.height = height;
        }

        internal bool Contains(float px, float py) => px >= x && px < x + width && py >= y && py < y + height;
    }

    public struct Vector3
    {
        public float x, y, z;

        public static Vector3 zero => new Vector3();
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    /// <summary>Keeps translation and scale only: the scripts rotate nothing.</summary>
    public struct Matrix4x4
    {
        internal Vector3 position, scale;

        public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) => new Matrix4x4 { position = pos, scale = s };
    }

    public static class GUI
    {
        public static Matrix4x4 matrix;
        public static GUISkin skin;

        public static void DrawTexture(Rect position, Texture image) => Host.drawing.Add(image.name);

        /// <summary>True in the frame whose tap, in screen pixels mapped back through matrix, falls inside; the first hit uses the tap.</summary>
        public static bool Button(Rect position, string text, string style)
        {
            Host.drawing.Add(style);
            if (Host.tap is not var (x, y)) return false;
            if (!position.Contains((x - matrix.position.x) / matrix.scale.x, (y - matrix.position.y) / matrix.scale.y)) return false;
            Host.tap = null;
            return true;
        }
    }

    public static class Screen
    {
        public static int width, height;
    }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static NetworkReachability internetReachability;
        public static string persistentDataPath;

        /// <summary>A relative path is taken from persistentDataPath; the picture is written at the end of the frame.</summary>
        public static void CaptureScreenshot(string filename) =>
            Host.screenshots.Add(Path.GetFullPath(Path.Combine(persistentDataPath, filename)));
    }

    /// <summary>Kept for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) => ints.GetValueOrDefault(key);

        public static void SetInt(string key, int value) => ints[key] = value;
    }
}
