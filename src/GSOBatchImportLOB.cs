/*
 * Wraps a native LOB batch importer created from an input path and a store path, which are also
 * kept as managed strings for the path properties. Callers configure the importer through
 * TextureCompressionMode and ConfigFileCreated, then call Import, which sets file storage and a
 * zero dynamic load value before running. CompressMode picks between two groups of texture
 * compression settings sent to the native side. Progress and sub-progress arrive through two
 * static delegates shared by all instances and raised with a null sender. Dispose deletes the
 * native object and nulls the handle.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using ZalveTia.Data;

using ZalveTia.Globe;


namespace ZalveTia.Builder
{  /// <summary>
    /// 纹理占用内存值的比例
    /// </summary>
   public enum CompressMode
   {
       /// <summary>
       /// 用内存节省（JPEG）相对来说旧图片质量差一些。生成纹理缓存速度较慢
       /// </summary>
       CM_SaveMemoryCompress,
       /// <summary>
       /// 内存（S3TC）消耗较大。生成纹理缓存速度较快,纹理质量较好。
       /// <para>用户最好选择这个选项。因为目前大容量的内存已经很常见了。</para>
       /// </summary>
       CM_DXTCompress
   }
   /// <summary>
   /// 批量导入LOB数据
   /// </summary>
   public partial class GSOBatchImportLOB : IDisposable
   { 
       /// <summary>
       /// 开始导入LOB数据
       /// </summary>
       public unsafe void Import()
       {
           // Import overwrites these two settings just before Run, so any earlier storage type or
           // dynamic load value is replaced with file storage and 0.
           GSC.GSBatchLOBImporter_SetStorageType(m_pBatchLOBImporter, GSC.StorageType.TypeFile);

           GSC.GSBatchLOBImporter_SetDynLoadPer(m_pBatchLOBImporter, 0);
           // Run comes after the storage settings; Import does not check for a disposed handle, so
           // call it only before Dispose.
           GSC.GSBatchLOBImporter_Run(m_pBatchLOBImporter);

           GC.KeepAlive(this);
       }

       /// <summary>
       /// Owned native importer; set by the constructor and cleared to null by dispose.
       /// </summary>
       private protected unsafe GSC.GSBatchLOBImporter* m_pBatchLOBImporter;
       /// <summary>
       /// Copies of the constructor arguments, returned unchanged by ImputFilePath and SaveFilePath
       /// even after Dispose.
       /// </summary>
       private protected string m_GetImputPath;
       private protected string m_GetStorePath;
       private protected bool m_bEscape = false;

       /// <summary>
       /// 由LOB数据路径和保存路径创建导入器
       /// </summary>
       public unsafe GSOBatchImportLOB(string inputPath, string storePath)
       {
           m_GetImputPath = inputPath;
           m_GetStorePath = storePath;
           // The native object receives the same two paths that were stored above.
           m_pBatchLOBImporter = GSC.GSBatchLOBImporter_new(inputPath, storePath);
       }

       private unsafe void dispose()
       {
           // Delete, then null, so repeated Dispose calls skip the delete.
           GSC.GSBatchLOBImporter* handle = m_pBatchLOBImporter;
           if (handle != null)
           {
               GSC.GSBatchLOBImporter_del(handle);
           }
           m_pBatchLOBImporter = null;
           GC.KeepAlive(this);
       }



       /// <summary>
       /// 获取文件路径
       /// </summary>
       public string  ImputFilePath
       {
           get
           {
               return m_GetImputPath;
           }
       }

       /// <summary>
       /// 保存文件路径
       /// </summary>
       public string SaveFilePath
       {
           get
           {
               return m_GetStorePath;
           }
       }

       /// <summary>
       /// 设置纹理压缩
       /// </summary>
       /// <param name="compressMode"></param>
       public unsafe void TextureCompressionMode(CompressMode compressMode)
       {
           // Each mode sets its own group of native options; a value outside the two enum members
           // matches no case and leaves the importer unchanged. For example, CM_SaveMemoryCompress
           // turns quick compression on (1) with rate 0.75, while CM_DXTCompress turns it off (0)
           // and sets texture quality and the high-quality texture rate to 1.
           switch (compressMode)
           { 
               case CompressMode.CM_SaveMemoryCompress:
                    //用内存节省（JPEG）
                    GSC.GSBatchLOBImporter_IsQuickCompress(m_pBatchLOBImporter, 1);
                    GSC.GSBatchLOBImporter_SetQuickCompressRate(m_pBatchLOBImporter, 0.75f);
                           
                    break;
               case CompressMode.CM_DXTCompress:
               //DXT压缩
                         GSC.GSBatchLOBImporter_IsQuickCompress(m_pBatchLOBImporter, 0);
                         GSC.GSBatchLOBImporter_SetTextureQuality(m_pBatchLOBImporter, 1);
                         GSC.GSBatchLOBImporter_SetHiQualityTextureRate(m_pBatchLOBImporter, 1);
                    
                   break;
           }

           GC.KeepAlive(this);
        }

       /// <summary>
       /// 是否终止导入
       /// </summary>
       public bool Escape
       {
           [return: MarshalAs(UnmanagedType.U1)]
           get
           {
               return m_bEscape;
           }
       }

       /// <summary>
       /// 是否已经生成配置文件
       /// </summary>
       public unsafe bool ConfigFileCreated
       {
           [return: MarshalAs(UnmanagedType.U1)]
           get
           {
               // After Dispose the getter reports false instead of querying a null handle; any
               // nonzero native byte counts as true.
               if (m_pBatchLOBImporter != null)
               {
                   bool t = GSC.GSBatchLOBImporter_IsCreateConfigFile(m_pBatchLOBImporter) != 0;
                   GC.KeepAlive(this);
                   return t;
               }
               else
               {
                   GC.KeepAlive(this);
                   return false;
               }
           }
           [param: MarshalAs(UnmanagedType.U1)]
           set 
           {
               if (m_pBatchLOBImporter != null)
               {
                   // The bool is passed as byte 1 or 0; the same native name serves as getter and
                   // setter through its one- and two-argument forms.
                   GSC.GSBatchLOBImporter_IsCreateConfigFile(m_pBatchLOBImporter, value ? (byte)1 : (byte)0);
               }
               GC.KeepAlive(this);
           }
       }

       /// <summary>
       /// Static, so every LOB importer in the process shares these subscriber lists, and handlers
       /// stay registered until removed.
       /// </summary>
       protected static BIDGetProgressInfoEventHandler m_BIDGetProgressInfoEvent;

       /// <summary>
       /// 离线批建构进度提示响应事件
       /// </summary>
       public event BIDGetProgressInfoEventHandler BIDGetProgressInfoEvent
       {
           add
           {
               m_BIDGetProgressInfoEvent = (BIDGetProgressInfoEventHandler)System.Delegate.Combine(m_BIDGetProgressInfoEvent, value);
               GC.KeepAlive(this);
           }
           remove
           {
               m_BIDGetProgressInfoEvent = (BIDGetProgressInfoEventHandler)System.Delegate.Remove(m_BIDGetProgressInfoEvent, value);
               GC.KeepAlive(this);
           }
       }
       protected static BIDGetSubProgressInfoEventHandler m_BIDGetSubProgressInfoEvent;

       /// <summary>
       /// 离线批建构进度提示响应事件
       /// </summary>
       public event BIDGetSubProgressInfoEventHandler BIDGetSubProgressInfoEvent
       {
           add
           {
               m_BIDGetSubProgressInfoEvent = (BIDGetSubProgressInfoEventHandler)System.Delegate.Combine(m_BIDGetSubProgressInfoEvent, value);
               GC.KeepAlive(this);
           }
           remove
           {
               m_BIDGetSubProgressInfoEvent = (BIDGetSubProgressInfoEventHandler)System.Delegate.Remove(m_BIDGetSubProgressInfoEvent, value);
               GC.KeepAlive(this);
           }
       }

       internal static void OnBIDGetProgressInfo(BIDGetProgressInfoEventArgs args)
       {
           if (m_BIDGetProgressInfoEvent != null)
           {
               // The sender is always null; the args carry the progress.
               m_BIDGetProgressInfoEvent(null, args);
           }
       }


       internal static void OnBIDGetSubProgressInfo(BIDGetSubProgressInfoEventArgs args)
       {
           if (m_BIDGetSubProgressInfoEvent != null)
           {
               m_BIDGetSubProgressInfoEvent(null, args);
           }
       }
       #region IDisposable 成员
       protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
       {
           if (disposing)
           {
               #region Managed Cleanup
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
