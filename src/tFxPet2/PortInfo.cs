namespace tFxPet2
{
    /// <summary>
    /// A reader port found by RTComm.getPorts: its menu caption, e.g. "COM7 (Bluetooth)", its name,
    /// e.g. "COM7", and the bus it is on.
    /// </summary>
    public class PortInfo
    {
        public string caption;
        public string name;
        public Bus bus;
    }
}
