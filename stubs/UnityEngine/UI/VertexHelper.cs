// Stand-in for Unity's UnityEngine.UI.VertexHelper, BaseMeshEffect and UnityEngine.UIVertex: a UI mesh and its modifiers.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
    }
}

namespace UnityEngine.UI
{
    // Indexed vertex list of a UI mesh.
    public class VertexHelper
    {
        private readonly List<UIVertex> m_Verts = new List<UIVertex>();
        private readonly List<int> m_Indices = new List<int>();

        public void Clear()
        {
            m_Verts.Clear();
            m_Indices.Clear();
        }

        // Writes the mesh out as a triangle stream: three vertices per triangle, shared vertices repeated.
        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            for (int i = 0; i < m_Indices.Count; i++)
                stream.Add(m_Verts[m_Indices[i]]);
        }

        // Replaces the mesh with a triangle stream, each group of three vertices making one triangle.
        public void AddUIVertexTriangleStream(List<UIVertex> verts)
        {
            if (verts == null)
                return;
            m_Verts.Clear();
            m_Indices.Clear();
            m_Verts.AddRange(verts);
            for (int i = 0; i < verts.Count; i++)
                m_Indices.Add(i);
        }
    }

    public interface IMeshModifier
    {
    }

    public abstract class BaseMeshEffect : UIBehaviour, IMeshModifier
    {
        public abstract void ModifyMesh(VertexHelper vh);
    }
}
