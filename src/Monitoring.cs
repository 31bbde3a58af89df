/// <summary>
/// Clipboard monitoring; the listener itself is registered by MainForm.
/// </summary>
public class Monitoring
{
    public class ClipboardMonitor
    {
    }
}
