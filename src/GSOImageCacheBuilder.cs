/*
 * Wraps a native image cache builder that turns a source image path into cache output at another
 * path, with the cache type held both by the native object and in a managed copy for ImageType.
 * SampleSize reads and writes a native sampling setting, and Build runs the build and turns a
 * nonzero native result into true. Progress is reported through a static delegate shared across
 * instances. Both Dispose paths delete the native object.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using ZalveTia.Data;

using ZalveTia.Globe;

namespace ZalveTia.Builder
{
    public class GSOImageCacheBuilder : IDisposable
    {
        /// <summary>
        /// Native builder owned by this wrapper; dispose nulls it before deleting, so the field
        /// never holds a freed pointer.
        /// </summary>
        private unsafe GSC.GSImageCacheBuilder* m_pImageCacheBuilder;
        /// <summary>
        /// Managed copy of the constructor's type, so ImageType needs no native call and still
        /// works after Dispose.
        /// </summary>
        private CacheImageType m_imageType;

        /// <summary>
        /// 由源影像路径、输出路径和缓存类型创建缓存构建器
        /// </summary>
        public unsafe GSOImageCacheBuilder(string sourcePath, string outputPath, CacheImageType imageType)
        {
            m_imageType = imageType;
            m_pImageCacheBuilder = GSC.GSImageCacheBuilder_new(sourcePath, outputPath, imageType);
        }

        private void destroy()
        {
            dispose();
        }
       
        private unsafe void dispose()
        {
            GSC.GSImageCacheBuilder* source = m_pImageCacheBuilder;
            m_pImageCacheBuilder = null;

            if (source != null)
            {
                GSC.GSImageCacheBuilder_del(source);
            }

            GC.KeepAlive(this);
        }
        

        /// <summary>
        /// LOD层级输出文件夹
        /// </summary>
        public string OutputFolder
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// 生成压平TIFF文件路径
        /// </summary>
        public string TIFFName
        {
            get
            {
                return null;
            }
        }

       /// <summary>
       /// 采样尺寸 
       /// </summary>
        public unsafe int SampleSize
        {
            get
            {
                // Getter and setter call the same native name with one and two arguments; neither
                // checks the handle, so use them only before Dispose.
                int result = GSC.GSImageCacheBuilder_SlaveTextureSampleSize(m_pImageCacheBuilder);

                GC.KeepAlive(this);
                return result;
            }
            set 
            {
                GSC.GSImageCacheBuilder_SlaveTextureSampleSize(m_pImageCacheBuilder, value);
                GC.KeepAlive(this);
            }
        }

        public CacheImageType ImageType 
        {
            get 
            {
                return m_imageType;
            }
        }

        /// <summary>
        /// 构建TIFF缓冲或影像金字塔缓冲
        /// </summary>
        /// <returns>成功 返回真,失败 返回假</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Build()
        {
            // Any nonzero native return counts as success: 1 or 2 both give true, 0 gives false.
            bool result = GSC.GSImageCacheBuilder_Build(m_pImageCacheBuilder) != 0;
            GC.KeepAlive(this);
            return result;
        }
       

        /// <summary>
        /// Static: one subscriber list for all builders, raised with a null sender by
        /// OnBIDGetProgressInfo.
        /// </summary>
        protected static BIDGetProgressInfoEventHandler m_BIDGetProgressInfoEvent;

        /// <summary>
        /// 构建进度提示响应事件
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
            // Both branches run the same release, so a call with disposing false also frees the
            // native object; the null check in dispose keeps a second call harmless.
            if (disposing)
            {
                #region Managed Cleanup
                dispose();
                #endregion
            }
            else{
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
