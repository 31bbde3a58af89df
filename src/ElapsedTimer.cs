/// <summary>
/// Measures time from its creation; the three readings all return elapsed milliseconds.
/// </summary>
internal sealed class ElapsedTimer
{
    private readonly System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();

    public long Elapsed()
    {
        return watch.ElapsedMilliseconds;
    }

    public long ElapsedMilliseconds()
    {
        return watch.ElapsedMilliseconds;
    }

    public long Stopwatch()
    {
        return watch.ElapsedMilliseconds;
    }
}
