// Stand-in for the Unity engine's UnityScript and Boo runtime helpers that the scripts call.
using System;
using System.Globalization;

namespace UnityScript.Lang
{
    public static class UnityBuiltins
    {
        public static float parseFloat(int value) => value;
    }
}

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static object Coerce(object value, Type toType) => Convert.ChangeType(value, toType, CultureInfo.InvariantCulture);
    }
}
