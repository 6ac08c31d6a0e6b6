/*
 * Rips tracks from a disc. Pick a drive, set the output format, bit rate, variable-bit-rate flag
 * and folder, then call BeginRead with the wanted track numbers and read the created file names
 * back from FileList. Progress goes to an optional handler through a bridge object kept in
 * m_ReadProgressHandler.
 */
using System.Collections.Generic;

namespace SimpleBurnEngineManaged
{
    public partial class DiscReader
    {
        public BurnDevice[] DeviceList
        {
            get
            {
                // Each read builds new BurnDevice wrappers, so two reads of this property never
                // return the same objects; an empty engine list gives an empty array.
                List<SimpleBurnEngine.BurnDevice> devices = m_DiscReader.GetDevices();
                BurnDevice[] result = new BurnDevice[devices.Count];
                for (int i = 0; i < result.Length; i++)
                {
                    result[i] = new BurnDevice(devices[i]);
                }
                return result;
            }
        }

        public BurnDevice BurnDevice
        {
            get { return m_BurnDevice; }
            set
            {
                m_BurnDevice = value;
                m_DiscReader.SetDevice(value == null ? null : value.GetBurnDevice());
            }
        }

        public Format FileFormat
        {
            get { return (Format)m_DiscReader.Format; }
            set { m_DiscReader.Format = (int)value; }
        }

        public uint BitRate
        {
            get { return m_DiscReader.BitRate; }
            set { m_DiscReader.BitRate = value; }
        }

        public bool UseVariableBitRate
        {
            get { return m_DiscReader.Vbr; }
            set { m_DiscReader.Vbr = value; }
        }

        public string DestinationDirectory
        {
            get { return m_DiscReader.OutputFolder; }
            set { m_DiscReader.OutputFolder = value; }
        }

        public string[] FileList
        {
            get { return m_DiscReader.GetOutputFiles().ToArray(); }
        }

        public void SetReadProgressHandler(ReadProgressHandler handler)
        {
            m_ReadProgressHandler = handler == null ? null : new LocalReadProgressHandler(handler);
            m_DiscReader.SetProgressHandler(m_ReadProgressHandler);
        }

        public void BeginRead(int[] tracks)
        {
            // The tracks are handed over before Read starts, so Read works on this selection; only
            // exceptions from Read are converted.
            m_DiscReader.SetSelectedTracks(tracks);
            try
            {
                m_DiscReader.Read();
            }
            catch (global::SonicException e)
            {
                throw new SonicException(e);
            }
        }

        public void CancelRead()
        {
            m_DiscReader.Cancel();
        }

        public void Dispose()
        {
            // Any running read is cancelled before its progress handler is detached and the
            // managed references are cleared.
            m_DiscReader.Cancel();
            m_DiscReader.SetProgressHandler(null);
            m_ReadProgressHandler = null;
            m_BurnDevice = null;
        }
    };
}
