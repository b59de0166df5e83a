/*
 * Mesh effect for uGUI graphics that recolours every vertex with a vertical blend from bottomColor
 * to topColor. ModifyMesh pulls the graphic's vertices as a flat triangle stream and hands them to
 * ModifyVertices. ModifyVertices finds the lowest and highest y, then lerps each colour by the
 * vertex's relative height. The recoloured stream replaces the old mesh.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("UI/Effects/Gradient")]
public class Gradient : BaseMeshEffect
{
	[SerializeField]
	private Color32 topColor = Color.white;

    [SerializeField]
    private Color32 bottomColor = Color.black;

    public override void ModifyMesh(VertexHelper vh)
    {
        if (!IsActive())
        {
            return;
        }
        List<UIVertex> vertexList = new List<UIVertex>();
        vh.GetUIVertexStream(vertexList);
        ModifyVertices(vertexList);
        vh.Clear();
        vh.AddUIVertexTriangleStream(vertexList);
    }

    public void ModifyVertices(List<UIVertex> vertexList)
    {
        if (!IsActive())
        {
            return;
        }
        int count = vertexList.Count;
        if (count > 0)
        {
            // Both bounds start at the first vertex, so the else-if is enough: a later y can't be
            // both a new top and a new bottom.
            float bottomY = vertexList[0].position.y;
            float topY = vertexList[0].position.y;
            for (int i = 1; i < count; i++)
            {
                float y = vertexList[i].position.y;
                if (y > topY)
                {
                    topY = y;
                }
                else if (y < bottomY)
                {
                    bottomY = y;
                }
            }
            float uiElementHeight = topY - bottomY;
            for (int i = 0; i < count; i++)
            {
                UIVertex uiVertex = vertexList[i];
                // The lerp factor is height above the bottom over total height: with bottomY 0 and
                // topY 100, a vertex at y 25 gets t 0.25, a quarter of the way from bottomColor to
                // topColor.
                uiVertex.color = Color32.Lerp(bottomColor, topColor, (uiVertex.position.y - bottomY) / uiElementHeight);
                vertexList[i] = uiVertex;
            }
        }
    }
}
