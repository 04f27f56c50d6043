// Stand-in for the Boo runtime's Boo.Lang.Runtime.RuntimeServices, as far as the scripts call it.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static bool UnboxBoolean(object value) { return (bool)value; }
	}
}
