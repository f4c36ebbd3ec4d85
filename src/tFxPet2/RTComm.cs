/*
 * Finds the reader's serial ports, opens one, and exchanges framed binary commands with the reader
 * over it. getPorts asks Windows Management Instrumentation for matching Plug and Play entries and
 * turns them into PortInfo objects, which a static table caches by COM number. An instance holds
 * one SerialPort in m_port. The port is (re)opened with open or openSameInstance, checked with
 * ping, and then used by the command and read methods. Every frame starts with PROLOG and ends
 * with EPILOG, and payload bytes equal to 0xFE are doubled in between. Replies are read byte by
 * byte with ReadByte and Read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Management;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.IO.Ports;


namespace tFxPet2 {
	public class RTComm {

        /// <summary>
        /// Returns one PortInfo for each matching device whose caption contains "(COMn)". An entry
        /// is tagged USB if its PNP device ID starts with "USB", and Bluetooth otherwise. PortInfo
        /// objects come from the m_ports cache, so repeated calls return the same object for the
        /// same COM number. Example: the caption "... (COM5)" on a Bluetooth entry gives name
        /// "COM5" and caption "COM5 (Bluetooth)".
        /// </summary>
        public static PortInfo[] getPorts() {
            List<PortInfo> ports = new List<PortInfo>();

            string strQuery = "Select DeviceID,Service,Status, StatusInfo,SystemCreationClassName,  SystemName, Description,Manufacturer,Name,DeviceID, Caption,PNPDeviceID From Win32_PnPEntity Where (Caption Like 'BT Port%') or (PNPDeviceID Like 'USB\\\\VID_10C4&PID_EA60%' or PNPDeviceID Like 'BTHENUM\\\\{00001101-0000-1000-8000-00805F9B34FB}%')";
            ManagementObjectCollection results;

            // The using block disposes only the searcher. The collection it returned is kept and
            // disposed after the loop.
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(strQuery)) {
                results = searcher.Get();
            }

            foreach (ManagementObject result in results) {
                string caption = (string)result.GetPropertyValue("Caption");
                System.Console.WriteLine(caption);
                // Group 1 captures the digits inside "(COMn)". Captions without that pattern are
                // skipped.
                Match m = Regex.Match(caption, ".*\\(COM([0-9]+)\\).*", RegexOptions.IgnoreCase);
                if (m.Success) {
                    string sport = m.Groups[1].Value;
                    int port = 0;
                    // If TryParse fails, for example because the digits overflow an int, port
                    // stays 0 and the entry is cached under key 0.
                    int.TryParse(sport, out port);
                    string pnpDeviceId = (string)result.GetPropertyValue("PNPDeviceID");
                    string name = (string)result.GetPropertyValue("Name");
                    if (pnpDeviceId.StartsWith("USB")) {
                        // The Hashtable indexer returns null for a missing key, so the first time
                        // a COM number appears a new PortInfo is created and stored.
                        PortInfo portInfo = (PortInfo)m_ports[port];
                        if (portInfo == null) {
                            portInfo = new PortInfo();
                            portInfo.caption = "COM" + sport + " (USB)";
                            portInfo.name = "COM" + sport;
                            portInfo.bus = Bus.USB;
                            m_ports[port] = portInfo;
                        }
                        ports.Add(portInfo);
                    } else {
                        PortInfo portInfo = (PortInfo)m_ports[port];
                        if (portInfo == null) {
                            portInfo = new PortInfo();
                            portInfo.caption = "COM" + sport + " (Bluetooth)";
                            portInfo.name = "COM" + sport;
                            portInfo.bus = Bus.Bluetooth;
                            m_ports[port] = portInfo;
                        }
                        ports.Add(portInfo);
                    }                    
                }
            }
            results.Dispose();
            return ports.ToArray();
        }





        /// <summary>
        /// Cleans the names that SerialPort.GetPortNames reports and returns them in the same
        /// array. Example: "COM12x" keeps all its characters, since they are in range, and then
        /// loses the trailing 'x', giving "COM12". Only one trailing non-digit character is
        /// removed. A name that becomes empty after filtering throws when its last character is
        /// read.
        /// </summary>
        public static string[] getSerialPorts() {
            string[] names = SerialPort.GetPortNames();

            for (int i = 0; i < names.Length; i++) {
                string name = names[i];

                // deletes any non-ASCII character
                name = Regex.Replace(name, @"[^\u001F-\u007F]", string.Empty);

                // This reads the last character left after filtering.
                char last = name[name.Length - 1];

                // if it's not the number of the port, removes it
                if (last < '0' || last > '9')
                    name = name.Substring(0, name.Length - 1);

                // updates name in array
                names[i] = name;
            }
            return names;
        }


		//////////////////////////////////////////////////////////////////

		public SerialPort                       m_port = new SerialPort();        
		/// <summary>
		/// Guards port_OnReceiveData. When it is false, the handler returns before reading anything
		/// from the port.
		/// </summary>
		public bool eventosActivados            = true;

        /// <summary>
        /// Replaces the SerialPort from the field initializer with one on COM1 at 9600 baud, 8 data
        /// bits, no parity and one stop bit. The port is not opened here.
        /// </summary>
        public RTComm() {
            m_port = new SerialPort("COM1", 9600, Parity.None, 8, StopBits.One);
        }


		/// <summary>
		/// Frame markers. Payload bytes of 0xFE are sent twice by send_escaped_bytes, so a 0xFE
		/// followed by 0x00 or 0x01 inside a payload cannot look like a marker.
		/// </summary>
		private static byte[] PROLOG = new byte[] { 0XFE, 0X00 };
		private static byte[] EPILOG = new byte[] { 0XFE, 0X01 };
		
		private static byte[] CMD_SEND_BYTES = new byte[] { 0X03 };

		////////////////////////////////////////////////////////////////////////
		
		private void port_OnReceiveData(object sender, SerialDataReceivedEventArgs e) {
			// no hacemos nada porque el evento viene del thread que abri	
			if (!eventosActivados) return;				
            // Reads everything buffered, keeps only the characters limpia allows, and then chooses
            // by length which part of the text to take. Example: a 33-character string gives the
            // 23 characters starting at offset 5, trimmed. Lengths 31 and 32 also set
            // general.elLectorHaLeidoUnFDX.
            SerialPort sp = (SerialPort)sender;

			string strtmp = "";
			string strnum = "";

			try {
				// si no hay nada retornar
				if (sp.BytesToRead == 0) return;				
				strtmp = sp.ReadExisting();
				if (strtmp.Length == 0) return;
				
				// limpiamos la cadena
				strtmp = limpia(strtmp);
						
				// saldrán longitudes de 38 28 33 29, en f n 16  f8 4, exa8 4
				switch (strtmp.Length) {
					case 33: // exabe f208
						strnum = strtmp.Substring(5, 23).Trim(); break;
					case 38: // exabe f308
						strnum = strtmp.Substring(10, 23).Trim(); break;
					case 24: // exa7 f111/f401
						strnum = strtmp.Substring(4, 15).Trim(); break;
					case 29: // exa8 f208
						strnum = strtmp.Substring(9, 15).Trim(); break;
					case 30: // exa8 f308
						strnum = strtmp.Substring(10, 15).Trim(); break;
					case 25: // exa8 f111/f401
						strnum = strtmp.Substring(5, 15).Trim(); break;
					case 26:  break; // exa9 pide qé fw solo bufff
					case 27:  break; // exa9 pide qé fw solo bufff 
					case 28:  break; // exa9 pide qé fw solo bufff 							
				}

                if (strtmp.Length == 31) { // Exa8 f0108 -> 23 digits  FDX-B ?
                    strtmp = strtmp.Substring(4, 23);
                    general.elLectorHaLeidoUnFDX = true;
                }
                if (strtmp.Length == 32) { // Exa8 f0208 -> 27 digits  FDX-A ?
                    strtmp = strtmp.Substring(4, 27);
                    general.elLectorHaLeidoUnFDX = true;
                }
                
			} catch (Exception) {
				throw;
			}
		}

        /// <summary>
        /// Keeps only '0'-'9', '@'-'Z', '*' and carriage return.
        /// </summary>
        public string limpia(string cadena) {
            // Because & binds tighter than |, the test reads (digit range) or (uppercase range) or
            // '*' or '\r'. The non-short-circuit operators evaluate every part, but the result is
            // the same. Lowercase letters, spaces and line feeds are removed.
            int i = 0;
            string temp = "";
            
			for (i = 0; i <= cadena.Length - 1; i++) {
                if (cadena[i] > '/' & cadena[i] < ':' | cadena[i] > '?' & cadena[i] < '[' | cadena[i].Equals('*') | cadena[i].Equals('\r'))
					temp += cadena[i].ToString();					
			}

			return temp;
        }


        /// <summary>
        /// The buffer is twice the input length, the size needed if every byte is 0xFE. Example: 01
        /// FE 02 becomes 01 FE FE 02, and 4 bytes are written.
        /// </summary>
        private void send_escaped_bytes(byte[] bytes, int offset, int length) {
			byte[] buffer = new byte[2 * length];
			int j = 0;
			for (int i = 0; i < length; i++) {
				byte b = bytes[offset + i];
				buffer[j++] = b;
				if (b == 0XFE) {
					buffer[j++] = b;
				}
			}
			m_port.Write(buffer, 0, j);
		}

		////////////////////////////////////////////////////////////
		// no se si es pertinente la idea de iniciar el puerto en el constructor del rtcomm
		// mejor abrirlo desde function ping

        public bool open(string pname){
            
            // An empty name returns false without touching the current port.
            if (pname.Equals(""))
                return false;
            
            // 1 vez el puerto esta abierto retornamos  
            try {
                // If the same port is already open, it is reused. Otherwise the old one is closed
                // and a new SerialPort replaces m_port.
                if (m_port.IsOpen && pname.Equals(m_port.PortName)) return true;
                // This is reached when the port is closed or a different name is requested. The
                // old SerialPort is closed and then replaced by a new instance, so settings made
                // on the old object, such as timeouts, are not carried over.
                m_port.Close();
            } catch (Exception) { throw; }

			// nos creamos una serial y abrimos		
            m_port = new SerialPort(pname, 9600, Parity.None, 8, StopBits.One);
			try {
				m_port.Open();
			} catch (Exception) {							
				// If Open fails, m_port still points at the new, unopened instance.
				return false;
			}
			return true;			
        }
        // Open non closing port, to avoid USB errors on Exab8
        public bool openSameInstance(string pname) {

            // Keeps the same SerialPort object and only changes its name before opening. Setting
            // PortName on a port that is already open throws, and that exception is caught here
            // and turns into false.
            if (pname.Equals(""))
                return false;

            try {
                m_port.PortName = pname;
                m_port.Open();
            } catch (Exception) {
                return false;
            }
            return true;
        }





		/// <summary>
		/// Sends an empty frame (PROLOG followed directly by EPILOG) and waits for the single byte
		/// 0x80. Each attempt may wait 500 ms for the write and 500 ms for the read. Timeouts and
		/// other exceptions are swallowed and the next attempt starts. On success the read timeout
		/// is raised to 2500 ms for the commands that follow; on failure it stays at 500 ms. With
		/// ntries of 0 nothing is sent and the method returns false.
		/// </summary>
		public bool ping(int ntries) {
			                                      // 0xFE   0x00  0XFE  0X01 
			byte[] buffer = new byte[] { 0XFE, 0x00, 0XFE, 0X01 };
			m_port.WriteTimeout = 500;
			m_port.ReadTimeout = 500;
			for (int i = 0; i < ntries; i++) {
				try {
                    
                    m_port.Write(buffer, 0, buffer.Length);                    
					int bytes = m_port.ReadByte();
					Debug.WriteLine("ping command rcved: " + bytes);					
					if (bytes == 0x80) {
						m_port.ReadTimeout = 2500;
						return true;
					}
				}
				catch (Exception) {}
			}
			return false;
		}

		/// <summary>
		/// Sends command 0x04 in a frame and expects 0x84, then an ID byte and a version byte. The
		/// version is read so it does not stay in the input buffer, but only the ID is returned.
		/// Any other first byte, a timeout or any other exception returns 0.
		/// </summary>
		public int get_loaded_application() {
                                                     //0XFE 0X00 0X04  fe 1
			byte[] buffer = new byte[] { 0XFE, 0x00, 0X04, 0XFE, 0X01 };
			m_port.ReadTimeout = 2500;
			try {
				m_port.Write(buffer, 0, buffer.Length);
				int app = 0;
			
					app = m_port.ReadByte();
					Debug.WriteLine("app id command rcved: " + app);
					if (app == 0x84) {
						int id = m_port.ReadByte();
						int version = m_port.ReadByte();
						return id;
					}				
			} catch (Exception ioe) {
				Debug.WriteLine(ioe.Message);
			}
			return 0;
		}


		/// <summary>
		/// Same exchange as get_loaded_application, but it opens the port if needed and returns
		/// both bytes. It does not set a timeout, so it uses whatever value the port has at that
		/// moment. An exception is shown in a message box and null is returned; so does a reply
		/// other than 0x84.
		/// </summary>
		public AppInfo get_loaded_application_extra() {
                                                       //0XFE 0X00 0X04  fe 1
			byte[] buffer = new byte[] { 0XFE, 0x00, 0X04, 0XFE, 0X01 };
            try {
                if (m_port.IsOpen == false) m_port.Open();
				m_port.Write(buffer, 0, buffer.Length);
				int app = m_port.ReadByte();
				Debug.WriteLine("app id command rcved: " + app);
				if (app == 0x84) {
					AppInfo ret = new AppInfo();
					ret.id = m_port.ReadByte();
					ret.version = m_port.ReadByte();
					return ret;
				}
			} catch (Exception ioe) {
                MessageBox.Show(ioe.Message);
			}
			return null;
		}
		///////////////////////////////////////////////////////////////////////////////
		
		public void send_command(byte[] command) {
			try {
				m_port.Write(PROLOG, 0, PROLOG.Length);
				m_port.Write(CMD_SEND_BYTES, 0, CMD_SEND_BYTES.Length);
				send_escaped_bytes(command, 0, command.Length);
				m_port.Write(EPILOG, 0, EPILOG.Length);
			} catch (Exception) {
			}
		}

		/// <summary>
		/// Same framing without the 0x03 byte, so the caller's first payload byte acts as the
		/// command. That byte is escaped too.
		/// </summary>
		public void send_raw_command(byte[] command) {
			try {
				m_port.Write(PROLOG, 0, PROLOG.Length);
				send_escaped_bytes(command, 0, command.Length);
				m_port.Write(EPILOG, 0, EPILOG.Length);
			} catch (Exception) { 
			}
		}

		///////////////////////////////////////////////////////////////////////////////

		public int ReadByte() {
			// Blocks until a byte arrives or the port's ReadTimeout passes; a timeout throws
			// TimeoutException to the caller.
			return m_port.ReadByte();
		}

        /// <summary>
        /// May return fewer than count bytes. Callers that need a full reply have to loop.
        /// </summary>
        public int Read(byte[] buffer, int offset, int count) {
            return m_port.Read(buffer, offset, count);
		}

		/// <summary>
		/// Only an open port is closed. The instance can still be reopened later with
		/// openSameInstance.
		/// </summary>
		public void close() {
            if (m_port != null && m_port.IsOpen) {
                m_port.Close();
            }
		}

        /// <summary>
        /// Static, so it is shared by all instances and calls. Entries are never removed, so each
        /// COM number keeps the bus type and caption from the first time it was seen.
        /// </summary>
        private static Hashtable m_ports = new Hashtable();
    }

	/// <summary>
	/// Filled by get_loaded_application_extra from the two bytes that follow the 0x84 reply.
	/// </summary>
	public class AppInfo {
		public int id;
		public int version;
    }
}
