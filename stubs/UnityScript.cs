// Stand-in for the UnityScript runtime library (UnityScript.Lang): the builtin the scripts call.
namespace UnityScript.Lang
{
    public static class UnityBuiltins
    {
        public static float parseFloat(int value) => value;
    }
}
