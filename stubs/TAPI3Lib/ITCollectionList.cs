// Part of the TAPI3Lib stand-in: the collection that TAPIClass hands out.
using System.Collections;
using System.Collections.Generic;

namespace TAPI3Lib
{
    public class ITCollectionList : ITCollection
    {
        private readonly List<object> items = new List<object>();

        public int Count => items.Count;

        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }
}
