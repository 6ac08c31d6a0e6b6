using System.Windows.Forms;

namespace AVCSettingService
{
    public  class MyForm : Form
    {
        public int m_msgMethod;
        public delegate void OnShowBrowserDlgHandler();
        public OnShowBrowserDlgHandler OnShowBrowserDlg;

        public MyForm()
        {
        }

        protected override void WndProc(ref Message m)
        {
            if ( m.Msg == m_msgMethod )
            {
                if (OnShowBrowserDlg != null)
                {
                    OnShowBrowserDlg();
                }
                return;
            }

            base.WndProc(ref m);
        }
    }
}
