namespace AVCMessages
{
    /// <summary>
    /// Members after AVCM_Unknown_Null take consecutive values from 1, so inserting a member shifts
    /// every later value. AVCM_Other is fixed at 0xff and does not move.
    /// </summary>
    public enum eAVCMessage
    {
        AVCM_Unknown_Null = 0,
        AVCM_DeivceDisconnect,              // Device is unplugged

        // transfer error
        AVCM_WaitForDeivceToTransfer,       // Device is busy
        AVCM_ConvertError,                  // Transfer Fails
        AVCM_TransferError,                 // Transfer Fails

        // Write error
        AVCM_CannotWriteDevice,             // Cannot write device
        AVCM_OutOfSpace,                    // Out of space

        // Device output full or Out of space
        AVCM_NotEnoughSpace,                // Out of space

        // Not supported
        AVCM_NotSupportedFileList,
        AVCM_SpecialFileProcessFail,        // Special Files Fail

        // Temp folder
        AVCM_CannotWriteTempFolder,         // Cannot write temp folder

        // Others
        AVCM_LageThan4GB,                   // Larger than 4 GB
        AVCM_TiVoRestriction,
        AVCM_CloseRetryAlert,
        AVCM_TivoRestrictionForMPEG2,
        AVCM_OutOfSpace4DVRMS, 

        AVCM_Other = 0xff
    };
}
