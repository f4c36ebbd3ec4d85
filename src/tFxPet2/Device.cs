using InTheHand.Net.Sockets;

namespace tFxPet2
{
    /// <summary>
    /// A Bluetooth device found by the background search.
    /// </summary>
    public class Device
    {
        public string DeviceName;

        public Device(BluetoothDeviceInfo device_info)
        {
            DeviceName = device_info.DeviceName;
        }
    }
}
