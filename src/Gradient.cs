/*
 * Recolours a UI element's mesh as a vertical gradient. ModifyMesh first finds the lowest and
 * highest vertex y. It then sets each vertex colour by its height between those two values, from
 * bottomColor at the lowest to topColor at the highest.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[AddComponentMenu("UI/Effects/Gradient")]
public class Gradient : BaseMeshEffect
{
    public Color32 topColor = Color.white;
    public Color32 bottomColor = Color.black;

    public override void ModifyMesh(VertexHelper helper)
    {
        if (!IsActive() || helper.currentVertCount == 0)
        {
            return;
        }
        List<UIVertex> vertexList = new List<UIVertex>();
        // The bounds come from the expanded triangle stream, while the colouring loop below walks
        // the helper's own vertices by index.
        helper.GetUIVertexStream(vertexList);
        float bottomY = vertexList[0].position.y;
        float topY = vertexList[0].position.y;

        for (int i = 1; i < vertexList.Count; i++)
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

        UIVertex uiVertex = new UIVertex();
        for (int i = 0; i < helper.currentVertCount; i++)
        {
            helper.PopulateUIVertex(ref uiVertex, i);
            // The fraction is the vertex's height above bottomY divided by the total height; for
            // bottomY -10 and topY 10, a vertex at y 0 gets 0.5, halfway between the two colours.
            uiVertex.color = Color32.Lerp(bottomColor, topColor, (uiVertex.position.y - bottomY) / uiElementHeight);
            helper.SetUIVertex(uiVertex, i);
        }
    }
}
