/*
 * Wraps a native road cross-section manager for cut and fill work, created after a license check.
 * Two float properties read and write native settings for the generated TIF, Cancel sends a stop
 * request, and progress comes through a static Stepped delegate shared by every manager. When the
 * handle is null after Dispose, GenerateTifResolution reads -1, GenerateTifDeltaZ reads 0, and
 * writes are dropped.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using ZalveTia.Data;

using ZalveTia.Globe;


namespace ZalveTia.Builder
{
    /// <summary>
    /// 道路横断面管理类，用于计算修路填方开槽
    /// </summary>
    public class GSORoadCrossSectionManager : IDisposable
        
   {
       /// <summary>
       /// Exposes the raw native pointer to other code in the assembly; it becomes null after
       /// Dispose, so callers must check it.
       /// </summary>
       internal unsafe GSC.GSRoadCrossSectionManager* gscHandle
        {
            get { return _analysisCutFill; }
        }

       private protected unsafe GSC.GSRoadCrossSectionManager* _analysisCutFill;
       private protected bool m_bDisposable ;

       public unsafe GSORoadCrossSectionManager()
       {
           // The license is checked before the native object is created.
           ZalveTia.Builder.GSOLicenseManager.CheckLicense();
           _analysisCutFill = GSC.GSRoadCrossSectionManager_new();
           m_bDisposable = true;
       }
       /// <summary>
       /// Static, so every manager shares one Stepped subscriber list; OnStepped raises it with a
       /// null sender.
       /// </summary>
       protected static ZalveTia.Globe.SteppedEventHandler m_stepped;
       private unsafe void dispose()
       {
           GSC.GSRoadCrossSectionManager* handle = _analysisCutFill;
           if (handle != null)
           {
               GSC. GSRoadCrossSectionManager_del(handle);
           }
           _analysisCutFill = null;
           GC.KeepAlive(this);
       }

       /// <summary>
       /// 里程离散精度 套控间最小间距
       /// </summary>
       public unsafe float GenerateTifResolution
       {
           get
           {
               if (_analysisCutFill != null)
               {
                   float result = GSC.GSRoadCrossSectionManager_GeneratTifResolution(_analysisCutFill);
                   GC.KeepAlive(this);
                   return result;
               }
               else
               {
                   GC.KeepAlive(this);
                   // -1 is returned while disposed, so a negative resolution marks a missing
                   // manager, whereas the disposed value 0 of GenerateTifDeltaZ cannot be told
                   // apart from a real 0.
                   return -1;
               }
           }
           set
           {
               if (_analysisCutFill != null)
               {
                   GSC.GSRoadCrossSectionManager_GeneratTifResolution(_analysisCutFill, value);
               }
               GC.KeepAlive(this);
           }
       }


       /// <summary>
       /// 设置套控间水平间距和垂直间距，影响整个管理器的处理过程
       /// </summary>
       public unsafe float GenerateTifDeltaZ
       {
           get
           {
               if (_analysisCutFill != null)
               {
                   float result = GSC.GSRoadCrossSectionManager_GeneratTifDeltaZ(_analysisCutFill);
                   GC.KeepAlive(this);
                   return result;
               }
               else
               {
                   GC.KeepAlive(this);
                   return 0;
               }
           }
           set
           {
               if (_analysisCutFill != null)
               {
                   GSC.GSRoadCrossSectionManager_GeneratTifDeltaZ(_analysisCutFill, value);
               }
               GC.KeepAlive(this);
           }
       }

       /// <summary>
       /// 取消生成填挖方指示专题栅格
       /// </summary>
       public unsafe void Cancel()
       {
           GSC.GSRoadCrossSectionManager* handle = _analysisCutFill;
           if (handle != null)
           {
              // Passes 1 as the cancel flag; on a disposed manager Cancel does nothing.
              GSC. GSRoadCrossSectionManager_Cancel(handle, 1);
           }
       }

       /// <summary>
       /// 进度条事件
       /// </summary>
       public event SteppedEventHandler Stepped
       {
           add
           {
               m_stepped = (SteppedEventHandler)System.Delegate.Combine(m_stepped, value);
               GC.KeepAlive(this);
           }
           remove
           {
               m_stepped = (SteppedEventHandler)System.Delegate.Remove(m_stepped, value);
               GC.KeepAlive(this);
           }
       }

       internal static void OnStepped(SteppedEventArgs args)
       {
           if (m_stepped != null)
           {
               // The sender is null; handlers get only the step args.
               m_stepped(null, args);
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
