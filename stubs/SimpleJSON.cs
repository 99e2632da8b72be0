// Stand-in for the SimpleJSON library: the scripts import its namespace and use none of it.
namespace SimpleJSON
{
    internal static class Unused { }
}
