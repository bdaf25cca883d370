/*
 * Wraps a native batch raster importer and collects import settings from managed callers. Some
 * settings go straight to the native object: levels, import type, restricted mode and regions,
 * ellipsoid transforms, geo-reference type and storage type. Others are cached and also forwarded:
 * thread count, cache size, no-value filter and multithreading. A third group lives only in
 * managed fields: alpha, band indexes and stretch parameters. Four static delegate fields carry
 * progress, sub-progress, tile-write and metadata messages for all instances, raised by internal
 * On* methods with a null sender, and Dispose hands cleanup to Destroy.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using ZalveTia.Data;

namespace ZalveTia.Builder
{
    public partial class GSOBatchRasterImporter : IDisposable
    {

        /// <summary>
        /// Native importer that the GSNativeExport calls act on. GeoReferenceType, StorageType,
        /// NoValueFilterUsed and MutiThread test it for null; the other members pass it without a
        /// check.
        /// </summary>
        unsafe private GSC.GSBatchRasterImporter* m_pBatchRasterImporter;

        unsafe private GSC.RasterDataAccessorList* m_pListRasterDataAccessor;

        unsafe private GSC.PathList* m_pListSavePath;

        unsafe private GSC.PathList* m_pListSrcPath;

        /// <summary>
        /// Native feature list that SetRestrictedRegions empties and refills; when it is null that
        /// method does nothing.
        /// </summary>
        unsafe private GSC.GSFeatureList* m_pFeatureList;

        #region Propetry Private Members
        private int m_GetRestricMode;

        private int m_GetMaxThreadNum;

        private float m_GetThreadCacheSize;

        private int m_ImportType;

        private bool m_bEscape;

        private bool m_bNoValueFilter;

        private bool m_MutiThread;

        private bool m_bIgnoreAlpha;

        /// <summary>
        /// Band order is kept in managed memory. BandIndexes copies into and out of it, so callers
        /// never hold a reference to this list.
        /// </summary>
        private List<int> m_arrBandIndexes;

        /// <summary>
        /// Holds an Enum_StetchType value stored as int; the StetchType property casts it to and
        /// from the enum.
        /// </summary>
        private int m_nStretchType;//Enum_StetchType
        /// <summary>
        /// Stretch settings are held only in managed fields; nothing in this part sends them to
        /// native code.
        /// </summary>
        private float m_fStretchClipMin;
        private float m_fStretchClipMax;
        private float m_fStretchGama;

        private ulong m_eventID;
        #endregion

        #region Event
        /// <summary>
        /// Each handler field is static, so subscribing through any importer instance adds the
        /// handler for messages from all instances.
        /// </summary>
        unsafe protected static BIDGetProgressInfoEventHandler m_BIDGetProgressInfoEvent;
        unsafe protected static BIDGetSubProgressInfoEventHandler m_BIDGetSubProgressInfoEvent;
        unsafe protected static BIDWriteTileToUserEventHandler m_BIDWriteTileToUserEvent;
        unsafe protected static BIDWriteMetaInfoToUserEventHandler m_BIDWriteMetaInfoToUserEvent;
        #endregion

        private void WillGetInitPara()
        { }

        /// <summary>
        /// 获取消息之间相互顺序的ID,用于检验消息的顺序性
        /// </summary>
        public ulong getEventID()
        {
            // Returns the stored sequence value with no native call.
            return m_eventID;
        }

        /// <summary>
        /// 设置是否忽略影像中的Alpha值
        /// </summary>
        /// 
        public bool IgnoreAlpha
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return m_bIgnoreAlpha;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                // Stored only in the managed field; no native call is made when it changes.
                m_bIgnoreAlpha = value;
            }
        }

        /// <summary>
        /// 设置 TIF 文件参与带组合与顺序
        /// </summary>
        public int[] BandIndexes
        {
            get
            {
                // ToArray returns a new array, so changing the returned array does not alter the
                // stored band order.
                int[] pArrayRet = m_arrBandIndexes.ToArray();
                GC.KeepAlive(this);
                return pArrayRet;
            }
            set
            {
                // Clears before copying so the new array replaces the old order instead of
                // appending; for example, setting {3, 2, 1} after {1, 2} leaves exactly 3, 2, 1.
                m_arrBandIndexes.Clear();

                for (int i = 0; i < value.Length; i++)
                {
                    m_arrBandIndexes.Add(value[i]);
                }

                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// 设置 TIF 文件的拉伸参数类型
        /// </summary>
        public Enum_StetchType StetchType
        {
            get
            {
                // Converts by underlying number, so any int stored comes back as that enum value,
                // even one with no named member.
                return (Enum_StetchType)m_nStretchType;
            }
            set
            {
                m_nStretchType = (int)value;
            }
        }

        /// <summary>
        /// 设置 TIF 文件拉伸的TopHat高限参数类型
        /// </summary>
        public float StretchClipMin
        {
            get
            {
                return m_fStretchClipMin;
            }
            set
            {
                m_fStretchClipMin = value;
            }
        }

        /// <summary>
        /// 设置 TIF 文件拉伸的TopHat低限参数类型
        /// </summary>
        public float StretchClipMax
        {
            get
            {
                return m_fStretchClipMax;
            }
            set
            {
                m_fStretchClipMax = value;
            }
        }

        /// <summary>
        /// 设置 TIF 文件拉伸的Gamma参数类型
        /// </summary>
        public float StretchGama
        {
            get
            {
                return m_fStretchGama;
            }
            set
            {
                m_fStretchGama = value;
            }
        }

        /// <summary>
        /// 影像分块导入 LRP 的最小有效缩放级
        /// </summary>
        unsafe public int MinLevel
        {
            get
            {
                // Read from the native object each time; the levels have no managed cache.
                int level = GSNativeExport.GSBatchRasterImporter_GetMinLevel(m_pBatchRasterImporter);
                GC.KeepAlive(this);
                return level;
            }
            set
            {
                GSNativeExport.GSBatchRasterImporter_SetMinLevel(m_pBatchRasterImporter, value);
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// 影像分块导入 LRP 的最大有效级
        /// </summary>
        unsafe public int MaxLevel
        {
            get
            {
                int level = GSNativeExport.GSBatchRasterImporter_GetMaxLevel(m_pBatchRasterImporter);
                GC.KeepAlive(this);
                return level;
            }
            set
            {
                // Forwarded as given; this setter does no range check against MinLevel.
                GSNativeExport.GSBatchRasterImporter_SetMaxLevel(m_pBatchRasterImporter, value);
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// 设置将 TIF 导入 LRP 的类型
        /// </summary>
        /// <param name="importType"></param>
        unsafe public void SetImportType(Enum_ImportType importType)
        {
            // IT_Image is sent as 0 and IT_Terrain as 1; any other value sends nothing.
            switch (importType)
            {
                case Enum_ImportType.IT_Image:
                    {
                        GSNativeExport.GSBatchRasterImporter_SetImportType(m_pBatchRasterImporter, 0);
                        break;
                    }
                case Enum_ImportType.IT_Terrain:
                    {
                        GSNativeExport.GSBatchRasterImporter_SetImportType(m_pBatchRasterImporter, 1);
                        break;
                    }
            }

            GC.KeepAlive(this);
        }

        /// <summary>
        /// 设置限制区域模式
        /// </summary>
        /// <param name="restricMode"></param>
        unsafe public void SetRestricMode(Enum_RestricMode restricMode)
        {
            // NoFilter is sent as 0, PrecisionFilter as 1 and RougnFilter as 2; an unlisted value
            // leaves the native mode unchanged.
            switch (restricMode)
            {
                case Enum_RestricMode.RM_NoFilter:
                    {
                        GSNativeExport.GSBatchRasterImporter_SetRestrictedMode(m_pBatchRasterImporter, 0);
                        break;
                    }
                case Enum_RestricMode.RM_PrecisionFilter:
                    {
                        GSNativeExport.GSBatchRasterImporter_SetRestrictedMode(m_pBatchRasterImporter, 1);
                        break;
                    }
                case Enum_RestricMode.RM_RougnFilter:
                    {
                        GSNativeExport.GSBatchRasterImporter_SetRestrictedMode(m_pBatchRasterImporter, 2);
                        break;
                    }
            }

            GC.KeepAlive(this);
        }

        /// <summary>
        /// 设置限制区域
        /// </summary>
        /// <param name="features"></param>
        unsafe public void SetRestrictedRegions(GSOFeatures features)
        {
            // A null or empty collection returns without touching the native list, so previously
            // set regions stay in place rather than being cleared.
            int length = features != null ? features.Length : 0;

            if (features != null && (length >= 1))
            {
                GSC.GSFeature* pFeature;

                if (m_pFeatureList != null)
                {
                    // Setting length 0 empties the list first, so this call replaces earlier
                    // regions instead of adding to them.
                    GSNativeExport.GSFeatureList_SetLength(m_pFeatureList, 0);

                    for (int i = 0; i < length; i++)
                    {

                        // Each feature is read from the native array behind features. Entries that
                        // come back null are skipped, so three features with the second one null
                        // leave two regions.
                        pFeature = GSNativeExport.GSFeatureArray_GetAtIndex(features.gscHandle, i);

                        if (pFeature != null)
                        {
                            GSNativeExport.GSFeatureList_Add(m_pFeatureList, pFeature, 1);
                        }
                    }

                    GC.KeepAlive(this);
                }
            }
        }

        /// <summary>
        /// 清除原有的坐标转换参数
        /// </summary>
        unsafe public void ClearEllipsoidTransParam()
        {
            // Passes straight to the native importer; there is no managed copy of the transform to
            // reset.
            GSNativeExport.GSBatchRasterImporter_ClearEllipsoidTransParam(m_pBatchRasterImporter);

            GC.KeepAlive(this);
        }

        /// <summary>
        /// 是否存在坐标转换参数
        /// </summary>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool HasEllipsoidTransParam()
        {
            // A nonzero native result means a transform is present; 0 maps to false.
            int bRet = GSNativeExport.GSBatchRasterImporter_HasEllipsoidTransParam(m_pBatchRasterImporter);

            GC.KeepAlive(this);

            return bRet != 0;
        }

        /// <summary>
        /// 使用给定的参数设置内部椭球到外部椭球的坐标转换参数（七参数转换的子集）
        /// </summary>
        /// <param name="deltaX"></param>
        /// <param name="deltaY"></param>
        /// <param name="rotate"></param>
        /// <param name="scale"></param>
        unsafe public void SetEllipsoidTrans4Param(double deltaX, double deltaY, double rotate, double scale)
        {
            // The four values are forwarded unchanged in this order: deltaX, deltaY, rotate,
            // scale.
            GSNativeExport.GSBatchRasterImporter_SetEllipsoidTrans4Param(m_pBatchRasterImporter, deltaX, deltaY, rotate, scale);

            GC.KeepAlive(this);
        }

        /// <summary>
        /// 使用给定的参数设置外部椭球到内部椭球的坐标转换参数（七参数转换的子集）
        /// </summary>
        /// <param name="deltaX"></param>
        /// <param name="deltaY"></param>
        /// <param name="rotate"></param>
        /// <param name="scale"></param>
        unsafe public void SetEllipsoidTrans4InvertParam(double deltaX, double deltaY, double rotate, double scale)
        {
            // Takes the same four values as SetEllipsoidTrans4Param but goes through the
            // inverse-direction native setter.
            GSNativeExport.GSBatchRasterImporter_SetEllipsoidTrans4InvertParam(m_pBatchRasterImporter, deltaX, deltaY, rotate, scale);

            GC.KeepAlive(this);
        }

        /// <summary>
        /// 设置导入过程中的最大线程数
        /// </summary>
        unsafe public int MaxThreadNum
        {
            get
            {
                return m_GetMaxThreadNum;
            }
            set
            {
                // The cached value is updated before the native call, and the getter returns this
                // cache without asking native code.
                m_GetMaxThreadNum = value;
                GSNativeExport.GSBatchRasterImporter_SetMaxThreadNum(m_pBatchRasterImporter, value);
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// 设置导入时每个线程可以使用的内存
        /// </summary>
        unsafe public float ThreadCacheSize
        {
            get
            {
                return m_GetThreadCacheSize;
            }
            set
            {
                // Cached first and then forwarded; the getter returns this cached float, not a
                // native read.
                m_GetThreadCacheSize = value;
                GSNativeExport.GSBatchRasterImporter_SetThreadCacheSize(m_pBatchRasterImporter, value);
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// 是否放弃导入
        /// </summary>
        public bool Escape
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // Returned as stored; no native call is made.
                return m_bEscape;
            }
        }

        /// <summary>
        /// 获取或设置当前影像数据的地理参考类型
        /// </summary>
        unsafe public EnumGeoReferenceType GeoReferenceType
        {
            get
            {
                // Without a native object the getter returns default(EnumGeoReferenceType), which
                // is the enum's value 0, and the setter drops the new value.
                if (m_pBatchRasterImporter != null)
                {
                    GSC.GSEGeoReferenceType type = GSNativeExport.GSBatchRasterImporter_GetGeoReferenceType(m_pBatchRasterImporter);

                    GC.KeepAlive(this);

                    // Cast by underlying number, so the managed and native geo-reference enums
                    // must keep matching values.
                    return (EnumGeoReferenceType)type;
                }
                else
                {
                    GC.KeepAlive(this);
                    return default(EnumGeoReferenceType);
                }
            }
            set
            {
                if (m_pBatchRasterImporter != null)
                {
                    GSNativeExport.GSBatchRasterImporter_SetGeoReferenceType(m_pBatchRasterImporter, value);
                }

                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// 设置从tif影像文件转换为lrp的存储类型（0 => LRP,1 => OID模式）
        /// </summary>
        unsafe public EnumStorageType StorageType
        {
            get
            {
                // With no native object the getter reports EnumStorageType.LRP and the setter
                // ignores the value.
                if (m_pBatchRasterImporter != null)
                {
                    GSC.GSERIStorageType iStorageType = GSNativeExport.GSBatchRasterImporter_GetStorageType(m_pBatchRasterImporter);

                    GC.KeepAlive(this);

                    return (EnumStorageType)iStorageType;
                }
                else
                {
                    GC.KeepAlive(this);
                    return EnumStorageType.LRP;
                }
            }
            set
            {
                if (m_pBatchRasterImporter != null)
                {
                    // Cast by underlying number from the managed enum to the native storage enum.
                    GSNativeExport.GSBatchRasterImporter_SetStorageType(m_pBatchRasterImporter, (GSC.GSERIStorageType)value);
                }

                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// 设置无效值过滤
        /// </summary>
        unsafe public bool NoValueFilterUsed
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return m_bNoValueFilter;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                // The cache is written only after the native call and only when a native object
                // exists, so the getter reflects what native code was last told.
                if (m_pBatchRasterImporter != null)
                {
                    // Sent to native code as a byte, 1 for true and 0 for false.
                    GSNativeExport.GSBatchRasterImporter_SetNoValueFilterUsed(m_pBatchRasterImporter, (byte)(value ? 1 : 0));
                    m_bNoValueFilter = value;
                }
            }
        }

        /// <summary>
        /// 设置更新瓦片过程中是否使用多线程
        /// </summary>
        unsafe public bool MutiThread
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return m_MutiThread;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                // Same rule as NoValueFilterUsed: with no native object the new value is dropped
                // and the cached flag is kept.
                if (m_pBatchRasterImporter != null)
                {
                    GSNativeExport.GSBatchRasterImporter_SetMultiThread(m_pBatchRasterImporter, (byte)(value ? 1 : 0));
                    m_MutiThread = value;
                }
            }
        }

        #region Events
        /// <summary>
        /// 处理影像转换(导入)过程中的消息（如：业务异常消息、执行阶段消息等）
        /// </summary>
        public event BIDGetProgressInfoEventHandler BIDGetProgressInfoEvent
        {
            add
            {
                // Combine appends to the static list; when the last handler is removed, Remove
                // returns null and the matching On* check skips the call.
                m_BIDGetProgressInfoEvent = Delegate.Combine(m_BIDGetProgressInfoEvent, value) as BIDGetProgressInfoEventHandler;
                GC.KeepAlive(this);
            }

            remove
            {
                m_BIDGetProgressInfoEvent = Delegate.Remove(m_BIDGetProgressInfoEvent, value) as BIDGetProgressInfoEventHandler;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// 处理子消息
        /// </summary>
        public event BIDGetSubProgressInfoEventHandler BIDGetSubProgressInfoEvent
        {
            add
            {
                m_BIDGetSubProgressInfoEvent = Delegate.Combine(m_BIDGetSubProgressInfoEvent, value) as BIDGetSubProgressInfoEventHandler;
                GC.KeepAlive(this);
            }

            remove
            {
                m_BIDGetSubProgressInfoEvent = Delegate.Remove(m_BIDGetSubProgressInfoEvent, value) as BIDGetSubProgressInfoEventHandler;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// 处理写影像过程中的消息
        /// </summary>
        public event BIDWriteTileToUserEventHandler BIDWriteTileToUserEvent
        {
            add
            {
                m_BIDWriteTileToUserEvent = Delegate.Combine(m_BIDWriteTileToUserEvent, value) as BIDWriteTileToUserEventHandler;
                GC.KeepAlive(this);
            }

            remove
            {
                m_BIDWriteTileToUserEvent = Delegate.Remove(m_BIDWriteTileToUserEvent, value) as BIDWriteTileToUserEventHandler;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// 处理影像存储是的图层的元数据信息
        /// </summary>
        public event BIDWriteMetaInfoToUserEventHandler BIDWriteMetaInfoToUserEvent
        {
            add
            {
                m_BIDWriteMetaInfoToUserEvent = Delegate.Combine(m_BIDWriteMetaInfoToUserEvent, value) as BIDWriteMetaInfoToUserEventHandler;
                GC.KeepAlive(this);
            }

            remove
            {
                m_BIDWriteMetaInfoToUserEvent = Delegate.Remove(m_BIDWriteMetaInfoToUserEvent, value) as BIDWriteMetaInfoToUserEventHandler;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// 该函数请勿调用
        /// </summary>
        /// <param name="args"></param>
        unsafe internal static void OnBIDGetProgressInfo(BIDGetProgressInfoEventArgs args)
        {
            // Does nothing when no handler is attached; handlers get a null sender because these
            // static raisers have no instance.
            if (m_BIDGetProgressInfoEvent != null)
            {
                m_BIDGetProgressInfoEvent(null, args);
            }
        }

        /// <summary>
        /// 该函数请勿调用
        /// </summary>
        /// <param name="args"></param>
        unsafe internal static void OnBIDGetSubProgressInfo(BIDGetSubProgressInfoEventArgs args)
        {
            if (m_BIDGetSubProgressInfoEvent != null)
            {
                m_BIDGetSubProgressInfoEvent(null, args);
            }
        }

        /// <summary>
        /// 该函数请勿调用
        /// </summary>
        /// <param name="args"></param>
        unsafe internal static void OnBIDWriteTileToUser(BIDWriteTileToUserEventArgs args)
        {
            // Raises the tile-write handlers; as with the other raisers, a null field means no
            // subscriber and no call.
            if (m_BIDWriteTileToUserEvent != null)
            {
                m_BIDWriteTileToUserEvent(null, args);
            }
        }

        /// <summary>
        /// 该函数请勿调用
        /// </summary>
        /// <param name="args"></param>
        unsafe internal static void OnBIDWriteMetaInfoToUser(BIDWriteMetaInfoToUserEventArgs args)
        {
            // Raises the metadata handlers under the same null check and with the same null
            // sender.
            if (m_BIDWriteMetaInfoToUserEvent != null)
            {
                m_BIDWriteMetaInfoToUserEvent(null, args);
            }
        }
        #endregion

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Destroy runs only when disposing is true; a call with false releases nothing here.
            if (disposing)
            {
                Destroy();
            }
        }

        /// <summary>
        /// 释放由GSOBatchRasterImporter占用的非托管资源
        /// </summary>
        unsafe public void Dispose()
        {
            Dispose(true);
            // Tells the runtime not to run a finalizer for this object after the explicit release.
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}
