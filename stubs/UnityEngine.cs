// A stand-in for the Unity engine, which can't run here: only the members that src/Script.cs and
// the example call. The example (example/Program.cs) plays the Unity player's part. There is no
// audio device, so AudioSource.Play() writes a line to the console.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Component
    {
        public GameObject gameObject;

        public T GetComponent<T>() => gameObject.components.OfType<T>().FirstOrDefault();

        //calls the named method, private ones too, on every component of this object
        public void SendMessage(string methodName)
        {
            // A method that no component has is skipped silently here; Unity by default logs an
            // error when a message finds no receiver.
            foreach (var component in gameObject.components)
                component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
        }
    }

    public class MonoBehaviour : Component { }

    public class GameObject
    {
        internal readonly List<Component> components = new List<Component>();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
    }

    public class AudioSource : Component
    {
        public void Play() => System.Console.WriteLine("*** the bell rang ***");
    }

    public class Transform
    {
        public Vector3 position;
        public Transform transform => this;
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public class TextMesh
    {
        public string text = "";
    }

    public static class Mathf
    {
        public static float Ceil(float f) => (float) System.Math.Ceiling(f);
    }

    public static class QualitySettings
    {
        public static int vSyncCount;
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
    }

    public static class Input
    {
        //set by the host each frame: the left button is held, or is released on this frame
        public static bool mouseHeld, mouseReleased;

        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseReleased;
    }
}

namespace UnityEngine.UI
{
    public class Text
    {
        public string text = "";
    }

    public class Toggle
    {
        public bool isOn;
    }

    public class Slider
    {
        public float value;
    }
}
