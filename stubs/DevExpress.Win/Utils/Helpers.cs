// Stand-in for small DevExpress.Utils helpers: BatchUpdateHelper and its interfaces, Algorithms, Guard and
// ResourceImageHelperCore.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;

namespace DevExpress.Utils
{
    public interface IBatchUpdateHandler
    {
        void OnFirstBeginUpdate();
        void OnBeginUpdate();
        void OnEndUpdate();
        void OnLastEndUpdate();
        void OnCancelUpdate();
        void OnLastCancelUpdate();
    }

    public interface IBatchUpdateable
    {
        BatchUpdateHelper BatchUpdateHelper { get; }
    }

    // Nesting counter that tells its handler when the first update begins and the last one ends.
    public class BatchUpdateHelper
    {
        readonly IBatchUpdateHandler handler;
        int level;

        public BatchUpdateHelper(IBatchUpdateHandler handler) { this.handler = handler; }

        public bool IsUpdateLocked => level > 0;

        public void BeginUpdate()
        {
            if (level == 0)
                handler.OnFirstBeginUpdate();
            level++;
            handler.OnBeginUpdate();
        }

        public void EndUpdate()
        {
            if (level == 0)
                return;
            level--;
            handler.OnEndUpdate();
            if (level == 0)
                handler.OnLastEndUpdate();
        }

        public void CancelUpdate()
        {
            if (level == 0)
                return;
            level--;
            handler.OnCancelUpdate();
            if (level == 0)
                handler.OnLastCancelUpdate();
        }
    }

    public static class Algorithms
    {
        // Binary search by a comparable predicate over a sorted list; on a miss returns ~insertionIndex.
        public static int BinarySearch<T, TC>(IList<T> list, TC predicate) where TC : IComparable<T>
        {
            int lo = 0, hi = list.Count - 1;
            while (lo <= hi) {
                int mid = lo + (hi - lo) / 2;
                int c = predicate.CompareTo(list[mid]);
                if (c == 0)
                    return mid;
                if (c > 0)
                    lo = mid + 1;
                else
                    hi = mid - 1;
            }
            return ~lo;
        }
    }

    public static class Guard
    {
        public static void ArgumentNonNegative(long value, string name)
        {
            if (value < 0)
                throw new ArgumentOutOfRangeException(name, value, "The value must not be negative.");
        }

        public static void ArgumentPositive(long value, string name)
        {
            if (value <= 0)
                throw new ArgumentOutOfRangeException(name, value, "The value must be positive.");
        }
    }

    public static class ResourceImageHelperCore
    {
        public static Bitmap CreateBitmapFromResources(string name, Assembly asm)
        {
            var stream = asm.GetManifestResourceStream(name);
            if (stream == null)
                return null;
            using (stream)
            using (var image = Image.FromStream(stream))
                return new Bitmap(image);
        }
    }
}
