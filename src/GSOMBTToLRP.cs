/*
 * Drives a native converter created from an MBT file path and an LRP data path, and has the same
 * shape as GSOLRPToMBT minus the projection flag. The constructor allocates and constructs it,
 * MinLevel and MaxLevel go through Module1 calls, and Build returns the native result as a bool.
 * Each call is followed by GC.KeepAlive(this). Disposal in either branch destroys and frees the
 * native object.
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
   public partial class GSOMBTToLRP : IDisposable
    {
        /// <summary>
        /// Owning pointer; it is null once Destroy has run.
        /// </summary>
        unsafe TORVORIO.GSMBTToLRP* _MBTToLRP;

        /// <summary>
        /// 由MBT文件和LRP数据路径创建转换器
        /// </summary>
        public unsafe GSOMBTToLRP(string mbtFile, string lrpPath)
        {
            // Allocated with sizeof the native type; Destroy frees it with the same size.
            var pHandle = (GSMBTToLRP*)Module1.@new((ulong)sizeof(GSMBTToLRP));
            _MBTToLRP = Module1.GSMBTToLRP_ctor(pHandle, mbtFile, lrpPath);
        }

        private void Cleanup()
        {
            Destroy();
        }

        private unsafe void Destroy()
        {
            // The null check makes a second Destroy a no-op.
            if (_MBTToLRP != null)
            {
                var pHandle = _MBTToLRP;
                Module1.GSMBTToLRP_dtor(pHandle);
                Module1.@delete(pHandle, (ulong)sizeof(GSMBTToLRP));
            }
            _MBTToLRP = null;
        }

        /// <summary>
        /// 获取或设置剖分最小级别
        /// </summary>
        public unsafe int MinLevel
        {

            get
            {
                // Read fresh from the native object on every access.
                var result = Module1.atu(_MBTToLRP);
                GC.KeepAlive(this);
                return result;
            }
            set
            {
                // No range check is done; the value goes straight to native code.
                Module1.att(_MBTToLRP, value);
                GC.KeepAlive(this);
            }
        }
        /// <summary>
        /// 获取或设置剖分最大级别
        /// </summary>
        public unsafe int MaxLevel
        {

            get
            {
                var result = Module1.atw(_MBTToLRP);
                GC.KeepAlive(this);
                return result;
            }
            set
            {
                Module1.atv(_MBTToLRP, value);
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// 执行构建Build
        /// </summary>
        [return:MarshalAs(UnmanagedType.U1)]
        public unsafe bool Build()
        {
            // A nonzero native result maps to true, and zero maps to false.
            var result = Module1.atx(_MBTToLRP) != 0;
            GC.KeepAlive(this);
            return result;
        }



        /// <summary>
        /// Static, so handlers are shared across all instances.
        /// </summary>
        protected static BIDGetProgressInfoEventHandler m_BIDGetProgressInfoEvent;
        public event BIDGetProgressInfoEventHandler BIDGetProgressInfoEvent { add { m_BIDGetProgressInfoEvent = (BIDGetProgressInfoEventHandler)Delegate.Combine(m_BIDGetProgressInfoEvent, value); GC.KeepAlive(this); } remove { m_BIDGetProgressInfoEvent = (BIDGetProgressInfoEventHandler)Delegate.Remove(m_BIDGetProgressInfoEvent, value); GC.KeepAlive(this); } }
        internal static void OnBIDGetProgressInfo(BIDGetProgressInfoEventArgs args)
        {
            // The sender is always null.
            if (m_BIDGetProgressInfoEvent != null) m_BIDGetProgressInfoEvent(null, args);
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
        {
            // Both branches call Destroy, so native memory is released even without explicit
            // disposal.
            if (bDisposing) Destroy();
            else
            {
                Destroy();
            }
        }

        /// <summary>
        /// 释放所有资源
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Tells the runtime not to finalize this instance once it has been disposed.
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }

    }
}
