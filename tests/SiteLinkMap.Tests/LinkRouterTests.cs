using System;
using System.Drawing;
using System.Linq;
using Lassalle.Flow;
using Xunit;

public class LinkRouterTests
{
    /// <summary>
    /// A link between two nodes with a tall node between them is routed around it, from the
    /// border of the first node to the border of the second.
    /// </summary>
    [Fact]
    public void Route_GoesAroundObstacle()
    {
        AddFlow flow = new AddFlow();
        Node org = new Node(40, 100, 40, 40, "org", flow);
        Node obstacle = new Node(120, 60, 40, 120, "obstacle", flow);
        Node dst = new Node(200, 100, 40, 40, "dst", flow);
        Link link = AddLink(flow, org, dst, obstacle);

        new LinkRouter().Route(link);

        Assert.True(link.Points.Count > 2);
        Assert.True(IsOnBorder(org.Bounds, link.Points[0]));
        Assert.True(IsOnBorder(dst.Bounds, link.Points[link.Points.Count - 1]));
        for (int i = 1; i < link.Points.Count; i++)
        {
            PointF start = link.Points[i - 1];
            PointF end = link.Points[i];
            // Every segment is horizontal or vertical, so its bounding box is the segment itself.
            Assert.True(start.X == end.X || start.Y == end.Y);
            RectangleF segment = RectangleF.FromLTRB(Math.Min(start.X, end.X), Math.Min(start.Y, end.Y),
                Math.Max(start.X, end.X), Math.Max(start.Y, end.Y));
            Assert.False(segment.IntersectsWith(obstacle.Bounds));
        }
    }

    /// <summary>
    /// In a mode that forbids a horizontal first segment, a destination left of and below the
    /// origin is reached from the origin's bottom side, the side facing it.
    /// </summary>
    [Fact]
    public void Route_LeftAndBelow_LeavesFromFacingSide()
    {
        AddFlow flow = new AddFlow();
        Node org = new Node(200, 100, 40, 40, "org", flow);
        Node dst = new Node(60, 160, 40, 40, "dst", flow);
        Link link = AddLink(flow, org, dst);
        LinkRouter router = new LinkRouter();
        router.SetRouteMode(LinkRouter.RouteMode.HorizontalRightAngled);

        router.Route(link);

        Assert.Equal(new PointF(220, 140), link.Points[0]);
        Assert.True(IsOnBorder(dst.Bounds, link.Points[link.Points.Count - 1]));
    }

    /// <summary>Adds the nodes and a link from org to dst that the router may adjust.</summary>
    private static Link AddLink(AddFlow flow, Node org, Node dst, params Node[] others)
    {
        // Only nodes marked "OBJECT" are seen by the router, as obstacles and as the destination.
        foreach (Node node in new[] { org, dst }.Concat(others))
        {
            node.Properties["ViewType"].Value = "OBJECT";
            flow.AddNode(node);
        }
        Link link = new Link(org, dst, "", flow);
        link.IsAdjustOrg = true;
        link.IsAdjustDst = true;
        flow.AddLink(link);
        return link;
    }

    private static bool IsOnBorder(RectangleF bounds, PointF point)
    {
        RectangleF outer = bounds;
        outer.Inflate(0.5f, 0.5f);
        RectangleF inner = bounds;
        inner.Inflate(-0.5f, -0.5f);
        return outer.Contains(point) && !inner.Contains(point);
    }
}
