// Part of the stand-ins in stubs/, not of the program: the device table that takes the place of the
// machine's USB, Bluetooth and WMI device lists. A text file named by FXPET_DEVICES (default
// fxpet-devices.txt in the temp folder), one device a line, fields split by blanks:
//   usb <hardware-id> <port>
//   bt <address> <name> <pin> <paired 0|1> <serial-service 0|1> <port>
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Stubs
{
    public static class DeviceTable
    {
        public static string FilePath {
            get {
                string path = Environment.GetEnvironmentVariable("FXPET_DEVICES");
                return string.IsNullOrEmpty(path) ? Path.Combine(Path.GetTempPath(), "fxpet-devices.txt") : path;
            }
        }

        /// <summary>The fields of each line of that kind ("usb" or "bt").</summary>
        public static List<string[]> Lines(string kind)
        {
            if (!File.Exists(FilePath)) return new List<string[]>();
            return File.ReadAllLines(FilePath)
                .Select(Fields)
                .Where(fields => fields.Length > 0 && fields[0] == kind)
                .ToList();
        }

        /// <summary>Sets field number <paramref name="field"/> of the bt line whose address is given.</summary>
        public static void SetBluetoothField(string address, int field, string value)
        {
            string[] lines = File.ReadAllLines(FilePath);
            for (int i = 0; i < lines.Length; i++) {
                string[] fields = Fields(lines[i]);
                if (fields.Length == 7 && fields[0] == "bt" && fields[1] == address) {
                    fields[field] = value;
                    lines[i] = string.Join(" ", fields);
                }
            }
            File.WriteAllLines(FilePath, lines);
        }

        private static string[] Fields(string line)
        {
            return line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
