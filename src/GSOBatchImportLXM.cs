/*
 * Wraps a native LXM-to-cache importer. The constructor keeps the project and save paths in
 * managed fields and creates the native object from all three paths, and Destroy frees that
 * object.
 */
using System;

namespace ZalveTia.Builder
{
    public partial class GSOBatchImportLXM
    {
        /// <summary>
        /// 由 LXM 文件、工程文件路径和保存路径创建导入器
        /// </summary>
        unsafe public GSOBatchImportLXM(string lxmFile, string prjPath, string saveFilePath)
        {
            m_GetPrjPath = prjPath;
            m_GetSaveFilePath = saveFilePath;
            m_pBacheImportLXMToCache = GSNativeExport.GSBacheImportLXMToCache_new(lxmFile, prjPath, saveFilePath);
        }

        unsafe private void Destroy()
        {
            GSC.GSBacheImportLXMToCache* handle = m_pBacheImportLXMToCache;
            if (handle != null)
            {
                GSNativeExport.GSBacheImportLXMToCache_del(handle);
            }
            // Nulling the handle makes a repeated Destroy skip the native delete.
            m_pBacheImportLXMToCache = null;
            GC.KeepAlive(this);
        }
    }
}
