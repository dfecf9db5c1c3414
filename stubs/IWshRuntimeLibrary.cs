// Stand-in for the Windows Script Host object model (a COM type library, IWshRuntimeLibrary),
// which no package serves. cStartupItem.cs imports the namespace and uses none of its types.
namespace IWshRuntimeLibrary
{
}
