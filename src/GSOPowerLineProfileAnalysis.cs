/*
 * Wraps a native analysis that reads a LAS point cloud file and writes power line safety distance
 * results to an output file. The constructor creates the native object, StartAnalysis runs it and
 * reports success, and Dispose deletes it.
 */
using System;
using System.Runtime.InteropServices;

namespace ZalveTia.Builder
{
    /// <summary>
    /// 基于LAS点云的输电线路安全距离分析
    /// </summary>
    public partial class GSOPowerLineProfileAnalysis : IDisposable
    {
        private unsafe GSC.GSPowerLineProfileAnalysis* m_pBuilder = null;

        /// <summary>
        /// 由LAS点云文件和输出文件创建分析器
        /// </summary>
        public unsafe GSOPowerLineProfileAnalysis(string lasFile, string outputFile)
        {
            m_pBuilder = GSC.GSPowerLineProfileAnalysis_new(lasFile, outputFile);
        }

        private unsafe void dispose()
        {
            GSC.GSPowerLineProfileAnalysis* source = m_pBuilder;
            // Cleared before the delete, so any later call sees null instead of a freed pointer.
            m_pBuilder = null;

            if (source != null)
            {
                GSC.GSPowerLineProfileAnalysis_del(source);
            }

            GC.KeepAlive(this);
        }

        /// <summary>
        /// 开启输电线路安全距离分析
        /// </summary>
        /// <returns>成功-true / 失败-false</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool StartAnalysis()
        {
            bool result = false;

            // A disposed analyzer returns false without calling the native side, the same value as
            // a failed run.
            if (m_pBuilder != null)
            { 
                result = GSC.GSPowerLineProfileAnalysis_StartAnalysis(m_pBuilder);
            }

            GC.KeepAlive(this);
            return result;
        }

        #region IDisposable 成员
        /// <summary>
        /// Only the disposing path releases the native object; the class has no finalizer.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                #region Managed Cleanup
                dispose();
                #endregion
            }
        }
       
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
        #endregion
    }
}
