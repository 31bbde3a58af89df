// Stand-ins for the loader of the program's encrypted embedded resource (Decompressor,
// SharedResourceData, SharedResourceAccessor). They decode nothing and run nothing.
using System.IO;

internal static class Decompressor
{
    public static Stream Decompress(Stream input, byte[] key, string password)
    {
        return Stream.Null;
    }
}

public class SharedResourceData
{
}

internal class SharedResourceAccessor
{
    public SharedResourceAccessor(SharedResourceData data)
    {
    }

    public object InvokeMethod(Stream assemblyStream, string methodName, object[] args)
    {
        return null;
    }
}
