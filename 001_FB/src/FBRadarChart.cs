/*
 * Draws a three-axis radar chart: a filled triangle fan from a centre point plus a white outline.
 * maxPoints[0] is the centre and maxPoints[1..3] are the axis ends. Refresh places three value
 * points along the axes, stores them in vertexes and marks the graphic dirty. OnPopulateMesh then
 * rebuilds the mesh from those cached points. Until Refresh runs, every vertex is at the origin.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FBRadarChart:Graphic
{
    private Vector3[] vertexes = new Vector3[4];
    public RectTransform[] maxPoints;
    public RectTransform[] startPoints;
    /// <summary>
    /// Each divisor is 1, so values are read directly as fractions of the axis length.
    /// </summary>
    private float[] maxValue = { 1f, 1f, 1f };

    public void Refresh(List<double> values)
    {
        if (maxPoints.Length == 0)
        {
            return;
        }
        // Needs at least three values; any beyond the third are ignored.
        if (values.Count < 3)
        {
            return;
        }
        vertexes[0] = maxPoints[0].anchoredPosition;
        RectTransform startPos = null;
        // Expects exactly four maxPoints and three startPoints, matching the four slots in
        // vertexes and three in maxValue.
        for (int i = 1; i < maxPoints.Length; i++)
        {
            float percent = (float)values[i-1] / maxValue[i-1];

            startPos = startPoints[i-1];
            // A missing start point falls back to the centre.
            if(startPos == null)
            {
                startPos = maxPoints[0]; 
            }

            // Start (0,0), max (0,100) and value 0.25 give (0,25); values above 1 land past the
            // axis end.
            vertexes[i] = startPos.anchoredPosition + (maxPoints[i].anchoredPosition - startPos.anchoredPosition) * percent;
        }
        SetAllDirty();
    }

    protected override void OnPopulateMesh(VertexHelper vh)
    {
        vh.Clear();
        vh.AddVert(vertexes[0], color, Vector2.zero);
        vh.AddVert(vertexes[1], color, Vector2.zero);
        vh.AddVert(vertexes[2], color, Vector2.zero);
        vh.AddVert(vertexes[3], color, Vector2.zero);

        // A fan of three triangles from the centre covers the area enclosed by the three value
        // points.
        vh.AddTriangle(0, 1, 3);
        vh.AddTriangle(0, 2, 1);
        vh.AddTriangle(0, 3, 2);

        // Starts empty so the first DrawLine emits only its own quad.
        var oldLine = new UIVertex[0];
        DrawLine(vh, vertexes[1], vertexes[2], ref oldLine);
        DrawLine(vh, vertexes[2], vertexes[3], ref oldLine);
        DrawLine(vh, vertexes[3], vertexes[1], ref oldLine);
    }

    private void DrawLine(VertexHelper vh, Vector2 startPos, Vector2 endPos, ref UIVertex[] oldVertexs)
    {
        var quad = GetQuad(startPos, endPos, Color.white, 2);
        if (oldVertexs.Length.Equals(0))
        {
            oldVertexs = quad;
        }
        else
        {
            // Two joint quads fill the corner gap between the previous segment's end and the new
            // one's start.
            vh.AddUIVertexQuad(new[] { oldVertexs[1], quad[1], oldVertexs[2], quad[0] });
            vh.AddUIVertexQuad(new[] { quad[0], oldVertexs[1], quad[3], oldVertexs[2] });
            oldVertexs = quad;
        }
        vh.AddUIVertexQuad(quad);
    }

    protected UIVertex[] GetQuad(Vector2 startPos, Vector2 endPos, Color color0, float LineWidth = 2.0f)
    {
        var dis = Vector2.Distance(startPos, endPos);
        // Offsets perpendicular to the line by 0.5 × LineWidth, so the default width of 2 gives
        // one unit on each side.
        float width = LineWidth * 0.5f * (endPos.x - startPos.x) / dis;
        float height = LineWidth * 0.5f * (endPos.y - startPos.y) / dis;

        if (width <= 0)
            width = -width;
        else
            height = -height;
        var vertexs = new UIVertex[4];
        vertexs[0].position = new Vector3(startPos.x + height, startPos.y + width);
        vertexs[1].position = new Vector3(endPos.x + height, endPos.y + width);
        vertexs[2].position = new Vector3(endPos.x - height, endPos.y - width);
        vertexs[3].position = new Vector3(startPos.x - height, startPos.y - width);

        for (var i = 0; i < vertexs.Length; i++)
        {
            vertexs[i].color = color0;
        }
        return vertexs;
    }

    /// <summary>
    /// Editor helper that draws the three axes in red from the centre; it needs four maxPoints.
    /// </summary>
    public void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawLine(maxPoints[0].position, maxPoints[1].position);
        Gizmos.DrawLine(maxPoints[0].position, maxPoints[2].position);
        Gizmos.DrawLine(maxPoints[0].position, maxPoints[3].position);
    }

}
