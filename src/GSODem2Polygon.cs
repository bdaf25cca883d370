/*
 * Drives a native converter created from a DEM file path and an output file path. The constructor
 * places it in a 96-byte native block, Build invokes it, and Dispose destroys and frees it.
 */
using TORVORIO;
using System;
using System.Security;
using System.Runtime.InteropServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Security.Permissions;

namespace ZalveTia.Builder
{
    /// <summary>高程图转换fp3
    ///
    /// </summary>
    public partial class GSODem2Polygon : IDisposable
    {
        unsafe TORVORIO.GSDem2Polygon* m_pDem2Polygon;

        /// <summary>由高程图文件和输出文件创建转换器
        ///
        /// </summary>
        public unsafe GSODem2Polygon(string demFile, string outputFile)
        {
            // Fixed 96-byte block. Destroy frees the same 96 bytes, so the two numbers must change
            // together.
            var pHandle = (TORVORIO.GSDem2Polygon*)Module1.@new(96UL);
            m_pDem2Polygon = Module1.GSDem2Polygon_ctor(pHandle, demFile, outputFile);
        }

        private void Cleanup()
        {
            Destroy();
        }

        private unsafe void Destroy()
        {
            if (m_pDem2Polygon != null)
            {
                var pHandle = m_pDem2Polygon;
                Module1.arw(pHandle);
                Module1.@delete(pHandle, 96UL);
            }
            m_pDem2Polygon = null;
        }

        public unsafe void Build()
        {
            // After Dispose the pointer is null and Build returns without doing anything. No
            // success flag is returned in either case.
            if (m_pDem2Polygon != null)
            {
                Module1.arx(m_pDem2Polygon);
            }
            GC.KeepAlive(this);
        }


        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
        {
            // The same Destroy runs in both branches.
            if (bDisposing) this.Destroy();
            else
            {
                this.Destroy();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }

    }
}
