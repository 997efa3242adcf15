using GeometryPrimitives;

namespace SpriteLib;

/// <summary>
/// Convex hull of selected points and keeping a point (the sprite's aim) inside it.
/// </summary>
public static class ConvexHull
{
    /// <summary>
    /// The hull's corners in order (monotone chain); fewer than three distinct points come back as
    /// they are.
    /// </summary>
    public static Point2D[] MinimumConvexHull2(List<Point2D> points)
    {
        var sorted = points.Distinct().OrderBy(p => p.X).ThenBy(p => p.Y).ToList();
        if (sorted.Count < 3)
            return sorted.ToArray();
        var hull = new List<Point2D>();
        for (int pass = 0; pass < 2; pass++)
        {
            int start = hull.Count;
            foreach (var p in sorted)
            {
                while (hull.Count >= start + 2 && Cross(hull[hull.Count - 2], hull[hull.Count - 1], p) <= 0)
                    hull.RemoveAt(hull.Count - 1);
                hull.Add(p);
            }
            hull.RemoveAt(hull.Count - 1);
            sorted.Reverse();
        }
        return hull.ToArray();
    }

    /// <summary>
    /// Where <paramref name="point"/> may go inside the hull. An empty hull leaves it free and a
    /// single point holds it there. Outside the hull, a move from a previous position inside it
    /// (<paramref name="previous"/>; negative coordinates mean none) stops where it meets the
    /// border; without one, the point slides to the nearest place on the border.
    /// </summary>
    public static Point2D InsideConvexHull(Point2D[] hull, Point2D point, Point2D previous)
    {
        if (hull.Length == 0)
            return point;
        if (hull.Length == 1)
            return hull[0];
        if (hull.Length > 2 && Contains(hull, point))
            return point;
        if (hull.Length > 2 && previous.X >= 0 && previous.Y >= 0 && Contains(hull, previous))
        {
            double inside = 0, outside = 1;
            for (int i = 0; i < 50; i++)
            {
                var mid = (inside + outside) / 2;
                if (Contains(hull, Lerp(previous, point, mid)))
                    inside = mid;
                else
                    outside = mid;
            }
            return Lerp(previous, point, inside);
        }
        var best = hull[0];
        var bestDistance = double.MaxValue;
        int edges = hull.Length == 2 ? 1 : hull.Length;
        for (int i = 0; i < edges; i++)
        {
            var candidate = NearestOnSegment(hull[i], hull[(i + 1) % hull.Length], point);
            var distance = SpriteGeometry.DistanceTo(point, candidate);
            if (distance < bestDistance)
            {
                bestDistance = distance;
                best = candidate;
            }
        }
        return best;
    }

    private static double Cross(Point2D o, Point2D a, Point2D b) => (a.X - o.X) * (b.Y - o.Y) - (a.Y - o.Y) * (b.X - o.X);

    private static bool Contains(Point2D[] hull, Point2D p)
    {
        bool anyPositive = false, anyNegative = false;
        for (int i = 0; i < hull.Length; i++)
        {
            var c = Cross(hull[i], hull[(i + 1) % hull.Length], p);
            anyPositive |= c > 1e-12;
            anyNegative |= c < -1e-12;
        }
        return !(anyPositive && anyNegative);
    }

    private static Point2D Lerp(Point2D a, Point2D b, double t) => new(a.X + (b.X - a.X) * t, a.Y + (b.Y - a.Y) * t);

    private static Point2D NearestOnSegment(Point2D a, Point2D b, Point2D p)
    {
        var ab = b - a;
        var lengthSquared = ab.X * ab.X + ab.Y * ab.Y;
        if (lengthSquared == 0)
            return a;
        var t = Math.Max(0, Math.Min(1, ((p.X - a.X) * ab.X + (p.Y - a.Y) * ab.Y) / lengthSquared));
        return Lerp(a, b, t);
    }
}
