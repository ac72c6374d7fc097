using System;
using System.Windows.Forms;
using MG400BLL;

namespace MG400
{
    /// <summary>
    /// The main window: it loads the key tables, looks for the keyboard and the mouse, and shows
    /// whether each is found, again whenever a device is plugged in or out.
    /// </summary>
    public class MainForm : Form
    {
        private const int WM_DEVICECHANGE = 0x0219;
        private FindHIDBLL _myHidBll = new FindHIDBLL();
        private Label _myStateLabel = new Label();

        public MainForm()
        {
            this.Text = "Keyboard and mouse setup";
            this._myStateLabel.Dock = DockStyle.Fill;
            this.Controls.Add(this._myStateLabel);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            KeyCodeIndex.InitCode(ref KeyCodeIndex.keycode_table, 0);
            KeyCodeIndex.FindCode(0, "English");
            this._myHidBll.InitSpecialKey();
            this._myHidBll.LoadLanToSpicalText("English");
            this.ShowDevices();
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == WM_DEVICECHANGE)
            {
                this._myHidBll.OnDeviceChange(m);
                this.ShowDevices();
            }
        }

        private void ShowDevices()
        {
            this._myStateLabel.Text = "Keyboard: " + (this._myHidBll.FindHID() ? "found" : "not found")
                + Environment.NewLine + "Mouse: " + (this._myHidBll.FindHIDMouse() ? "found" : "not found");
        }
    }
}
