/*
 * Draws a curved line as a strip of quads inside the RectTransform's rect. OnPopulateMesh clears
 * the mesh and calls CreateBazier, which steps across the rect's width. At each step it samples
 * Bezier.BezierCurve, with two rect corners as the end arguments and pos11/pos22 as the middle
 * ones. GenerateQuad then turns each segment into a thick quad. The running fraction _seprate,
 * compared against _len1 and _len2, switches segments between _alpha_color and the graphic's color
 * to give a dashed pattern. After all quads exist, extra triangles join each quad to the next one.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Beizer curve-based Image. Use this to create curved UI element iamges...
/// </summary>
public class Curve : MaskableGraphic {
    /// <summary>
    /// Middle arguments passed to Bezier.BezierCurve, in the rect's local coordinates.
    /// </summary>
    public Vector3 pos11, pos22;
    public bool left;

    public AnimationCurve m_Curve = new AnimationCurve();
    public float m_LineWidth = 1;


    /// <summary>
    /// Horizontal step between samples, in rect units; smaller values give more segments.
    /// </summary>
    [Range(0.5f, 100)]
    public float Acc = 2;
    /// <summary>
    /// _len1 and _len2 are fractions of the rect width that set the dash pattern in CreateBazier.
    /// </summary>
    [Range(0, 1)]
    public float _len1;
    [Range(0, 1)]
    public float _len2;

    private float _seprate;

    public Color _alpha_color;

    protected override void OnPopulateMesh(VertexHelper vh) {
        Rect rect = rectTransform.rect;

        vh.Clear();
        Vector2 a = new Vector2(rect.xMin, CalcY(0) * rect.height);

        CreateBazier(rect, vh);
    }

    private void CreateBazier(Rect rect, VertexHelper vh) {
        Vector3 p1 = new Vector3(rect.xMin, rect.yMin, 0);
        Vector3 p2 = new Vector3(rect.xMax, rect.yMax, 0);

        // Picks the diagonal: when left is true the curve runs from bottom-left to top-right,
        // otherwise from top-left to bottom-right.
        if (left) {
            p1 = new Vector3(rect.xMin, rect.yMin, 0);
            p2 = new Vector3(rect.xMax, rect.yMax, 0);
        }
        else {
            p1 = new Vector3(rect.xMin, rect.yMax, 0);
            p2 = new Vector3(rect.xMax, rect.yMin, 0);
        }

        Vector3 pos1 = pos11;
        Vector3 pos2 = pos22;
        // Reset on every rebuild so the dash pattern always starts at the left edge.
        _seprate = 0;
        float len1 = _len1;
        float len2 = _len2;

        float p = 0;
        float o = 0;
        // With a width of 100 and Acc 2, p takes the values 0, 0.02 … 0.98, so the last sample
        // stays short of the end point.
        for (float i = rect.xMin; i < rect.xMax; i += Acc) {
            o = p;
            p = (i - rect.xMin) / (rect.xMax - rect.xMin);
            _seprate += (p - o);
            bool isAplhal = false;
            // The accumulated fraction selects the colour. With steps of 0.02, len1 0.1 and len2
            // 0.2, about five segments use this.color. The next ones, strictly between 0.1 and
            // 0.2, use _alpha_color. Reaching 0.2 resets the count.
            if (_seprate > len1 && _seprate < len2) {
                isAplhal = false;
            }
            else if (_seprate >= len2) {
                _seprate = 0;
                isAplhal = true;
            }
            else {
                isAplhal = true;
            }
            Vector3 b = Bezier.BezierCurve(p1, pos1, pos2, p2, p);
            Vector2 b2 = new Vector2(b.x, b.y);
            // Skips a sample equal to the previous point; a zero-length segment would make
            // GenerateQuad divide by zero.
            if (b2 == new Vector2(p1.x, p1.y)) {
                continue;
            }

            UIVertex[] vertexs = GenerateQuad(new Vector2(p1.x, p1.y), b2, isAplhal);
            vh.AddUIVertexQuad(vertexs);

            // The new point becomes the start of the next segment, so the quads chain end to end.
            p1 = b2;
        }

        // With n quads there are 4n vertices. The loop stops at i = 4n-8, so i+7 = 4n-1 stays in
        // range and the last quad gets no joint.
        for (int i = 0; i < vh.currentVertCount - 4; i += 4) {
            vh.AddTriangle(i + 1, i + 2, i + 4);
            vh.AddTriangle(i + 1, i + 2, i + 7);
        }
    }

    private float CalcY(float x) {
        return m_Curve.Evaluate(x) - rectTransform.pivot.y;
    }

    /// <summary>
    /// Offsets both ends perpendicular to the segment by 0.3 × m_LineWidth. For (0,0)→(10,0) with
    /// width 1, the vertices land at y = ±0.3.
    /// </summary>
    private UIVertex[] GenerateQuad(Vector2 pos1, Vector2 pos2, bool isAlphal) {
        float distance = Vector2.Distance(pos1, pos2);

        Vector2 dir = (pos2 - pos1).normalized;

        float angle = Vector2.Angle(dir, new Vector2(pos1.x, 0).normalized);

        float width = m_LineWidth * 0.3f * (pos2.x - pos1.x)/ distance;
        float height = m_LineWidth * 0.3f * (pos2.y - pos1.y) / distance;
        if (width > 0) {
            height = -height;
        }
        else {
            width = -width;
        }

        UIVertex[] vertexs = new UIVertex[4];
        vertexs[0].position = new Vector3(pos1.x + height, pos1.y + width);
        vertexs[1].position = new Vector3(pos2.x + height, pos2.y + width);
        vertexs[2].position = new Vector3(pos2.x - height, pos2.y - width);
        vertexs[3].position = new Vector3(pos1.x - height, pos1.y - width);

        for (int i = 0; i < vertexs.Length; i++) {
            // A false flag selects _alpha_color and a true flag selects the graphic's own color.
            if (!isAlphal)
            {
                vertexs[i].color = _alpha_color;
            }
            else
            {
                vertexs[i].color =this.color;
            }

        }

        return vertexs;
    }
}
