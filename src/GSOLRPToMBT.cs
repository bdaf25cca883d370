/*
 * Drives a native converter created from an LRP data path and an MBT file path. The constructor
 * allocates and constructs it, and MinLevel, MaxLevel and IsTransProjection read and write through
 * Module1 calls. Build returns the native result as a bool, and each native call is followed by
 * GC.KeepAlive(this). Disposal, explicit or not, destroys and frees the native object and nulls
 * the pointer.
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
   public partial class GSOLRPToMBT : IDisposable
    {
        /// <summary>
        /// Owning pointer; it is null after Destroy.
        /// </summary>
        unsafe TORVORIO.GSLRPToMBT* _LRPToMBT;

        /// <summary>
        /// 由LRP数据路径和MBT文件创建转换器
        /// </summary>
        public unsafe GSOLRPToMBT(string lrpPath, string mbtFile)
        {
            // The size must match the sizeof given to @delete in Destroy.
            var pHandle = (GSLRPToMBT*)Module1.@new((ulong)sizeof(GSLRPToMBT));
            _LRPToMBT = Module1.GSLRPToMBT_ctor(pHandle, lrpPath, mbtFile);
        }

        private void Cleanup()
        {
            Destroy();
        }

        private unsafe void Destroy()
        {
            // The null check makes repeated Destroy calls no-ops.
            if (_LRPToMBT != null)
            {
                var pHandle = _LRPToMBT;
                Module1.GSLRPToMBT_dtor(pHandle);
                Module1.@delete(pHandle, (ulong)sizeof(GSLRPToMBT));
            }
            _LRPToMBT = null;
        }

        /// <summary>
        /// 获取或设置剖分最小级别
        /// </summary>
        public  unsafe int MinLevel
        {

            get
            {
                // Read from the native object on each access; nothing is cached here.
                var result =Module1.ati(_LRPToMBT);
                GC.KeepAlive(this);
                return result;
            }
            set
            {
                // Passed through unchecked, so a minimum greater than the maximum is not rejected
                // here.
                Module1.ath(_LRPToMBT,value);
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
                var result = Module1.atk(_LRPToMBT);
                GC.KeepAlive(this);
                return result;
            }
            set
            {
                Module1.atj(_LRPToMBT,value);
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// 是否进行坐标转换
        ///  当TIF影像非LRP坐标系时为TRUE，则先投影到MBT金字塔坐标系
        /// </summary>
        public unsafe bool IsTransProjection
        {
          [return:MarshalAs(UnmanagedType.U1)] get
            {
                // The native side returns a byte, and any nonzero value is true.
                var result = Module1.atm(_LRPToMBT) != 0;
                GC.KeepAlive(this);
                return result;
            }
          [param:MarshalAs(UnmanagedType.U1)] set
            {
                // Converted to 1 or 0 because the native setter takes a byte.
                Module1.atl(_LRPToMBT,value ?(byte)1:(byte)0);
                GC.KeepAlive(this);
            }
        }



        /// <summary>
        /// 执行构建Build
        /// </summary>
        [return:MarshalAs(UnmanagedType.U1)]
        public unsafe bool Build()
        {
            // A nonzero native result maps to true.
            var result = Module1.atn(_LRPToMBT) != 0;
            GC.KeepAlive(this);
            return result;
        }



        /// <summary>
        /// Static and shared by every instance, so each handler added through any instance is
        /// called on every report.
        /// </summary>
        protected static BIDGetProgressInfoEventHandler m_BIDGetProgressInfoEvent;
        public event BIDGetProgressInfoEventHandler BIDGetProgressInfoEvent { add { m_BIDGetProgressInfoEvent = (BIDGetProgressInfoEventHandler)Delegate.Combine(m_BIDGetProgressInfoEvent, value); GC.KeepAlive(this); } remove { m_BIDGetProgressInfoEvent = (BIDGetProgressInfoEventHandler)Delegate.Remove(m_BIDGetProgressInfoEvent, value); GC.KeepAlive(this); } }
        internal static void OnBIDGetProgressInfo(BIDGetProgressInfoEventArgs args)
        {
            // Handlers receive null as the sender.
            if (m_BIDGetProgressInfoEvent != null) m_BIDGetProgressInfoEvent(null, args);
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
        {
            // Destroy runs in both branches, so a false argument releases native memory too.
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
            // Finalization is suppressed after the native object has been destroyed.
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }

    }
}
