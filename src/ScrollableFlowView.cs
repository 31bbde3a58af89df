using System.Windows.Forms;

/// <summary>
/// The link-map diagram of a FlowDesignerPanel; the mouse wheel is handled by the panel, not by scrolling.
/// </summary>
public class ScrollableFlowView : Lassalle.Flow.AddFlow
{
    public FlowDesignerPanel controller;

    protected override void OnMouseWheel(MouseEventArgs e)
    {
        controller?.ForwardMouseEvent(e);
    }
}
