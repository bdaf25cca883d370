/*
 * Wraps a native converter that builds a TIF file from LRP data at a given path. The constructor
 * creates the native object, Build runs it and maps a nonzero result to true, and Dispose deletes
 * it whatever its argument.
 */
using System;
using System.Runtime.InteropServices;

using ZalveTia.Data;
namespace ZalveTia.Builder
{
    /// <summary>
    /// LRP数据转TIF数据
    /// </summary>
    public class GSOLRPToTif : IDisposable
    {
        private unsafe GSC.GSLRPToTif* _lrpToTif;

        /// <summary>
        /// 由LRP数据路径和TIF文件创建转换器
        /// </summary>
        public unsafe GSOLRPToTif(string lrpPath, string tifFile)
        {
            _lrpToTif = GSC.GSLRPToTif_new(lrpPath, tifFile);
        }

        private void destroy()
        {
            dispose();
        }

        private unsafe void dispose()
        {
            // Deletes before clearing the field; the null check makes a second Dispose do nothing.
            GSC.GSLRPToTif* source = _lrpToTif;
            
            if (source != null)
            {
                GSC.GSLRPToTif_del(source);
            }
            _lrpToTif = null;
        }

        /// <summary>
        /// 开始生成TIFF数据
        /// </summary>
        /// <returns>成功 返回真,失败 返回假</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Build()
        {
            // No null check here, so Build must come before Dispose; a nonzero native return means
            // success.
            bool result = GSC.GSLRPToTif_Build(_lrpToTif) != 0;
            GC.KeepAlive(this);
            return result;
        }

        #region IDisposable 成员
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Both branches release the native converter, so the disposing flag does not change
            // what is freed.
            if (disposing)
            {
                #region Managed Cleanup
                dispose();
                #endregion
            }
            else
            {
                #region Unmanaged Cleanup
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
