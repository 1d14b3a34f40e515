/*
 * The intersection points of two circles (centre c0, radius r0 and centre c1, radius r1) and how
 * many there are: 2, 1 when they touch, 0 when apart, one inside the other or coincident.
 */
using UnityEngine;

public partial class WindArea
{
    int FindCircleCircleIntersections(Vector2 c0, float r0, Vector2 c1, float r1, out Vector2 p1, out Vector2 p2)
    {
        p1 = Vector2.zero;
        p2 = Vector2.zero;
        float d = Vector2.Distance(c0, c1);
        if (d == 0 || d > r0 + r1 || d < Mathf.Abs(r0 - r1))
        {
            return 0;
        }
        // a: distance from c0 to the chord through the points, h: half the chord.
        float a = (r0 * r0 - r1 * r1 + d * d) / (2 * d);
        float h = Mathf.Sqrt(Mathf.Max(0, r0 * r0 - a * a));
        Vector2 mid = c0 + (c1 - c0) * (a / d);
        Vector2 offset = new Vector2(-(c1.y - c0.y), c1.x - c0.x) * (h / d);
        p1 = mid + offset;
        p2 = mid - offset;
        return h == 0 ? 1 : 2;
    }
}
