/*
 * Defines eAVCMessage, the kinds of status message the UI queues; the values run upward from 0.
 */
namespace AVCMessages
{
    /// <summary>
    /// 更新界面的消息
    /// 基本上是一次更新一个数据
    /// 所以接受到消息后，将其存入消息队列中，并通知界面更新
    /// 界面根据消息类型读取数据
    /// </summary>
    public enum eAVCMessage : int
    {
        AVCM_Unknown_Null,
        AVCM_DeivceDisconnect,
        AVCM_WaitForDeivceToTransfer,
        AVCM_ConvertError,
        AVCM_TransferError,
        AVCM_CannotWriteDevice,
        AVCM_OutOfSpace,
        AVCM_NotEnoughSpace,
        AVCM_NotSupportedFileList,
        AVCM_SpecialFileProcessFail,
        AVCM_CannotWriteTempFolder,
        /// <summary>
        /// Pinned at 255 so it stays apart from the sequential codes above.
        /// </summary>
        AVCM_Other=255
    }
}
