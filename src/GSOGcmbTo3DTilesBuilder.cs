/*
 * Wraps a native builder created from a GCMB file path and an output folder. The constructor
 * allocates native memory sized to the native type and constructs the builder there. MinLevel,
 * MaxLevel and Build pass that pointer to Module1 functions, each followed by GC.KeepAlive(this).
 * Progress handlers are kept in a static delegate that all instances share, and are raised with a
 * null sender. Dispose destroys and frees the native object and nulls the pointer.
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
   public partial class GSOGcmbTo3DTilesBuilder : IDisposable
    {
        unsafe TORVORIO.GSGcmbTo3DTilesBuilder* m_pGcmbTo3DTilesBuilder;

        /// <summary>由GCMB文件和输出文件夹创建3DTiles构建器
        ///
        /// </summary>
        public unsafe GSOGcmbTo3DTilesBuilder(string gcmbFile, string outputFolder)
        {
            // Cleanup frees with the same sizeof, which keeps the allocation and free sizes
            // paired.
            var pHandle = (GSGcmbTo3DTilesBuilder*)Module1.@new((ulong)sizeof(GSGcmbTo3DTilesBuilder));
            m_pGcmbTo3DTilesBuilder = Module1.GSGcmbTo3DTilesBuilder_ctor(pHandle, gcmbFile, outputFolder);
        }

        private unsafe void Cleanup()
        {
            // The null check turns a repeated Cleanup into a no-op.
            if (m_pGcmbTo3DTilesBuilder != null)
            {
                var pHandle = m_pGcmbTo3DTilesBuilder;
                Module1.GSGcmbTo3DTilesBuilder_dtor(pHandle);
                Module1.@delete(pHandle, (ulong)sizeof(GSGcmbTo3DTilesBuilder));
            }
            m_pGcmbTo3DTilesBuilder = null;
        }

        /// <summary>获取或设置剖分最小级别
        ///
        /// </summary>

        public unsafe int MinLevel
        {

            get
            {
                // The getter calls Module1.ask and the setter calls Module1.asj; nothing is cached
                // in managed code.
                var result = Module1.ask(m_pGcmbTo3DTilesBuilder);
                GC.KeepAlive(this);
                return result;
            }
            set
            {
                Module1.asj(m_pGcmbTo3DTilesBuilder, value);
                GC.KeepAlive(this);
            }
        }

        /// <summary>获取或设置剖分最大级别
        ///
        /// </summary>
        public unsafe int MaxLevel
        {

            get
            {
                var result = Module1.asi(m_pGcmbTo3DTilesBuilder);
                GC.KeepAlive(this);
                return result;
            }
            set
            {
                Module1.ash(m_pGcmbTo3DTilesBuilder, value);
                GC.KeepAlive(this);
            }
        }


        [return:MarshalAs(UnmanagedType.U1)]
        public unsafe bool Build()
        {
            // A nonzero native result maps to true, and zero maps to false.
            var result = Module1.asl(m_pGcmbTo3DTilesBuilder) != 0;
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Nothing sets it and no member reads it.
        /// </summary>
        ulong m_eventID;

        protected static BIDGetProgressInfoEventHandler m_BIDGetProgressInfoEvent;
        /// <summary>
        /// Combine on a null field yields the new handler alone, and removing the last handler sets
        /// the field back to null.
        /// </summary>
        public event BIDGetProgressInfoEventHandler BIDGetProgressInfoEvent { add { m_BIDGetProgressInfoEvent = (BIDGetProgressInfoEventHandler)Delegate.Combine(m_BIDGetProgressInfoEvent, value); GC.KeepAlive(this); } remove { m_BIDGetProgressInfoEvent = (BIDGetProgressInfoEventHandler)Delegate.Remove(m_BIDGetProgressInfoEvent, value); GC.KeepAlive(this); } }
        internal static void OnBIDGetProgressInfo(BIDGetProgressInfoEventArgs args)
        {
            // Handlers receive null as the sender, so one handler list serves every instance.
            if (m_BIDGetProgressInfoEvent != null) m_BIDGetProgressInfoEvent(null, args);
        }


        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
        {
            // Only explicit disposal releases native memory.
            if (bDisposing) Cleanup();
        }

        /// <summary>释放所有资源
        ///
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }

    }
}
