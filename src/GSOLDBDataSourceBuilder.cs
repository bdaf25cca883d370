/*
 * Wraps a native builder created from an LDB file path. SetDataSource passes a GSODataSource's
 * torvorioHandle to that builder, and StartPack returns the native result as a bool. Progress and
 * sub-progress are reported through two static delegates that every instance shares. Dispose
 * destroys and frees the native object once.
 */
using TORVORIO;
using System;
using System.Collections.Generic;
using System.Security;
using System.Runtime.InteropServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Security.Permissions;

namespace ZalveTia.Builder
{
    public partial class GSOLDBDataSourceBuilder : IDisposable
    {
        /// <summary>
        /// private protected, so derived classes in this assembly can reach the native pointer; it
        /// is null after Cleanup.
        /// </summary>
        private protected unsafe TORVORIO.GSLDBDataSourceBuilder* m_LDBBuilder;

        /// <summary>
        /// Returned by Escape as a plain field.
        /// </summary>
        private protected bool m_bEscape;

        /// <summary>
        /// Returned by getEventID, which is a method here rather than a property.
        /// </summary>
        private protected ulong m_eventID;

        /// <summary>创建输出到LDB文件的打包器
        ///
        /// </summary>
        public unsafe GSOLDBDataSourceBuilder(string ldbFile)
        {
            // The allocation size must match the sizeof passed to @delete in Cleanup.
            var pHandle = (GSLDBDataSourceBuilder*)Module1.@new((ulong)sizeof(GSLDBDataSourceBuilder));
            m_LDBBuilder = Module1.GSLDBDataSourceBuilder_ctor(pHandle, ldbFile);
        }

        private unsafe void Cleanup()
        {
            if (m_LDBBuilder != null)
            {
                var pHandle = m_LDBBuilder;
                Module1.GSLDBDataSourceBuilder_dtor(pHandle);
                Module1.@delete(pHandle, (ulong)sizeof(GSLDBDataSourceBuilder));
            }
            m_LDBBuilder = null;
        }
        /// <summary>
        /// Static, so subscriptions made through any instance land in the same list.
        /// </summary>
        protected static BIDGetProgressInfoEventHandler m_BIDGetProgressInfoEvent;
        protected static BIDGetSubProgressInfoEventHandler m_BIDGetSubProgressInfoEvent;
        /// <summary>
        /// Raised with a null sender.
        /// </summary>
        internal static void OnBIDGetProgressInfo(BIDGetProgressInfoEventArgs args)
        {
            if (m_BIDGetProgressInfoEvent != null) m_BIDGetProgressInfoEvent(null, args);
        }
        internal static void OnBIDGetSubProgressInfo(BIDGetSubProgressInfoEventArgs args)
        {
            if (m_BIDGetSubProgressInfoEvent != null) m_BIDGetSubProgressInfoEvent(null, args);
        }

        public ulong getEventID()
        {
            return m_eventID;
        }

        /// <summary>设置WSG数据源
        ///
        /// </summary>
        public unsafe void SetDataSource(GSODataSource dataSource)
        {
            // While the builder is live, a null dataSource throws NullReferenceException when
            // torvorioHandle is read. After Dispose the argument is never touched.
            if (m_LDBBuilder != null)
            {
                Module1.ata(m_LDBBuilder, dataSource.torvorioHandle);
            }
            GC.KeepAlive(this);
        }

        /// <summary>开始输出
        ///
        /// </summary>
        [return:MarshalAs(UnmanagedType.U1)]
        public unsafe bool StartPack()
        {

            // Returns false after Dispose instead of calling native code. Otherwise any nonzero
            // native result means success.
            if (m_LDBBuilder != null)
            {
                var result = Module1.asv(m_LDBBuilder) != 0;
                GC.KeepAlive(this);
                return result;

            }
            GC.KeepAlive(this);
            return false;
        }


        /// <summary>检测中止状态
        ///
        /// </summary>
        public bool Escape
        {
          [return:MarshalAs(UnmanagedType.U1)] get
            {
                return m_bEscape;
            }
        }


        public event BIDGetProgressInfoEventHandler BIDGetProgressInfoEvent { add { m_BIDGetProgressInfoEvent = (BIDGetProgressInfoEventHandler)Delegate.Combine(m_BIDGetProgressInfoEvent, value); GC.KeepAlive(this); } remove { m_BIDGetProgressInfoEvent = (BIDGetProgressInfoEventHandler)Delegate.Remove(m_BIDGetProgressInfoEvent, value); GC.KeepAlive(this); } }
        /// <summary>
        /// Sub-progress handlers are kept apart from the main progress handlers and are raised by
        /// OnBIDGetSubProgressInfo.
        /// </summary>
        public event BIDGetSubProgressInfoEventHandler BIDGetSubProgressInfoEvent { add { m_BIDGetSubProgressInfoEvent = (BIDGetSubProgressInfoEventHandler)Delegate.Combine(m_BIDGetSubProgressInfoEvent, value); GC.KeepAlive(this); } remove { m_BIDGetSubProgressInfoEvent = (BIDGetSubProgressInfoEventHandler)Delegate.Remove(m_BIDGetSubProgressInfoEvent, value); GC.KeepAlive(this); } }
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
        {
            // Only explicit disposal releases the native builder.
            if (bDisposing) Cleanup();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }

    }
}
