/*
 * Wraps a native builder that converts a LAS point cloud file into 3D Tiles in an output folder.
 * The order is construction, then the optional source and target coordinate settings, then
 * StartBuild, which starts the native build and returns the native end result. Each setter and
 * StartBuild check for a disposed handle first, so after Dispose the setters do nothing and
 * StartBuild returns false. Progress is reported through a static delegate shared by all instances
 * and raised with a null sender.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using ZalveTia.Data;


using ZalveTia.Globe;

namespace ZalveTia.Builder
{
    /// <summary>
    /// 海量点云转3DTiles数据构建
    /// </summary>
    public partial class GSOPointCloudTo3DTilesBuilder : IDisposable
    {
        /// <summary>
        /// Native builder owned by this wrapper; dispose nulls it before deleting.
        /// </summary>
        private unsafe GSC.GSPointCloudTo3DTilesBuilder* m_lasTo3Dtiles = null;

        /// <summary>
        /// Nothing sets this field, so Escape stays false.
        /// </summary>
        private bool m_bEscape = false;
        private ulong m_eventID;

        /// <summary>
        /// 由LAS点云文件和输出文件夹创建3DTiles构建器
        /// </summary>
        public unsafe GSOPointCloudTo3DTilesBuilder(string lasFile, string outputFolder)
        {
            m_lasTo3Dtiles = GSC.GSPointCloudTo3DTilesBuilder_new(lasFile, outputFolder);
        }

        private void destroy()
        {
            dispose();
        }

        private unsafe void dispose()
        {
            GSC.GSPointCloudTo3DTilesBuilder* source = m_lasTo3Dtiles;
            m_lasTo3Dtiles = null;

            if (source != null)
            {
                GSC.GSPointCloudTo3DTilesBuilder_del(source);
            }

            GC.KeepAlive(this);
        }

        /// <summary>
        /// 设置源数据是否为经纬度坐标类型
        /// </summary>
        /// <param name="value"></param>
        public unsafe void SourceFileIsLonLat([MarshalAs(UnmanagedType.U1)]Boolean value)
        {
            if (m_lasTo3Dtiles != null) 
            {
               // Tells the native side whether source coordinates are longitude and latitude; call
               // before StartBuild.
               GSC.GSPointCloudTo3DTilesBuilder_SourceFileIsLonLat(m_lasTo3Dtiles, value);          
            }
            GC.KeepAlive(this);       
        }

        /// <summary>
        /// 设置目标椭球
        /// </summary>
        /// <param name="EPSG"></param>
        public unsafe void SetSRS(int EPSG)
        {
            if (m_lasTo3Dtiles != null)
            {
                // The EPSG code, for example 4326, is passed through unchanged with no managed
                // validation.
                GSC.GSPointCloudTo3DTilesBuilder_SetSRS(m_lasTo3Dtiles, EPSG);
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// 设置椭球转换4参数
        /// </summary>
        /// <param name="deltaX"></param>
        /// <param name="deltaY"></param>
        /// <param name="rotate"></param>
        /// <param name="scale"></param>
        public unsafe void SetEllipsoidTrans4Param(double deltaX, double deltaY, double rotate, double scale)
        {
            if (m_lasTo3Dtiles != null)
            {
                // The four values go to the native side in this order: X shift, Y shift, rotation,
                // scale; none are checked here.
                GSC.GSPointCloudTo3DTilesBuilder_SetEllipsoidTrans4Param(m_lasTo3Dtiles, deltaX, deltaY, rotate, scale);
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// LAS转3DTiles构建
        /// </summary>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool StartBuild()
        {
            // Returns false at once after Dispose rather than calling into a null handle.
            if (m_lasTo3Dtiles == null)
                return false;

            // Start is called with true and its result is ignored; End then supplies the outcome,
            // with any nonzero value becoming true.
            GSC.GSPointCloudTo3DTilesBuilder_Start(m_lasTo3Dtiles, true);
            
            bool result = GSC.GSPointCloudTo3DTilesBuilder_End(m_lasTo3Dtiles) != 0;

            GC.KeepAlive(this);

            return result;
        }

        public bool Escape
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return m_bEscape;
            }
        }
        public ulong EventID 
        {
            get
            {
                return m_eventID;
            }
        }
        
        /// <summary>
        /// Static, so subscribers on one builder also receive progress from every other builder.
        /// </summary>
        protected static BIDGetProgressInfoEventHandler m_BIDGetProgressInfoEvent;

        /// <summary>
        /// LAS解析进度提示响应事件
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

        internal static void OnBIDGetProgressInfo(BIDGetProgressInfoEventArgs args)
        {
            if (m_BIDGetProgressInfoEvent != null)
            {
                m_BIDGetProgressInfoEvent(null, args);
            }
        }

        #region IDisposable 成员
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                #region Managed Cleanup
                // Both branches release the native builder; the null check in dispose makes a
                // repeat call harmless.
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
