// Stand-in for the UnityEngine.U2D namespace, which two game files import but do not use.
namespace UnityEngine.U2D
{
    internal static class U2DNamespace
    {
    }
}
