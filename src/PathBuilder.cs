using System.Drawing.Drawing2D;

/// <summary>
/// Node outlines in the unit square; the diagram scales them into each node's bounds.
/// </summary>
public static class PathBuilder
{
    /// <summary>
    /// Returns a rounded rectangle.
    /// </summary>
    public static GraphicsPath CreatePath(PathShape shape)
    {
        const float corner = 0.2f;
        GraphicsPath path = new GraphicsPath();
        path.AddArc(0f, 0f, corner, corner, 180f, 90f);
        path.AddArc(1f - corner, 0f, corner, corner, 270f, 90f);
        path.AddArc(1f - corner, 1f - corner, corner, corner, 0f, 90f);
        path.AddArc(0f, 1f - corner, corner, corner, 90f, 90f);
        path.CloseFigure();
        return path;
    }
}

public enum PathShape
{
    dfo
}
