// Small working stand-in for the commercial Lassalle.Flow AddFlow diagram control,
// written from this project's calls: the enums its items use.
namespace Lassalle.Flow
{
    /// <summary>
    /// Line style of a link; the default (Line) is the one LinkRouter routes.
    /// </summary>
    public enum LineStyle
    {
        Line = 0,
        Polyline
    }

    public enum ShapeFamily
    {
        Rectangle,
        Path
    }

    public enum TextPosition
    {
        CenterMiddle
    }

    public enum ImagePosition
    {
        LeftMiddle
    }
}
