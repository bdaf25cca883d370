/*
 * Wraps a native raster merger held as a raw pointer. NoValueFilterMode and StorageType forward
 * settings to it, and the three Merge methods run a merge and turn the native int result into a
 * bool. Progress handlers live in one static delegate shared by all instances and are raised by
 * OnBIDGetProgressInfo with a null sender. SaveFilePath, Escape and EventID return managed fields
 * without native calls.
 */
using System;
using System.Runtime.InteropServices;
using ZalveTia.Data;

namespace ZalveTia.Builder
{
    public partial class GSOBatchMergeRaster : IDisposable
    {
        /// <summary>
        /// Native merger object that every method and the StorageType property here forward to.
        /// </summary>
        unsafe private GSC.GSRasterMerge* m_pBatchMergeRaster;

        private double m_GetNoValueHeight;

        private double m_GetTerrainNoValue;

        private double m_GetThreshold;

        private int m_iModel;

        private string m_SaveFilePath;

        private bool m_bEscape;

        private ulong m_eventID;

        unsafe protected static BIDGetProgressInfoEventHandler m_BIDGetProgressInfoEvent;

        #region method


        /// <summary>
        /// 设置无效值的过滤方式
        /// </summary>
        unsafe public void NoValueFilterMode(Enum_NoValueFilterMode noValueFilterMode)
        {
            // OverlapRegion is sent as 1 and Allregion as 2; any other value makes no native call
            // and leaves the mode unchanged.
            switch (noValueFilterMode)
            {
                case Enum_NoValueFilterMode.NVFM_OverlapRegion:
                    {
                        GSNativeExport.GSRasterMerge_SetNoValueFilterMode(m_pBatchMergeRaster, 1);
                        break;
                    }
                case Enum_NoValueFilterMode.NVFM_Allregion:
                    {
                        GSNativeExport.GSRasterMerge_SetNoValueFilterMode(m_pBatchMergeRaster, 2);
                        break;
                    }
            }

            GC.KeepAlive(this);
        }

        /// <summary>
        /// 以 LRP 存储模式，将参与融合的影像进行融合
        /// </summary>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool MergeToLRPImage()
        {
            // The native call reports success as a nonzero int, so for example 1 becomes true and
            // 0 becomes false.
            int bRet = GSNativeExport.GSRasterMerge_MergeImage_And_SavetoScp(m_pBatchMergeRaster);

            GC.KeepAlive(this);

            return bRet != 0;
        }

        /// <summary>
        /// 以主键 OID 存储模式，将参与融合的影像进行融合
        /// </summary>
        /// <returns>返回是否融合成功</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool MergeToImage()
        {
            // Works like MergeToLRPImage but through the non-LRP merge entry point; nonzero still
            // means success.
            int bRet = GSNativeExport.GSRasterMerge_MergeImage(m_pBatchMergeRaster);

            GC.KeepAlive(this);

            return bRet != 0;
        }

        /// <summary>
        /// 以 LRP 存储方式融合地形
        /// </summary>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool MergeToLRPTerrain()
        {
            // Merges terrain through the save-to-LRP entry point; the int result becomes a bool
            // the same way.
            int bRet = GSNativeExport.GSRasterMerge_MergeTerrain_And_SavetoScp(m_pBatchMergeRaster);

            GC.KeepAlive(this);

            return bRet != 0;
        }

        #endregion

        #region Properety

        /// <summary>
        /// 获取融合之后生成的“*.scmx”文件的全路径
        /// </summary>
        public string SaveFilePath
        {
            get
            { return m_SaveFilePath; }
        }

        /// <summary>
        /// 设置生成 scmx 时的存储类型
        /// <para>QTP:按 OID 模式存储</para>
        /// <para>LXP:按 LOP 模式存储</para>
        /// </summary>
        unsafe public EnumMergeStorageType StorageType
        {
            get
            {
                // The casts convert by underlying number, so EnumMergeStorageType and the native
                // storage enum must keep matching values in both directions.
                GSC.GSERIStorageType iStorageType = GSNativeExport.GSRasterMerge_GetStorageType(m_pBatchMergeRaster);
                GC.KeepAlive(this);
                return (EnumMergeStorageType)iStorageType;
            }
            set
            {
                GSNativeExport.GSRasterMerge_SetStorageType(m_pBatchMergeRaster, (GSC.GSERIStorageType)value);
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// 是否放弃融合
        /// </summary>
        public bool Escape
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // Only a getter exists, and nothing in the class writes the field.
                return m_bEscape;
            }
        }

        /// <summary>
        /// 获取消息之间相互顺序的ID,用于检验消息的顺序性
        /// </summary>
        public ulong EventID
        {
            get
            {
                // Returned as stored; the getter makes no native call.
                return m_eventID;
            }
        }

        /// <summary>
        /// 处理融合影像过程中的消息（如：业务异常消息、执行阶段消息等）
        /// </summary>
        public event BIDGetProgressInfoEventHandler BIDGetProgressInfoEvent
        {
            add
            {
                // The field is static, so a handler added through one merger receives messages for
                // every instance.
                m_BIDGetProgressInfoEvent = Delegate.Combine(m_BIDGetProgressInfoEvent, value) as BIDGetProgressInfoEventHandler;
                GC.KeepAlive(this);
            }

            remove
            {
                m_BIDGetProgressInfoEvent = Delegate.Remove(m_BIDGetProgressInfoEvent, value) as BIDGetProgressInfoEventHandler;
                GC.KeepAlive(this);
            }
        }


        #endregion

        /// <summary>
        /// 该函数请勿调用
        /// </summary>
        /// <param name="args"></param>
        unsafe internal static void OnBIDGetProgressInfo(BIDGetProgressInfoEventArgs args)
        {
            // Returns quietly when nothing is subscribed; the sender passed is null because the
            // method is static.
            if (m_BIDGetProgressInfoEvent != null)
            {
                m_BIDGetProgressInfoEvent(null, args);
            }
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Only the disposing path calls Destroy; with false nothing is released here.
            if (disposing)
            {
                Destroy();
            }
        }

        /// <summary>
        /// 释放由GSOBatchMergeRaster占用的非托管资源
        /// </summary>
        unsafe public void Dispose()
        {
            Dispose(true);
            // Stops any finalizer for this object from running after the explicit release above.
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}
