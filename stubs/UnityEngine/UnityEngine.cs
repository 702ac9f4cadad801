// Stand-in for the Unity engine, which can't run here. It holds only the members that the game's
// code, the example and the tests call: objects, components, the hierarchy, meshes, the frame
// clock, the log and Resources. The host (the example, a test) plays the engine's part.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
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

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2})", x, y, z);
        }
    }

    /// <summary>
    /// The frame clock in seconds; the host advances it.
    /// </summary>
    public static class Time
    {
        public static float time;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class Object
    {
        private string m_strName;

        public virtual string name
        {
            get { return m_strName; }
            set { m_strName = value; }
        }

        /// <summary>
        /// Copies a GameObject with its components and its child hierarchy; the copy's root is
        /// named "name(Clone)", its children keep their names.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            GameObject copy = ((GameObject)original).Copy();
            copy.name = original.name + "(Clone)";
            return copy;
        }

        /// <summary>
        /// Takes a GameObject out of the hierarchy it hangs in.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject gameObject = obj as GameObject;
            if (gameObject != null)
            {
                gameObject.transform.parent = null;
            }
        }
    }

    public class GameObject : Object
    {
        private List<Component> m_listComponent = new List<Component>();
        private bool m_bActive = true;
        private Transform m_trsfrm;

        public GameObject(string name)
        {
            this.name = name;
            m_trsfrm = new Transform();
            m_trsfrm.gameObject = this;
        }

        public Transform transform
        {
            get { return m_trsfrm; }
        }

        public bool activeSelf
        {
            get { return m_bActive; }
        }

        public void SetActive(bool value)
        {
            m_bActive = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            m_listComponent.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in m_listComponent)
            {
                if (component is T)
                {
                    return (T)component;
                }
            }
            return null;
        }

        internal GameObject Copy()
        {
            GameObject copy = new GameObject(name);
            copy.m_bActive = m_bActive;
            foreach (Component component in m_listComponent)
            {
                copy.m_listComponent.Add(component.CopyTo(copy));
            }
            foreach (Transform child in m_trsfrm.m_listChild)
            {
                child.gameObject.Copy().transform.parent = copy.transform;
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        internal Component CopyTo(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class Transform : Component
    {
        internal List<Transform> m_listChild = new List<Transform>();
        private Transform m_trsfrmParent;

        public Transform parent
        {
            get { return m_trsfrmParent; }
            set
            {
                if (m_trsfrmParent != null)
                {
                    m_trsfrmParent.m_listChild.Remove(this);
                }
                m_trsfrmParent = value;
                if (value != null)
                {
                    value.m_listChild.Add(this);
                }
            }
        }

        /// <summary>
        /// The direct child of that name, or null.
        /// </summary>
        public Transform FindChild(string name)
        {
            foreach (Transform child in m_listChild)
            {
                if (child.name == name)
                {
                    return child;
                }
            }
            return null;
        }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices;
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
    }

    /// <summary>
    /// Unity loads the prefab built from Assets/Resources/path; here the host places it with Add.
    /// </summary>
    public static class Resources
    {
        private static Dictionary<string, Object> m_dictObject = new Dictionary<string, Object>();

        public static void Add(string path, Object obj)
        {
            m_dictObject[path] = obj;
        }

        public static Object Load(string path)
        {
            Object obj;
            m_dictObject.TryGetValue(path, out obj);
            return obj;
        }
    }
}
