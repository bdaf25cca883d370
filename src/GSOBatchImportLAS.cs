/*
 * Wraps a native LAS point cloud batch importer: the constructor allocates the native object,
 * Escape reads and writes its stop flag, and Dispose deletes it. Progress callbacks go through a
 * static delegate, so every instance shares one subscriber list and each raised event has a null
 * sender. After Dispose the handle is null, so Escape reads false and writes to it are dropped.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using ZalveTia.Data;

using ZalveTia.Globe;


namespace ZalveTia.Builder
{  
    /// <summary>
    /// 批量导入las点云数据
    /// </summary>
    public partial class GSOBatchImportLAS : IDisposable
    {  
       /// <summary>
       /// Native importer owned by this wrapper; the Escape accessors check it for null before
       /// calling into it.
       /// </summary>
       private protected unsafe GSC.GSBatchImportLAS*  m_pBatchImportLAS;

       /// <summary>
       /// 创建LAS点云批量导入器
       /// </summary>
       public unsafe GSOBatchImportLAS()
       {
           m_pBatchImportLAS = GSC.GSBatchImportLAS_new();
       }

       private unsafe void dispose()
       {
           // The handle is copied, deleted and then cleared, so a second Dispose finds null and
           // does nothing.
           GSC.GSBatchImportLAS* handle = m_pBatchImportLAS;
           if (handle != null)
           {
               GSC.GSBatchImportLAS_del(handle);
           }
           m_pBatchImportLAS = null;
           GC.KeepAlive(this);
       }
     
        /// <summary>
        /// 是否终止导入
        /// </summary>
        public unsafe bool Escape
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get 
            {
                // A disposed wrapper reports false rather than passing a null pointer to the
                // native getter.
                if (m_pBatchImportLAS != null)
                {
                    bool t =GSC.GSBatchImportLAS_GetEscape(m_pBatchImportLAS);
                    GC.KeepAlive(this);
                    return t;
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
                if (m_pBatchImportLAS != null)
                {
                    GSC.GSBatchImportLAS_SetEscape(m_pBatchImportLAS, value);
                }
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Static, so handlers added through any instance of this class receive progress from every
        /// import, and they stay registered until removed.
        /// </summary>
        protected static BIDGetProgressInfoEventHandler m_BIDGetProgressInfoEvent;
        
        /// <summary>
        /// LAS数据导入进度提示响应事件
        /// </summary>
        public event BIDGetProgressInfoEventHandler BIDGetProgressInfoEvent
        {
            add
            {
                m_BIDGetProgressInfoEvent = (BIDGetProgressInfoEventHandler)System.Delegate.Combine(m_BIDGetProgressInfoEvent, value);
                GC.KeepAlive(this);
            }
            remove
            {
                m_BIDGetProgressInfoEvent = (BIDGetProgressInfoEventHandler)System.Delegate.Remove(m_BIDGetProgressInfoEvent, value);
                GC.KeepAlive(this);
            }
        }

        internal static void OnBIDGetProgressInfo(BIDGetProgressInfoEventArgs args)
        {
            if (m_BIDGetProgressInfoEvent != null)
            {
                // Raised with a null sender, so handlers cannot tell which importer reported and
                // must rely on the event args.
                m_BIDGetProgressInfoEvent(null, args);
            }
        }

        #region IDisposable 成员
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // There is no finalizer, so only an explicit Dispose releases the native object.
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
