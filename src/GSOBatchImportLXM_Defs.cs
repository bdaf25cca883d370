/*
 * Wraps a native LXM-to-cache importer held as a raw pointer. The enum setters turn each managed
 * option into a native integer code and pass it straight through, and Process runs the import on
 * the configured native object. Options apply only once forwarded, so they should be set before
 * Process. The path, origin and origin-flag properties return managed fields rather than querying
 * native code. Progress is reported through two static delegate fields, so handlers added through
 * any instance are shared by all instances, and the internal On* methods raise them with a null
 * sender. Dispose hands cleanup to Destroy.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using ZalveTia.Data;

namespace ZalveTia.Builder
{
    public partial class GSOBatchImportLXM : IDisposable
    {
        #region private member

        /// <summary>
        /// Native importer that every native call here acts on; OriginSetted and OriginPosition
        /// test it for null, while the enum setters and Process pass it without a check.
        /// </summary>
        unsafe private GSC.GSBacheImportLXMToCache* m_pBacheImportLXMToCache;

        unsafe private int m_iNum;

        unsafe private string m_GetPrjPath;

        unsafe private string m_GetSaveFilePath;

        unsafe private bool m_bOrgSetted;

        unsafe private GSOPoint3d m_GetOrgPoint;

        /// <summary>
        /// Static, so one invocation list serves every GSOBatchImportLXM instance; the event
        /// accessors combine into and remove from it.
        /// </summary>
        unsafe protected static BIDGetProgressInfoEventHandler m_BIDGetProgressInfoEvent;

        unsafe protected static BIDGetSubProgressInfoEventHandler m_BIDGetSubProgressInfoEvent;

        #endregion

        /// <summary>
        /// 设置 LXM 项目的高度模式参数
        /// </summary>
        /// <param name="enumAltitudeMode"></param>
        unsafe public void AltitudeMode(Enum_AltitudeMode enumAltitudeMode)
        {
            // Managed members map to native codes that are not in declaration order: Absolute is
            // 2, ClampToGround 0 and RelativeToGround 1. A value matching no case sends nothing
            // and leaves the native mode as it was.
            switch (enumAltitudeMode)
            {
                case Enum_AltitudeMode.AM_Absolute:
                    {
                        GSNativeExport.GSBacheImportLXMToCache_SetAltitudeMode(m_pBacheImportLXMToCache, 2);
                        break;
                    }
                case Enum_AltitudeMode.AM_ClampToGround:
                    {
                        GSNativeExport.GSBacheImportLXMToCache_SetAltitudeMode(m_pBacheImportLXMToCache, 0);
                        break;
                    }
                case Enum_AltitudeMode.AM_RelativeToGround:
                    {
                        GSNativeExport.GSBacheImportLXMToCache_SetAltitudeMode(m_pBacheImportLXMToCache, 1);
                        break;
                    }
            }

            // Keeps this instance reachable until the native call above has returned, so the
            // object holding the pointer is not collected mid-call.
            GC.KeepAlive(this);
        }

        /// <summary>
        /// 设置 LXM 项目的原点选取方式
        /// </summary>
        /// <param name="originType"></param>
        unsafe public void OriginType(Enum_OriginType originType)
        {
            // OT_Default is sent as 0 and OT_Customize as 1; any other value makes no native call.
            switch (originType)
            {
                case Enum_OriginType.OT_Default:
                    {
                        GSNativeExport.GSBacheImportLXMToCache_SetOriginType(m_pBacheImportLXMToCache, 0);
                        break;
                    }
                case Enum_OriginType.OT_Customize:
                    {
                        GSNativeExport.GSBacheImportLXMToCache_SetOriginType(m_pBacheImportLXMToCache, 1);
                        break;
                    }
            }

            GC.KeepAlive(this);
        }

        /// <summary>
        /// 设置 LXM 项目的对象命名方式
        /// </summary>
        /// <param name="nameModel"></param>
        unsafe public void NameMode(Enum_NameMode nameModel)
        {
            // NM_AttributeName is sent as 0 and NM_ObjectNumber as 1; other values are ignored.
            switch (nameModel)
            {
                case Enum_NameMode.NM_AttributeName:
                    {
                        GSNativeExport.GSBacheImportLXMToCache_SetNameMode(m_pBacheImportLXMToCache, 0);
                        break;
                    }
                case Enum_NameMode.NM_ObjectNumber:
                    {
                        GSNativeExport.GSBacheImportLXMToCache_SetNameMode(m_pBacheImportLXMToCache, 1);
                        break;
                    }
            }

            GC.KeepAlive(this);
        }

        /// <summary>
        /// 设置处理纹理的方式
        /// </summary>
        /// <param name="textureProcessMode"></param>
        unsafe public void TextureProcessMode(Enum_TextureProcessMode textureProcessMode)
        {
            // Codes are not in member order: CopyTexture is 1, ConvertToLli 0 and
            // CopyTextureCompression 2. An unlisted value sends nothing.
            switch (textureProcessMode)
            {
                case Enum_TextureProcessMode.TPM_CopyTexture:
                    {
                        GSNativeExport.GSBacheImportLXMToCache_SetTextureProcessMode(m_pBacheImportLXMToCache, 1);
                        break;
                    }
                case Enum_TextureProcessMode.TPM_ConvertToLli:
                    {
                        GSNativeExport.GSBacheImportLXMToCache_SetTextureProcessMode(m_pBacheImportLXMToCache, 0);
                        break;
                    }
                case Enum_TextureProcessMode.TPM_CopyTextureCompression:
                    {
                        GSNativeExport.GSBacheImportLXMToCache_SetTextureProcessMode(m_pBacheImportLXMToCache, 2);
                        break;
                    }
            }

            GC.KeepAlive(this);
        }

        /// <summary>
        /// 以生成工程文件的方式导入 LXM 到 GSScene 调度器缓存
        /// </summary>
        unsafe public void Process()
        {
            // Runs with whatever options the native object holds at this moment, so the setters
            // above must be called first for their values to take effect.
            GSNativeExport.GSBacheImportLXMToCache_Process(m_pBacheImportLXMToCache);

            GC.KeepAlive(this);
        }

        /// <summary>
        /// 获取生成的工程文件的保存路径
        /// </summary>
        public string SaveFilePath
        {
            get
            { return m_GetSaveFilePath; }
        }

        /// <summary>
        /// 外部是否手工指定了投影原点参数
        /// </summary>
        unsafe public bool OriginSetted
        {
            // U1 marshals the bool as a single byte.
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return m_bOrgSetted;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                // With no native object the value is dropped and the getter keeps returning the
                // previous flag, so the cached field always matches what native code was last
                // told.
                if (m_pBacheImportLXMToCache != null)
                {
                    // The native side takes the flag as a byte, 1 for true and 0 for false.
                    GSNativeExport.GSBacheImportLXMToCache_SetOriginSetted(m_pBacheImportLXMToCache, (byte)(value ? 1 : 0));
                    m_bOrgSetted = value;
                }
            }
        }

        /// <summary>
        /// 从 LXM 中读取到的 LXM Project 的原点的大地坐标
        /// </summary>
        unsafe public GSOPoint3d OriginPosition
        {
            get
            {
                // Returns the cached point only while a native object exists; otherwise it returns
                // a fresh (0, 0, 0) point.
                if (m_pBacheImportLXMToCache != null)
                {
                    return m_GetOrgPoint;
                }
                else
                {
                    GSOPoint3d gsop = new GSOPoint3d(0, 0, 0);
                    GC.KeepAlive(this);
                    return gsop;
                }
            }
        }

        /// <summary>
        /// 经 LXM 转换生成的“*.scmpt” 工程文件的全路径
        /// </summary>
        public string PrjPath
        {
            get
            { return m_GetPrjPath; }
        }

        #region Events

        /// <summary>
        /// 处理转换 LXM 过程中的消息
        /// </summary>
        public event BIDGetProgressInfoEventHandler BIDGetProgressInfoEvent
        {
            add
            {
                // Combine appends to the static list; removing the last handler makes Remove
                // return null, which is the case OnBIDGetProgressInfo checks for.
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
        /// 处理转换 LXM 过程中的子消息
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
        /// 该函数请勿调用
        /// </summary>
        /// <param name="args"></param>
        unsafe internal static void OnBIDGetProgressInfo(BIDGetProgressInfoEventArgs args)
        {
            // The field is null when no handler is attached, so the check avoids invoking an empty
            // list; handlers receive null as sender because the method is static and has no
            // instance.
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
            // Same pattern for sub-progress messages: nothing happens without subscribers, and the
            // sender is null.
            if (m_BIDGetSubProgressInfoEvent != null)
            {
                m_BIDGetSubProgressInfoEvent(null, args);
            }
        }

        #endregion

        /// <summary>
        /// 不要直接调用此方法
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Destroy runs only on the disposing path; a call with false releases nothing here.
            if (disposing)
            {
                Destroy();
            }
        }

        /// <summary>
        /// 释放由GSOBatchImportLXM占用的非托管资源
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
