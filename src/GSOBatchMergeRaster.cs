/*
 * Wraps a native raster merger with the same ownership pattern: the constructor creates the native
 * object from the source folder and save path, and Destroy deletes it once and nulls the handle.
 */
using System;

namespace ZalveTia.Builder
{
    public partial class GSOBatchMergeRaster
    {
        /// <summary>
        /// 由参与融合的影像所在文件夹和“*.scmx”保存路径创建融合器
        /// </summary>
        unsafe public GSOBatchMergeRaster(string sourceFolder, string saveFilePath)
        {
            // Only the save path is kept on the managed side; the source folder goes to the native
            // object alone.
            m_SaveFilePath = saveFilePath;
            m_pBatchMergeRaster = GSNativeExport.GSRasterMerge_new(sourceFolder, saveFilePath);
        }

        unsafe private void Destroy()
        {
            GSC.GSRasterMerge* handle = m_pBatchMergeRaster;
            if (handle != null)
            {
                GSNativeExport.GSRasterMerge_del(handle);
            }
            m_pBatchMergeRaster = null;
            GC.KeepAlive(this);
        }
    }
}
