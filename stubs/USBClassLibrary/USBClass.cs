// Stand-in for the USBClassLibrary package (USB device notifications), not part of the program;
// no registry here serves it. It finds devices in the device table's usb lines (Stubs.DeviceTable),
// and a WinForms timer on the registered form, reading the table once a second, takes the place of
// the Windows device-change messages. Only the members MainForm calls are here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Stubs;

namespace USBClassLibrary
{
    public class USBClass
    {
        public class DeviceProperties
        {
            public string COMPort;
            public string Mi_hardware_id;
        }

        public class USBDeviceEventArgs : EventArgs
        {
        }

        public delegate void USBDeviceEventHandler(object sender, USBDeviceEventArgs e);

        public event USBDeviceEventHandler USBDeviceAttached;
        public event USBDeviceEventHandler USBDeviceRemoved;

        private Timer m_timer;
        private List<string> m_devices;

        /// <summary>
        /// Finds the first usb line whose hardware id holds vid_XXXX&amp;pid_YYYY. On success it sets
        /// the id (lower case) and, when asked, the port; otherwise the properties stay as they were.
        /// </summary>
        public static bool GetUSBDevice(uint VID, uint PID, ref DeviceProperties DP, bool GetCOMPort)
        {
            string wanted = string.Format("vid_{0:x4}&pid_{1:x4}", VID, PID);
            foreach (string[] fields in DeviceTable.Lines("usb")) {
                if (fields.Length == 3 && fields[1].ToLower().Contains(wanted)) {
                    DP.Mi_hardware_id = fields[1].ToLower();
                    if (GetCOMPort) DP.COMPort = fields[2];
                    return true;
                }
            }
            return false;
        }

        public bool RegisterForDeviceChange(bool Register, Form f)
        {
            if (m_timer != null) {
                m_timer.Dispose();
                m_timer = null;
            }
            if (!Register) return true;
            m_devices = CurrentDevices();
            m_timer = new Timer();
            m_timer.Interval = 1000;
            m_timer.Tick += delegate { CheckDevices(); };
            f.FormClosed += delegate { RegisterForDeviceChange(false, f); };
            m_timer.Start();
            return true;
        }

        /// <summary>No Windows message reaches a Mono window: the timer of RegisterForDeviceChange stands in for them.</summary>
        public void ProcessWindowsMessage(ref Message m)
        {
        }

        private void CheckDevices()
        {
            List<string> now = CurrentDevices();
            bool attached = now.Except(m_devices).Any();
            bool removed = m_devices.Except(now).Any();
            m_devices = now;
            if (removed && USBDeviceRemoved != null) USBDeviceRemoved(this, new USBDeviceEventArgs());
            if (attached && USBDeviceAttached != null) USBDeviceAttached(this, new USBDeviceEventArgs());
        }

        private static List<string> CurrentDevices()
        {
            return DeviceTable.Lines("usb").Select(fields => string.Join(" ", fields)).ToList();
        }
    }
}
