// Stand-in for UnityScript.Lang (the UnityScript runtime's Array)
// (library replacement; the original assembly is not available here).
using System.Collections.Generic;

namespace UnityScript.Lang
{
    // UnityScript's growable array of objects.
    public class Array
    {
        private readonly List<object> items;

        public Array() { items = new List<object>(); }
        public Array(params object[] values) { items = new List<object>(values); }

        public int length => items.Count;

        public object this[int index]
        {
            get => items[index];
            set => items[index] = value;
        }

        public int Push(object value)
        {
            items.Add(value);
            return items.Count;
        }

        public void Clear() => items.Clear();
    }
}
