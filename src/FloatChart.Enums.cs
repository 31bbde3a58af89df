/// <summary>
/// LinkRouter's route kinds and step directions
/// </summary>
public sealed partial class LinkRouter
{
    /// <summary>
    /// Which sides a route may leave from and which way its first segment may run
    /// </summary>
    public enum RouteMode
    {
        Rectangle,
        VerticalRightAngled,
        HorizontalRightAngled,
        VerticalRoundedCorners,
        HorizontalRoundedCorners,
        LeftwardPublicRadarChats,
        UpwardPublicRadarChats,
        RightwardPublicRadarChats,
        DownwardPublicRadarChats
    }

    /// <summary>
    /// Direction of one route segment (UpToDown moves toward smaller Y, see MovePoint)
    /// </summary>
    internal enum Direction
    {
        UpToDown,
        LeftToRight,
        DownToUp,
        RightToLeft
    }
}
