// Stand-in for the OPS Obfuscator's [RemoveOnCompile] attribute: a marker only.
namespace OPS.Obfuscator.Attribute
{
	[System.AttributeUsage(System.AttributeTargets.All)]
	public class RemoveOnCompileAttribute : System.Attribute
	{
	}
}
