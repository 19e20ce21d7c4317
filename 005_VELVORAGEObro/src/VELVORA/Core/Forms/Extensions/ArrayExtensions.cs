namespace VELVORA.Core.Forms.Extensions
{
    public static class ArrayExtensions
    {
        /// <summary>
        /// A new array: the items of the first, then those of the second (null counts as empty).
        /// </summary>
        public static T[] Concatenate<T>(this T[] first, T[] second)
        {
            first = first ?? new T[0];
            second = second ?? new T[0];
            T[] result = new T[first.Length + second.Length];
            first.CopyTo(result, 0);
            second.CopyTo(result, first.Length);
            return result;
        }
    }
}
