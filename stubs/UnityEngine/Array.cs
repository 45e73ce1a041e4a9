// A plain stand-in for UnityScript's Array: a growable list of values.
using System.Collections.Generic;

namespace UnityScript.Lang
{
    public class Array
    {
        List<object> items = new List<object>();

        public int length => items.Count;

        public object this[int index]
        {
            get => items[index];
            set => items[index] = value;
        }

        public void push(object value) => items.Add(value);

        public object Shift()
        {
            var first = items[0];
            items.RemoveAt(0);
            return first;
        }

        public void Clear() => items.Clear();
    }
}
