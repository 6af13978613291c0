using UnityEngine;

 [System.Serializable]
 public class Bezier {

    // returns a point on the line connecting P0 and P1 for t in [0,1]
    public static Vector3 BezierCurve(Vector3 P0, Vector3 P1, float t){
        Vector3 B = Vector3.zero;
        float u = 1f - t;         // u = (1-t)
        B = (u)*P0 + (t)*P1;
        return B;
    }
    
    // returns a point on the quadratic bezier P0P1P2 for t in [0,1]
    public static Vector3 BezierCurve(Vector3 P0, Vector3 P1, Vector3 P2, float t){
        Vector3 B = Vector3.zero;
        float c0 = (1f - t) * (1f - t);
        float c1 = t * (1f - t);
        float c2 = t * t;
        // The factor 2 is applied here rather than in c1, so c1 is only t(1-t). At t=0.5 the
        // weights are 0.25, 0.5, 0.25, which sum to 1.
        B = P0 * c0 + 2 * c1 * P1 + c2 * P2;
        return B;
    }
    
    // returns a point on the cubic bezier P0P1P2P3 for t in [0,1]
    public static Vector3 BezierCurve(Vector3 P0, Vector3 P1, Vector3 P2, Vector3 P3, float t){
        Vector3 B = Vector3.zero;
        float c0 = (1f - t) * (1f - t) * (1f - t);
        float c1 = (1f - t) * (1f - t) * t;
        float c2 = t * t * (1f - t);
        float c3 = t * t * t;
        // The binomial factors 3 sit here instead of in c1 and c2. t is never clamped, so values
        // outside [0,1] extrapolate past P0 or P3.
        B = P0 * c0 + 3 * c1 * P1 + 3 * c2 * P2 + P3 * c3;
        return B;
    }
}
