// Stand-in for the Vexe inspector library: BaseBehaviour with its Log, the Show attribute (an
// inspector button, no effect here) and the Foreach extension.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Vexe.Runtime.Types
{
    public class BaseBehaviour : MonoBehaviour
    {
        protected void Log(string message) => Debug.Log(message);
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ShowAttribute : Attribute { }
}

namespace Vexe.Runtime.Extensions
{
    public static class EnumerableExtensions
    {
        public static void Foreach<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (var item in items) action(item);
        }
    }
}
