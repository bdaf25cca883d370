using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using ZalveTia.Builder;

namespace ZalveTia.Builder.Tests
{
    /// <summary>
    /// Paths for the runs: one that exists, one that does not.
    /// </summary>
    internal static class Paths
    {
        public static readonly string Existing = Path.GetTempPath();
        public static readonly string Missing = Path.Combine(Path.GetTempPath(), "missing-" + Guid.NewGuid().ToString("N"));
        public static readonly string Output = Path.Combine(Path.GetTempPath(), "output-" + Guid.NewGuid().ToString("N"));
    }

    /// <summary>
    /// Records the progress (and sub-progress) events a run raises.
    /// </summary>
    internal sealed class Progress
    {
        public readonly List<BIDGetProgressInfoEventArgs> Events = new List<BIDGetProgressInfoEventArgs>();

        public void On(object sender, BIDGetProgressInfoEventArgs e) => Events.Add(e);

        public BIDGetProgressInfoEventArgs Last => Events.Last();
    }

    internal static unsafe class Native
    {
        /// <summary>
        /// The native object that the engine stand-in holds for a wrapper: its field of type T*.
        /// </summary>
        public static T* Of<T>(object wrapper) where T : unmanaged
        {
            FieldInfo field = PointerFields(wrapper).Single(f => f.FieldType == typeof(T*));
            return (T*)Pointer.Unbox(field.GetValue(wrapper));
        }

        public static IEnumerable<FieldInfo> PointerFields(object wrapper)
        {
            return wrapper.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(f => f.FieldType.IsPointer);
        }
    }
}
