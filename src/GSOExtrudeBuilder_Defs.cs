/*
 * Wraps a native extrude builder that internal code hands in as a raw pointer, and exposes two of
 * its boolean options. Each option getter reads from the native object and returns false when the
 * pointer is null. Each setter forwards the value as a byte and is ignored when the pointer is
 * null. Disposal goes through WillClearResource to Destroy.
 */
using System;
using System.Runtime.InteropServices;
using ZalveTia.Data;

namespace ZalveTia.Builder
{
    public partial class GSOExtrudeBuilder : IDisposable
    {
        unsafe private GSC.GSExtrudeBuilder* m_pExtrudeBuilder;

        /// <summary>
        /// Set to true by the internal constructor.
        /// </summary>
        private bool m_bDisposable;

        /// <summary>
        /// Returns the wrapped native pointer to other code in the same assembly.
        /// </summary>
        unsafe internal GSC.GSExtrudeBuilder* gscHandle
        {
            get 
            {
                return m_pExtrudeBuilder;
            }
        }

        /// <summary>
        /// Adopts the given pointer as is, with no null check. A null pointer yields a builder
        /// whose properties read false and whose setters do nothing.
        /// </summary>
        unsafe internal GSOExtrudeBuilder(GSC.GSExtrudeBuilder* pExtrudeBuilder)
        {
            m_pExtrudeBuilder = pExtrudeBuilder;
            m_bDisposable = true;
        }

        /// <summary>
        /// 清除资源
        /// </summary>
        private void WillClearResource()
        {
            Destroy();
        }

        /// <summary>
        /// 是否使用原点半径操作模式
        /// </summary>
        unsafe public bool UseOrgPoint
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get 
            {
                if (m_pExtrudeBuilder != null)
                {
                    // A nonzero native result means the mode is on; for example, 1 reads as true.
                    int bRet = GSNativeExport.GSExtrudeBuilder_GetUseOrgPoint(m_pExtrudeBuilder);

                    GC.KeepAlive(this);

                    return bRet != 0;
                }
                else
                {
                    GC.KeepAlive(this);
                    return false;
                }
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set 
            {
                if (m_pExtrudeBuilder != null)
                {
                    // Native code takes the flag as a byte, 1 for true and 0 for false.
                    GSNativeExport.GSExtrudeBuilder_SetUseOrgPoint(m_pExtrudeBuilder, (byte)(value ? 1 : 0));
                }

                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// 是否将图形数据视为经纬度数据,如果为 false，则图形数据为投影后的坐标
        /// </summary>
        unsafe public bool LatLonData
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                if (m_pExtrudeBuilder != null)
                {
                    // Same rule as UseOrgPoint: nonzero is true, and a missing native object reads
                    // as false.
                    int bRet = GSNativeExport.GSExtrudeBuilder_GetLatLonData(m_pExtrudeBuilder);

                    GC.KeepAlive(this);

                    return bRet != 0;
                }
                else
                {
                    GC.KeepAlive(this);
                    return false;
                }
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                if (m_pExtrudeBuilder != null)
                {
                    GSNativeExport.GSExtrudeBuilder_SetLatLonData(m_pExtrudeBuilder, (byte)(value ? 1 : 0));
                }

                GC.KeepAlive(this);
            }
        }

        #region Dispose releated Methods

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Both branches release the native builder, so finalization also releases it.
            if (disposing)
            {
                this.WillClearResource();
            }
            else
            {
                this.WillClearResource();
            }
        }
      

        unsafe public void Dispose()
        {
            Dispose(true);
            // Tells the runtime not to run a finalizer for this object after the explicit release.
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
        #endregion
    }
}
