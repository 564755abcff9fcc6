// Stand-in for the Unity engine: only what the scripts and the example call. It renders nothing;
// GameObject.AddComponent sends Awake as the engine does, Resources reads text files beside the
// program, and PlayerPrefs keeps its values in a file there.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Marks a behaviour that also runs in the editor
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute
    {
    }

    /// <summary>
    /// A 2D vector
    /// </summary>
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator /(Vector2 v, float d)
        {
            return new Vector2(v.x / d, v.y / d);
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }
    }

    /// <summary>
    /// A 3D vector
    /// </summary>
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 one { get { return new Vector3(1, 1, 1); } }

        public static Vector3 operator *(Vector3 v, float d)
        {
            return new Vector3(v.x * d, v.y * d, v.z * d);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }
    }

    /// <summary>
    /// Math helpers
    /// </summary>
    public static class Mathf
    {
        public static float Max(float a, float b)
        {
            return a > b ? a : b;
        }

        public static int Clamp(int value, int min, int max)
        {
            if (value < min)
            {
                return min;
            }
            return value > max ? max : value;
        }
    }

    /// <summary>
    /// An object of the scene that holds components
    /// </summary>
    public class GameObject
    {
        private readonly List<Component> mComponents = new List<Component>();

        public GameObject()
        {
            AddComponent<Transform>();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            // A RectTransform takes the place of the plain Transform.
            if (component is Transform)
            {
                mComponents.RemoveAll(c => c is Transform);
            }
            mComponents.Add(component);
            MethodInfo awake = component.GetType().GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (awake != null)
            {
                awake.Invoke(component, null);
            }
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return mComponents.OfType<T>().FirstOrDefault();
        }
    }

    /// <summary>
    /// A part of a GameObject
    /// </summary>
    public class Component
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.GetComponent<Transform>(); } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    /// <summary>
    /// Base of the scripts
    /// </summary>
    public class MonoBehaviour : Component
    {
    }

    /// <summary>
    /// Position and scale of a GameObject
    /// </summary>
    public class Transform : Component
    {
        public Vector3 localScale = Vector3.one;
    }

    /// <summary>
    /// Transform of a UI element
    /// </summary>
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    /// <summary>
    /// A UI canvas
    /// </summary>
    public class Canvas : Component
    {
        public Camera worldCamera;
    }

    /// <summary>
    /// An orthographic camera at the origin
    /// </summary>
    public class Camera : Component
    {
        public float orthographicSize = 5;
        public float aspect = 1;

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            return new Vector3((position.x - 0.5f) * 2 * orthographicSize * aspect, (position.y - 0.5f) * 2 * orthographicSize, position.z);
        }
    }

    /// <summary>
    /// A text resource
    /// </summary>
    public class TextAsset
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; private set; }
    }

    /// <summary>
    /// Loads resources from the Resources folder beside the program
    /// </summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : class
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) as T : null;
        }
    }

    /// <summary>
    /// Saved int values, kept in a file beside the program
    /// </summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, int> sValues;

        private static string FilePath { get { return Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"); } }

        private static Dictionary<string, int> Values
        {
            get
            {
                if (sValues == null)
                {
                    sValues = new Dictionary<string, int>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            string[] pair = line.Split('\t');
                            sValues[pair[0]] = int.Parse(pair[1], CultureInfo.InvariantCulture);
                        }
                    }
                }
                return sValues;
            }
        }

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return Values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static void Save()
        {
            File.WriteAllLines(FilePath, Values.Select(p => p.Key + "\t" + p.Value.ToString(CultureInfo.InvariantCulture)));
        }
    }
}
