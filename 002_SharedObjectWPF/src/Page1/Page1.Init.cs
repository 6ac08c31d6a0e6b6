using System;
using System.Windows;

namespace AVCGadgetWPF
{
    public partial class Canvas1
    {
        // IAVCGadgetWpfIncoming.Init, called by the host (010 UserControl1) once the canvas exists: creates the middle layer,
        // binds the data to it, listens to its events and takes the files dropped on the gadget.
        public void Init()
        {
            if (m_bInit)
                return;

            m_fMidLayer = new AVCMiddleLayer.CFMidLayer();
            m_ifMidLayer = m_fMidLayer;

            // message boxes take their styles from this canvas (CreateMsg sets ResourceHost = this)
            Resources.MergedDictionaries.Add((ResourceDictionary)Application.LoadComponent(new Uri("/AVCGadgetWPF;component/AVCGadgetMsg.xaml", UriKind.Relative)));
            InitBindObject();

            m_fMidLayer.OnFMLError += delegate(int lErrCode, out int plRet) { plRet = m_fMidLayer_OnFMLError(lErrCode); };
            m_fMidLayer.OnFMLProgress += m_fMidLayer_OnFMLProgress;
            m_fMidLayer.OnFMLFinished += m_fMidLayer_OnFMLFinished;
            m_fMidLayer.OnFMLDeviceDisconnect += m_fMidLayer_OnFMLDeviceDisconnect;
            m_fMidLayer.OnFMLDeviceConnect += m_fMidLayer_OnFMLDeviceConnect;
            m_fMidLayer.OnFMLConvertModeChange += m_fMidLayer_OnFMLConvertModeChange;
            m_fMidLayer.OnFMLActiveDeviceChange += m_fMidLayer_OnFMLActiveDeviceChange;
            m_fMidLayer.OnFMLNotEnoughSpace += m_fMidLayer_OnFMLNotEnoughSpace;

            Loaded += Canvas1_Loaded;
            AllowDrop = true;
            DragEnter += OnCanvasDragEnter;
            DragLeave += OnCanvasDragLeave;
            PreviewDragOver += Canvas1_PreviewDragOver;
            Drop += OnCanvasDragDrop;

            m_bInit = true;
        }
    }
}
