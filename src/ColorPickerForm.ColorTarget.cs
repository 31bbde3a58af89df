public sealed partial class ColorPickerForm
{
    /// <summary>
    /// Which colour is being picked: Blank lists the light tones, the others the vivid ones.
    /// </summary>
    public enum ColorTarget
    {
        Blank,
        Node,
        Highlight
    }
}
