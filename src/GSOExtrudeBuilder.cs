using System;

namespace ZalveTia.Builder
{
    public partial class GSOExtrudeBuilder
    {
        /// <summary>
        /// 创建拉伸构建器
        /// </summary>
        unsafe public GSOExtrudeBuilder()
            : this(GSNativeExport.GSExtrudeBuilder_new())
        {
        }

        /// <summary>
        /// Frees the native builder only when this wrapper owns it.
        /// </summary>
        unsafe private void Destroy()
        {
            GSC.GSExtrudeBuilder* handle = m_pExtrudeBuilder;
            if (handle != null && m_bDisposable)
            {
                GSNativeExport.GSExtrudeBuilder_del(handle);
            }
            m_pExtrudeBuilder = null;
            GC.KeepAlive(this);
        }
    }
}
