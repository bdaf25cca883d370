/*
 * Owns a native dig-and-fill analysis base file object created with no arguments. Its one setting,
 * MaxSamplePntNum, is read and written through Module1 calls. Dispose destroys and frees the
 * object once.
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
    public partial class GSODigFillAnalyseBaseFile : IDisposable
    {
        /// <summary>
        /// private protected, so only derived classes in this assembly can see it; it is null once
        /// Cleanup has run.
        /// </summary>
        private protected unsafe TORVORIO.GSDigFillAnalyseBaseFile* m_pDigFillAnalyseBaseFile;

        /// <summary>创建挖填方分析基础文件
        ///
        /// </summary>
        public unsafe GSODigFillAnalyseBaseFile()
        {
            var pHandle = (GSDigFillAnalyseBaseFile*)Module1.@new((ulong)sizeof(GSDigFillAnalyseBaseFile));
            m_pDigFillAnalyseBaseFile = Module1.GSDigFillAnalyseBaseFile_ctor(pHandle);
        }

        private unsafe void Cleanup()
        {
            // The null check makes a second Cleanup a no-op.
            if (m_pDigFillAnalyseBaseFile != null)
            {
                var pHandle = m_pDigFillAnalyseBaseFile;
                Module1.GSDigFillAnalyseBaseFile_dtor(pHandle);
                Module1.@delete(pHandle, (ulong)sizeof(GSDigFillAnalyseBaseFile));
            }
            m_pDigFillAnalyseBaseFile = null;
        }

        /// <summary>获取或设置剖分样品点数量
        ///
        /// </summary>

        public unsafe int MaxSamplePntNum
        {

            get
            {
                var result = Module1.asa(m_pDigFillAnalyseBaseFile);
                GC.KeepAlive(this);
                return result;
            }
            set
            {
                // After Cleanup the setter does nothing, so the value is silently dropped.
                if (m_pDigFillAnalyseBaseFile != null)
                {
                    Module1.asb(m_pDigFillAnalyseBaseFile, value);
                }
                GC.KeepAlive(this);
            }
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
        {
            // The native object is released only when called from Dispose(); a false argument does
            // nothing.
            if (bDisposing) this.Cleanup();
        }

        /// <summary>释放所有资源
        ///
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Finalization is suppressed once native memory is gone.
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }

    }
}
