/*
 * Owns two native objects, the batch importer and the feature list for its restricted region, plus
 * a managed band index list that starts empty. Destroy frees both native objects.
 */
using System;
using System.Collections.Generic;

namespace ZalveTia.Builder
{
    public partial class GSOBatchRasterImporter
    {
        /// <summary>
        /// 创建影像批量导入器及其限制区域列表
        /// </summary>
        unsafe public GSOBatchRasterImporter()
        {
            m_pBatchRasterImporter = GSNativeExport.GSBatchRasterImporter_new();
            m_pFeatureList = GSNativeExport.GSFeatureList_new();
            m_arrBandIndexes = new List<int>();
        }

        unsafe private void Destroy()
        {
            GSC.GSBatchRasterImporter* handle = m_pBatchRasterImporter;
            if (handle != null)
            {
                GSNativeExport.GSBatchRasterImporter_del(handle);
            }
            m_pBatchRasterImporter = null;

            // Each handle is checked and nulled on its own, so a null importer does not stop the
            // feature list from being freed.
            GSC.GSFeatureList* featureList = m_pFeatureList;
            if (featureList != null)
            {
                GSNativeExport.GSFeatureList_del(featureList);
            }
            m_pFeatureList = null;
            GC.KeepAlive(this);
        }
    }
}
