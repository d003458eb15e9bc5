// Stand-in for xLua's hotfix marker: the scripting hook is not on these machines, so the
// attribute only marks the class, as it does when no patch is loaded.
using System;

namespace XLua
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class HotfixAttribute : Attribute
    {
    }
}
