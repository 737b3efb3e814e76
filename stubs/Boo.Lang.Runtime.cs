// Stand-in for the Boo runtime (Boo.Lang.Runtime) that the scripts converted from UnityScript
// call. No NuGet package of Boo is served, so this is a small working replacement.
namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        /// <summary>UnityScript's + with a string: the other operand's text is appended.</summary>
        public static string op_Addition(string lhs, object rhs) => lhs + rhs;

        /// <summary>UnityScript's ==: the values are compared.</summary>
        public static bool EqualityOperator(object lhs, object rhs) => Equals(lhs, rhs);
    }
}
