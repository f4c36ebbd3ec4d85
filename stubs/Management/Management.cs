// Stand-in for the WMI types of System.Management that RTComm calls, not part of the program; Mono's
// assembly throws NotImplementedException, so it is built instead of it off Windows. Get() lists the
// device table's serial ports (Stubs.DeviceTable) as Win32_PnPEntity would: each bt line with its
// serial service on, and each usb line.
using System;
using System.Collections;
using System.Collections.Generic;
using Stubs;

namespace System.Management
{
    public class ManagementObjectSearcher : IDisposable
    {
        public ManagementObjectSearcher(string queryString)
        {
        }

        public ManagementObjectCollection Get()
        {
            List<ManagementObject> ports = new List<ManagementObject>();
            foreach (string[] fields in DeviceTable.Lines("bt")) {
                if (fields.Length == 7 && fields[5] == "1")
                    ports.Add(new ManagementObject("Standard Serial over Bluetooth link (" + fields[6] + ")",
                        "BTHENUM\\{00001101-0000-1000-8000-00805F9B34FB}_" + fields[1]));
            }
            foreach (string[] fields in DeviceTable.Lines("usb")) {
                if (fields.Length == 3)
                    ports.Add(new ManagementObject("USB Serial Port (" + fields[2] + ")", fields[1].ToUpper()));
            }
            return new ManagementObjectCollection(ports);
        }

        public void Dispose()
        {
        }
    }

    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        private readonly List<ManagementObject> m_objects;

        internal ManagementObjectCollection(List<ManagementObject> objects)
        {
            m_objects = objects;
        }

        public IEnumerator GetEnumerator()
        {
            return m_objects.GetEnumerator();
        }

        public void Dispose()
        {
        }
    }

    public class ManagementObject
    {
        private readonly Dictionary<string, object> m_properties = new Dictionary<string, object>();

        internal ManagementObject(string caption, string pnpDeviceId)
        {
            m_properties["Caption"] = caption;
            m_properties["Name"] = caption;
            m_properties["PNPDeviceID"] = pnpDeviceId;
        }

        public object GetPropertyValue(string propertyName)
        {
            return m_properties[propertyName];
        }
    }
}
