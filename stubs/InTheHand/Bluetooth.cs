// Stand-in for the 32feet-style Bluetooth library, not part of the program; no registry here serves
// it. The devices are the device table's bt lines (Stubs.DeviceTable); pairing, renaming and the
// serial service are written back to the line. Only the members MainForm calls are here.
using System;
using System.Linq;
using System.Windows.Forms;
using InTheHand.Net.Sockets;
using Stubs;

namespace InTheHand.Net.Bluetooth
{
    public class BluetoothRadio
    {
        /// <summary>A radio is there when the table has a bt line; else null.</summary>
        public static BluetoothRadio PrimaryRadio {
            get { return DeviceTable.Lines("bt").Count > 0 ? new BluetoothRadio() : null; }
        }
    }

    public static class BluetoothService
    {
        public static readonly Guid SerialPort = new Guid("00001101-0000-1000-8000-00805F9B34FB");
    }

    public static class BluetoothSecurity
    {
        /// <summary>Pairs the device when the pin is its own; false for another pin or an unknown address.</summary>
        public static bool PairRequest(string device, string pin)
        {
            BluetoothDeviceInfo info = new BluetoothClient().DiscoverDevices().FirstOrDefault(d => d.DeviceAddress == device);
            if (info == null || info.Pin != pin) return false;
            DeviceTable.SetBluetoothField(device, 4, "1");
            return true;
        }
    }
}

namespace InTheHand.Net.Sockets
{
    public class BluetoothClient : IDisposable
    {
        /// <summary>Nothing to release: the stand-in holds no socket.</summary>
        public void Dispose()
        {
        }

        public BluetoothDeviceInfo[] DiscoverDevices()
        {
            return DeviceTable.Lines("bt").Where(fields => fields.Length == 7).Select(fields => new BluetoothDeviceInfo(fields)).ToArray();
        }
    }

    public class BluetoothDeviceInfo
    {
        internal readonly string Pin;

        internal BluetoothDeviceInfo(string[] fields)
        {
            DeviceAddress = fields[1];
            DeviceName = fields[2];
            Pin = fields[3];
            Authenticated = fields[4] == "1";
        }

        public string DeviceAddress { get; private set; }
        public string DeviceName { get; set; }
        public bool Authenticated { get; private set; }

        /// <summary>Writes the name back to the device's line.</summary>
        public void Update()
        {
            DeviceTable.SetBluetoothField(DeviceAddress, 2, DeviceName);
        }

        public void SetServiceState(Guid service, bool state, bool throwOnError)
        {
            if (service == InTheHand.Net.Bluetooth.BluetoothService.SerialPort)
                DeviceTable.SetBluetoothField(DeviceAddress, 5, state ? "1" : "0");
        }
    }
}

namespace InTheHand.Windows.Forms
{
    /// <summary>Lists the discovered devices (name, address) with OK and Cancel.</summary>
    public class SelectBluetoothDeviceDialog : Form
    {
        private readonly ListBox m_list = new ListBox();
        private readonly BluetoothDeviceInfo[] m_devices = new BluetoothClient().DiscoverDevices();

        public SelectBluetoothDeviceDialog()
        {
            Text = "Select Bluetooth Device";
            ClientSize = new System.Drawing.Size(300, 200);
            m_list.SetBounds(10, 10, 280, 140);
            foreach (BluetoothDeviceInfo device in m_devices)
                m_list.Items.Add(device.DeviceName + " (" + device.DeviceAddress + ")");
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            ok.SetBounds(130, 160, 75, 28);
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            cancel.SetBounds(215, 160, 75, 28);
            Controls.AddRange(new Control[] { m_list, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public BluetoothDeviceInfo SelectedDevice {
            get { return m_list.SelectedIndex < 0 ? null : m_devices[m_list.SelectedIndex]; }
        }
    }
}
