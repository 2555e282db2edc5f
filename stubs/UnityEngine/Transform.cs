// Stand-in for the Unity engine's Transform and RectTransform: the parent and ordered children of an object,
// its position and rotation kept as given, and the UI rectangle values the game sets.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Place of an object in the hierarchy.</summary>
    public class Transform : Component
    {
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();
        [SerializeField] Vector3 m_Position;
        [SerializeField] Quaternion m_Rotation = Quaternion.identity;

        public Vector3 position { get => m_Position; set => m_Position = value; }
        public Quaternion rotation { get => m_Rotation; set => m_Rotation = value; }

        public Transform parent { get => parentT; set => SetParent(value); }
        public Transform root => parentT is null ? this : parentT.root;
        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            if (index < 0 || index >= children.Count)
                throw new IndexOutOfRangeException("Transform child out of bounds");
            return children[index];
        }

        /// <summary>Moves the object under p (null: to the scene's roots), as its last child.</summary>
        public void SetParent(Transform p)
        {
            if (ReferenceEquals(p, parentT))
                return;
            bool was = owner.activeInHierarchy;
            if (parentT is null)
                Engine.roots.Remove(owner);
            else
                parentT.children.Remove(this);
            parentT = p;
            if (p is null)
                Engine.roots.Add(owner);
            else
                p.children.Add(this);
            owner.Changed(was);
        }

        /// <summary>The child by name, or by a path of names separated by '/'.</summary>
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                t = t.children.Find(c => c.name == part);
                if (t is null)
                    return null;
            }
            return t;
        }

        /// <summary>Hands place, children and values over to a replacing transform.</summary>
        internal void MoveTo(Transform to)
        {
            to.parentT = parentT;
            if (!(parentT is null))
                parentT.children[parentT.children.IndexOf(this)] = to;
            to.children = children;
            foreach (Transform child in children)
                child.parentT = to;
            to.position = position;
            to.rotation = rotation;
            destroyed = true;
        }
    }

    /// <summary>The transform of a UI element.</summary>
    public class RectTransform : Transform
    {
        [SerializeField] Vector3 m_AnchoredPosition3D;
        [SerializeField] Vector2 m_OffsetMin, m_OffsetMax;

        public Vector3 anchoredPosition3D { get => m_AnchoredPosition3D; set => m_AnchoredPosition3D = value; }
        public Vector2 offsetMin { get => m_OffsetMin; set => m_OffsetMin = value; }
        public Vector2 offsetMax { get => m_OffsetMax; set => m_OffsetMax = value; }
    }
}
