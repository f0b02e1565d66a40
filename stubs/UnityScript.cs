// Stand-in for the UnityScript runtime: UnityScript.Lang.Array and the Boo.Lang.Runtime namespace.
namespace UnityScript.Lang {
	public class Array : System.Collections.ArrayList {}
}

// A namespace is visible to another assembly only through a type in it, so this empty one keeps `using Boo.Lang.Runtime;` compiling.
namespace Boo.Lang.Runtime {
	internal class RuntimeServices {}
}
