// Stand-in for the XInputDotNetPure gamepad library: the project has `using XInputDotNetPure;` but calls nothing in it,
// so only the namespace exists here.
namespace XInputDotNetPure
{
    internal static class NamespacePlaceholder
    {
    }
}
