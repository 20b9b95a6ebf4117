// Stand-in for the FullSerializer library of the Unity project: the scripts name its namespace in a using directive
// but call nothing of it.
namespace FullSerializer
{
    internal class Unused { }
}
