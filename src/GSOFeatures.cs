/*
 * Managed wrappers over native feature and feature array handles. Each constructor creates its
 * native object, Add hands a feature's handle to the array, and Length reads the array's count
 * back from native code.
 */
using System;

namespace ZalveTia.Data
{
    /// <summary>
    /// 要素
    /// </summary>
    public class GSOFeature
    {
        private unsafe GSC.GSFeature* m_pFeature;

        internal unsafe GSC.GSFeature* gscHandle
        {
            get { return m_pFeature; }
        }

        public unsafe GSOFeature()
        {
            m_pFeature = GSNativeExport.GSFeature_new();
        }
    }

    /// <summary>
    /// 要素集合
    /// </summary>
    public class GSOFeatures
    {
        private unsafe GSC.GSFeatureArray* m_pFeatureArray;

        internal unsafe GSC.GSFeatureArray* gscHandle
        {
            get { return m_pFeatureArray; }
        }

        public unsafe GSOFeatures()
        {
            m_pFeatureArray = GSNativeExport.GSFeatureArray_new();
        }

        /// <summary>
        /// 要素个数
        /// </summary>
        public unsafe int Length
        {
            get
            {
                int result = GSNativeExport.GSFeatureArray_GetLength(m_pFeatureArray);
                // Keeps the wrapper reachable until the native call has returned.
                GC.KeepAlive(this);
                return result;
            }
        }

        /// <summary>
        /// 添加要素
        /// </summary>
        public unsafe void Add(GSOFeature feature)
        {
            // A null feature throws NullReferenceException when its handle is read, before any
            // native call is made.
            GSNativeExport.GSFeatureArray_Add(m_pFeatureArray, feature.gscHandle);
            GC.KeepAlive(this);
        }
    }
}
