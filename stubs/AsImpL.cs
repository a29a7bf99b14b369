// Stand-in for the model-import plug-in AsImpL: the scripts only name its namespace.
namespace AsImpL
{
	internal static class Placeholder { }
}
