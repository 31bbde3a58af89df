// Stand-in for the program's obfuscated string table. It decodes nothing: every lookup returns
// its id as decimal text, e.g. Get(435776247) == "435776247".
using System.Globalization;

internal static class StringTable
{
    public static string Get(int id)
    {
        return id.ToString(CultureInfo.InvariantCulture);
    }

    public static string cud(int id)
    {
        return Get(id);
    }
}
