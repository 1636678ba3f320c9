/*
 * Two-value enum telling Local (zero) apart from Arg (one).
 */
namespace MsgPack.Compiler
{
	public enum VariableType
	{
		Local,
		Arg
	}
}
