using System;
using System.Windows.Forms;

/// <summary>
/// Zoom control of the map: a track bar over the zoom factors and a label showing the factor in
/// percent. Moving it zooms the owner's map.
/// </summary>
internal sealed class NavigationPanel : TableLayoutPanel
{
    private TrackBar zoomBar = new TrackBar();
    private Label zoomLabel = new Label();
    private decimal[] factors;
    private MainForm owner;

    public NavigationPanel()
    {
        ColumnCount = 2;
        RowCount = 1;
        ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
        ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
        RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
        zoomBar.Dock = DockStyle.Fill;
        zoomBar.TickStyle = TickStyle.None;
        zoomBar.Scroll += (sender, e) => Index = zoomBar.Value;
        zoomLabel.Anchor = AnchorStyles.Left;
        zoomLabel.AutoSize = true;
        Controls.Add(zoomBar, 0, 0);
        Controls.Add(zoomLabel, 1, 0);
    }

    public void Setup(decimal[] scaleFactors, MainForm owner)
    {
        factors = scaleFactors;
        this.owner = owner;
        zoomBar.Minimum = 0;
        zoomBar.Maximum = factors.Length - 1;
        Index = Array.IndexOf(factors, 1.0M);
    }

    /// <summary>
    /// Position in the zoom factors; setting it (clamped) moves the bar and zooms the map.
    /// </summary>
    public int Index
    {
        get
        {
            return zoomBar.Value;
        }
        set
        {
            int index = Math.Max(0, Math.Min(factors.Length - 1, value));
            zoomBar.Value = index;
            zoomLabel.Text = ((int)(factors[index] * 100)).ToString() + " %";
            owner.ApplyZoom(factors[index]);
        }
    }

    public void SetRowRatio(float ratio)
    {
        RowStyles[0].SizeType = SizeType.Percent;
        RowStyles[0].Height = ratio * 100f;
    }
}
