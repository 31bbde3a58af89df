using System;
using System.Windows.Forms;

/// <summary>
/// Number box with a range and step. SetValue changes the value without calling the handler given
/// to Configure, so filling the box from the settings does not count as an edit.
/// </summary>
internal sealed class RangeTextBox : NumericUpDown
{
    private EventHandler valueChanged;

    public void Configure(int minimum, int maximum, int increment, bool allowEmpty, EventHandler valueChanged)
    {
        Minimum = minimum;
        Maximum = maximum;
        Increment = increment;
        this.valueChanged = valueChanged;
        ValueChanged += valueChanged;
    }

    public void SetValue(int value)
    {
        ValueChanged -= valueChanged;
        Value = Math.Max(Minimum, Math.Min(Maximum, value));
        ValueChanged += valueChanged;
    }

    public int GetIntValue()
    {
        return (int)Value;
    }
}
