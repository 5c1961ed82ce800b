// A stand-in for the Unity engine, not Unity: the objects of a scene, with only the members the scripts call.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    ///<summary>
    /// Base of everything the engine owns; a destroyed object compares equal to null, as in Unity
    ///</summary>
    public class Object
    {
        public string name;

        internal virtual bool Gone { get { return false; } }

        public static bool operator ==(Object a_A, Object a_B)
        {
            bool bANull = a_A is null || a_A.Gone;
            bool bBNull = a_B is null || a_B.Gone;
            return bANull || bBNull ? bANull == bBNull : ReferenceEquals(a_A, a_B);
        }

        public static bool operator !=(Object a_A, Object a_B) { return !(a_A == a_B); }
        public override bool Equals(object a_Other) { return base.Equals(a_Other); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        //Copies the object with its children and components; references inside the copy point at the copies
        public static Object Instantiate(Object a_Original, Vector3 a_v3Position, Quaternion a_Rotation)
        {
            Dictionary<Object, Object> Copies = new Dictionary<Object, Object>();

            foreach (GameObject gOriginal in ((GameObject)a_Original).transform.Hierarchy().Select(t => t.gameObject))
            {
                GameObject gCopy = new GameObject(gOriginal.name);
                gCopy.tag = gOriginal.tag;
                gCopy.m_Components.Clear();
                Copies[gOriginal] = gCopy;

                foreach (Component cOriginal in gOriginal.m_Components)
                {
                    Component cCopy = (Component)cOriginal.MemberwiseClone();
                    gCopy.m_Components.Add(cCopy);
                    Copies[cOriginal] = cCopy;
                }
            }

            foreach (Component cCopy in Copies.Values.OfType<Component>())
            {
                for (System.Type tType = cCopy.GetType(); tType != typeof(Object); tType = tType.BaseType)
                {
                    foreach (FieldInfo Field in tType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        Field.SetValue(cCopy, PointAtCopies(Field.GetValue(cCopy), Copies));
                    }
                }
            }

            GameObject gRoot = (GameObject)Copies[a_Original];
            gRoot.transform.parent = null;
            gRoot.transform.position = a_v3Position;
            gRoot.transform.rotation = a_Rotation;
            return gRoot;
        }

        private static object PointAtCopies(object a_Value, Dictionary<Object, Object> a_Copies)
        {
            if (a_Value is System.Array aOriginal)
            {
                System.Array aCopy = (System.Array)aOriginal.Clone();
                for (int iElement = 0; iElement < aCopy.Length; iElement++)
                {
                    aCopy.SetValue(PointAtCopies(aCopy.GetValue(iElement), a_Copies), iElement);
                }
                return aCopy;
            }

            Object Copy;
            return a_Value is Object && a_Copies.TryGetValue((Object)a_Value, out Copy) ? Copy : a_Value;
        }

        //The object leaves the scene at the end of the frame, with the children still attached to it
        public static void Destroy(Object a_Object)
        {
            ((GameObject)a_Object).m_bDestroyed = true;
        }
    }

    ///<summary>
    /// An object of the scene: a tag, a transform and components
    ///</summary>
    public class GameObject : Object
    {
        public string tag = "Untagged";

        internal List<Component> m_Components = new List<Component>();
        internal bool m_bPrefab;
        internal bool m_bDestroyed;
        internal int m_iEndFrame = int.MaxValue;
        internal bool m_bGone;

        public GameObject(string a_sName)
        {
            name = a_sName;
            AddComponent<Transform>();
            Engine.s_Objects.Add(this);
        }

        internal override bool Gone { get { return m_bGone; } }

        public Transform transform { get { return GetComponent<Transform>(); } }
        public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }

        public T GetComponent<T>() where T : Component
        {
            return (T)m_Components.Find(c => c is T);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T Added = new T();
            Added.name = name;
            Added.m_GameObject = this;
            m_Components.Add(Added);
            return Added;
        }
    }

    ///<summary>
    /// A part of a game object
    ///</summary>
    public class Component : Object
    {
        internal GameObject m_GameObject;

        internal override bool Gone { get { return m_GameObject.Gone; } }

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.transform; } }
        public AudioSource audio { get { return m_GameObject.GetComponent<AudioSource>(); } }
        public Rigidbody2D rigidbody2D { get { return m_GameObject.GetComponent<Rigidbody2D>(); } }
    }

    ///<summary>
    /// A component that can be switched off
    ///</summary>
    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    ///<summary>
    /// Base of the scripts; the engine calls their Start, FixedUpdate, Update and collision methods
    ///</summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool m_bStarted;
    }

    ///<summary>
    /// Position, rotation and parent of an object; moving it moves its children
    ///</summary>
    public class Transform : Component
    {
        private Vector3 m_v3Position;
        private Transform m_Parent;

        public Quaternion rotation;

        public Transform parent
        {
            get { return m_Parent; }
            set { m_Parent = value; }
        }

        public Vector3 position
        {
            get { return m_v3Position; }
            set
            {
                Vector3 v3Shift = value - m_v3Position;
                foreach (Transform Moved in Hierarchy())
                {
                    Moved.m_v3Position = Moved.m_v3Position + v3Shift;
                }
            }
        }

        //This transform and every one under it
        internal List<Transform> Hierarchy()
        {
            List<Transform> Found = new List<Transform> { this };
            for (int iFound = 0; iFound < Found.Count; iFound++)
            {
                Found.AddRange(Engine.s_Objects.Select(g => g.transform).Where(t => ReferenceEquals(t.m_Parent, Found[iFound])));
            }
            return Found;
        }

        //Whether this object or one it hangs under passes the test
        internal bool Under(System.Func<GameObject, bool> a_Test)
        {
            return a_Test(m_GameObject) || (m_Parent is not null && m_Parent.Under(a_Test));
        }
    }
}
