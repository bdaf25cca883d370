/*
 * Progress reporting types: BIDGetProgressInfoEventArgs carries a message and a percentage that
 * its constructor sets and only getters read, and BIDGetSubProgressInfoEventArgs reuses both
 * unchanged for sub-steps. The tile, metadata, GDAL and stepped argument classes have no members,
 * so their handlers learn only that the event fired and which sender raised it.
 */
using System;

namespace ZalveTia.Builder
{
    /// <summary>
    /// 进度提示响应事件的处理函数
    /// </summary>
    public delegate void BIDGetProgressInfoEventHandler(object sender, BIDGetProgressInfoEventArgs e);

    /// <summary>
    /// 进度提示信息：一条消息和完成的百分比
    /// </summary>
    public class BIDGetProgressInfoEventArgs : EventArgs
    {
        /// <summary>
        /// Both fields are written only in the constructor, so an instance cannot change after it
        /// is raised.
        /// </summary>
        private string m_strMessage;
        private int m_iPercentage;

        /// <summary>
        /// Message and percentage are kept as given: a null message stays null, and a percentage
        /// outside 0 to 100 is not clamped.
        /// </summary>
        public BIDGetProgressInfoEventArgs(string message, int percentage)
        {
            m_strMessage = message;
            m_iPercentage = percentage;
        }

        /// <summary>
        /// 进度消息
        /// </summary>
        public string Message
        {
            get { return m_strMessage; }
        }

        /// <summary>
        /// 完成的百分比（0 到 100）
        /// </summary>
        public int Percentage
        {
            get { return m_iPercentage; }
        }
    }

    /// <summary>
    /// 子进度提示响应事件的处理函数
    /// </summary>
    public delegate void BIDGetSubProgressInfoEventHandler(object sender, BIDGetSubProgressInfoEventArgs e);

    /// <summary>
    /// 子进度提示信息：一条消息和子步骤完成的百分比
    /// </summary>
    public class BIDGetSubProgressInfoEventArgs : BIDGetProgressInfoEventArgs
    {
        /// <summary>
        /// It adds no members, so a handler written for the base arguments can read Message and
        /// Percentage from it too.
        /// </summary>
        public BIDGetSubProgressInfoEventArgs(string message, int percentage)
            : base(message, percentage)
        {
        }
    }

    /// <summary>
    /// 写影像瓦片事件的处理函数
    /// </summary>
    public delegate void BIDWriteTileToUserEventHandler(object sender, BIDWriteTileToUserEventArgs e);

    public class BIDWriteTileToUserEventArgs : EventArgs
    {
    }

    /// <summary>
    /// 写图层元数据事件的处理函数
    /// </summary>
    public delegate void BIDWriteMetaInfoToUserEventHandler(object sender, BIDWriteMetaInfoToUserEventArgs e);

    public class BIDWriteMetaInfoToUserEventArgs : EventArgs
    {
    }

    /// <summary>
    /// GDAL 进度事件的处理函数
    /// </summary>
    public delegate void GetGDALProgressEventHandler(object sender, GetGDALProgressEventArgs e);

    public class GetGDALProgressEventArgs : EventArgs
    {
    }
}

namespace ZalveTia.Globe
{
    /// <summary>
    /// 进度条事件的处理函数
    /// </summary>
    public delegate void SteppedEventHandler(object sender, SteppedEventArgs e);

    public class SteppedEventArgs : EventArgs
    {
    }
}
