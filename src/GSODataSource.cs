/*
 * Wraps a native data source that is built in two steps from a path.
 */
namespace ZalveTia.Builder
{
    /// <summary>
    /// 数据源
    /// </summary>
    public class GSODataSource
    {
        private unsafe TORVORIO.GSDataSource* m_pDataSource;

        internal unsafe TORVORIO.GSDataSource* torvorioHandle
        {
            get { return m_pDataSource; }
        }

        /// <summary>
        /// 由数据源路径创建数据源
        /// </summary>
        public unsafe GSODataSource(string path)
        {
            // Raw memory the size of the struct is allocated first; the native constructor then
            // fills it in place and returns the pointer that is kept as the handle.
            var pHandle = (TORVORIO.GSDataSource*)Module1.@new((ulong)sizeof(TORVORIO.GSDataSource));
            m_pDataSource = Module1.GSDataSource_ctor(pHandle, path);
        }
    }
}
