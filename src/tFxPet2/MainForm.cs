/*
 * Runs the main window of a desktop tool that reads two phone numbers from a chip through a serial
 * reader and writes new ones back, with the reader found over USB or Bluetooth. A serial listener
 * on the checked item of the port menu waits for data. When any arrives, the listener is closed, a
 * full read runs through send_read_on, and the form switches from the read state to the write
 * state. Reads, writes and port tests each open their own RTComm on a port name and ping it before
 * sending anything, so the listener must be closed first and reopened afterwards. The checked menu
 * item, the static connection flags in general, and the m_fdxb and m_uid bytes from the last read
 * are shared by the handlers, the USB events and a background worker.
 */
#define DEBUG
namespace tFxPet2
{
    using System;
    using System.IO.Ports;
    using System.Diagnostics;
    using System.Drawing.Text;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Windows.Forms;
    using System.Drawing;
    using System.Runtime.InteropServices.ComTypes;
    using System.Collections.Generic;
    using System.Linq;
    using System.IO;
    using InTheHand.Windows.Forms;
    using System.Management;
    using USBClassLibrary;
    using tFxPet2.Properties;
    using InTheHand.Net.Sockets;
    using InTheHand.Net.Bluetooth;
    using System.Media;
    using log4net;

     
    public partial class MainForm : Form
    {
       private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(MainForm));
       /// <summary>
       /// Family and bold 15-point font built by loadFont from the embedded font resource;
       /// cambiarFuenteAControles derives its 9-point fonts from ff.
       /// </summary>
       private FontFamily ff; 
       private Font font;
       // Kept for the life of the form, as the private font reads them; the memory is freed in Dispose.
       private IntPtr fontData;
       /// <summary>
       /// Holds the embedded font in memory; ff is taken from its first family.
       /// </summary>
       private PrivateFontCollection pfc;

       /// <summary>
       /// GDI call that registers the same font bytes for the process, alongside the
       /// PrivateFontCollection registration; cFonts receives the number of fonts it installed.
       /// </summary>
       [DllImport("gdi32.dll")]
       private static extern IntPtr AddFontMemResourceEx(IntPtr pbFont, uint cbFont, IntPtr pdv, [In] ref uint pcFonts);

       /// <summary>
       /// Copies the embedded font bytes into unmanaged memory and registers them both with GDI and
       /// with a PrivateFontCollection. It then builds ff and font from the collection's first
       /// family. It must run before anything reads ff.
       /// </summary>
       private void loadFont()
       {
           byte[] fontArray = Resources.Eagle_Book;
           // Both registrations take a pointer, hence the unmanaged copy; the block is freed in
           // Dispose, not here.
           fontData = Marshal.AllocCoTaskMem(fontArray.Length);
           Marshal.Copy(fontArray, 0, fontData, fontArray.Length);
           uint cFonts = 0;
           AddFontMemResourceEx(fontData, (uint)fontArray.Length, IntPtr.Zero, ref cFonts);
           pfc = new PrivateFontCollection();
           //pass in the font to the PrivateFontCollection object
           pfc.AddMemoryFont(fontData, fontArray.Length);

           ff= pfc.Families[0];
           font = new Font(ff, 15,FontStyle.Bold);
       }

       public void sacarTelefonos(String codigo){
           MessageBox.Show("Test");
       }
         /// <summary>
         /// Loads the private font, then replaces the designer fonts of the buttons, text boxes and
         /// top-level menus with 9-point regular fonts of that family. loadFont must run first,
         /// since ff is null until it does.
         /// </summary>
         public void cambiarFuenteAControles()
         {
            FontStyle f =  FontStyle.Regular;
            loadFont();
       
            but_read.Font =new Font(ff,9,f);
            butCancel.Font =new Font(ff,9,f);
            write_both.Font = new Font(ff, 9, f);
            phoneHeader1.Font = new Font(ff, 9, f);
            phoneHeader2.Font = new Font(ff, 9, f);
            phone0_prefix.Font = new Font(ff, 9, f);
            phone1_prefix.Font = new Font(ff, 9, f);
            phone0_box.Font = new Font(ff, 9, f);
            phone1_box.Font = new Font(ff, 9, f);
            languageMenu.Font = new Font(ff, 9, f);
            configurationToolStripMenuItem.Font = new Font(ff, 9, f);
            menuStrip1.Font = new Font(ff, 9, f);
            blueToothToolStripMenuItem.Font = new Font(ff, 9, f);
            helpToolStripMenuItem.Font = new Font(ff, 9, f);
            
             
            

        }


        /// <summary>
        /// Listener port. openListener replaces it with a new SerialPort on the checked menu item,
        /// and closeListener closes or disposes it. It must be released before any RTComm opens the
        /// same port name.
        /// </summary>
        SerialPort puertoSerie = new SerialPort();
        /// <summary>
        /// Re-entry guard for sacaTelefonos, so a call made while a read is running returns at
        /// once.
        /// </summary>
        public bool estamosLeyendoLosTelefonos = false;

        // This flag enables the legacy mode for France.
        public static bool FRENCH_MODE = false;
        /// <summary>
        /// In French mode, marks a phone box whose stored number did not start with the French
        /// prefix. Entering or clearing the box resets it, and the write handlers refuse to write
        /// while it is set.
        /// </summary>
        public static Color DISABLED_COLOR=Color.LightGray;

       /// <summary>
       /// Chip bytes from the last successful read, which send_write_on sends back with the new
       /// numbers. m_uid is left null for the PHONE1 and NONE answers. m_fdxb stays null until a
       /// read has succeeded, which write_both_Click_1 checks.
       /// </summary>
       private byte[] m_uid = null;
       private byte[] m_fdxb= null;

       /// <summary>
       /// Application id passed to ping, and the minimum id and version a reader must report before
       /// read or write commands are sent; anything lower triggers send_application instead.
       /// </summary>
       private const int TORSAVIK_APPICATION_ID = 2;
       private const int TORSAVIK_APPICATION_VERSION = 3;
       /// <summary>
       /// USB watcher and the properties it fills for the device it finds; MyUSBDeviceConnected
       /// follows its attach and remove events.
       /// </summary>
       private USBClassLibrary.USBClass USBPort;
       private USBClassLibrary.USBClass.DeviceProperties USBDeviceProperties;
       private bool MyUSBDeviceConnected;

        
        /// <summary>
        /// Builds the controls, loads settings from the ini file and picks the serial port. The
        /// order matters: setLanguage needs Lang.init, and the port lookup needs the menu built by
        /// update_MenuDePuertosSeries.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
            log4net.Config.XmlConfigurator.Configure();

            // The same ini path is used by menu_Click, setLanguage and USBIntentaconectar; only
            // the Cultura and Serial keys of the General section are read and written.
            IniFile ini = new IniFile(Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "fxPetPhone.ini"));


            Lang.init();


            // cogemos idioma del archivo de configuracion
     
            USBPort = new USBClassLibrary.USBClass();
            USBDeviceProperties = new USBClassLibrary.USBClass.DeviceProperties();
            

			string idioma =ini.IniReadValue("General", "Cultura");
			// An empty or unknown culture calls no Lang.setLanguage, so Lang keeps its current
			// language, but every text is still refreshed and the value is stored back.
			setLanguage(idioma);
			    
		  
			// At this point nothing in the new menu is checked, so only the stored port or the
			// fallback below becomes checked.
			update_MenuDePuertosSeries();
			string puerto =ini.IniReadValue("General", "Serial");
			// comprobamos que el puerto exista y comprobamos que el puerto que viene del inifile exista
			bool esElInicio = false;
			foreach(ToolStripMenuItem m in configurationToolStripMenuItem.DropDownItems)
			{
				// Item tags hold the port names, and item 0 holds the automatic entry's text, so a
				// stored port matches only if it is still present.
				if (m.Tag.ToString().Equals(puerto))
				{
					m.BackColor = Color.Green;
					m.CheckState = CheckState.Checked;
					esElInicio = true;
				}
			}
			// The stored port is not in the menu. The first item, the automatic entry, is checked
			// and written back to the ini so the next start finds it.
			if (!esElInicio)
			{
				foreach (ToolStripMenuItem n in configurationToolStripMenuItem.DropDownItems)
				{
					if (n.Tag.ToString().Equals(configurationToolStripMenuItem.DropDownItems[0].Tag.ToString()))
					{
						n.CheckState = CheckState.Checked;
					}
					else n.CheckState = CheckState.Unchecked;
				}
				puerto = configurationToolStripMenuItem.DropDownItems[0].Tag.ToString();
                ini.IniWriteValue("General", "Serial", puerto);
			}
            // The clearing is queued with BeginInvoke, so it takes effect once the message loop
            // runs.
            reset_boxes();
			    
            // In French mode the read-only prefix boxes stay visible and each number box takes 9
            // characters; with the 7-character prefix that gives the 16 characters display_phones
            // splits. Otherwise the prefix boxes are hidden and each number box is moved onto its
            // prefix and widened by it: 120 + 82 = 202 pixels, starting at x 243.
            if (FRENCH_MODE) {
                phone0_prefix.Visible = true;
                phone1_prefix.Visible = true;
                phone0_box.MaxLength = 9;
                phone1_box.MaxLength = 9;
                Text = Text + " (France)";
            } else {
                phone0_prefix.Visible = false;
                phone1_prefix.Visible = false;
                phone0_box.Location = phone0_prefix.Location;
                phone0_box.Width += phone0_prefix.Width;
                phone1_box.Location = phone1_prefix.Location;
                phone1_box.Width += phone1_prefix.Width;
            }

	    }

        /// <summary>
        /// Clears both number boxes and both prefix boxes, but only while phone0_box is visible,
        /// that is, in the write state. Each clear is posted with BeginInvoke so the method can be
        /// called from the serial or worker thread. Posted calls run on the UI thread in the order
        /// they were posted, so a clear posted before display_phones runs before the new numbers
        /// are set.
        /// </summary>
        private void reset_boxes() {

            if (phone0_box.Visible )
            {
                phone0_box.BeginInvoke((MethodInvoker)delegate()
                {
                    phone0_box.Clear();
                });
            phone1_box.BeginInvoke((MethodInvoker)delegate()
                {
                    phone1_box.Clear();
                });
            phone0_prefix.BeginInvoke((MethodInvoker)delegate()
                {
                    phone0_prefix.Clear();
                });
            phone1_prefix.BeginInvoke((MethodInvoker)delegate()
                {
                    phone1_prefix.Clear();
                });
            }
        }

        /// <summary>
        /// Rebuilds the port menu: item 0 is the automatic entry, followed by one item per port
        /// from RTComm.getSerialPorts. The checked port's name is read before the items are cleared
        /// and checked again afterwards. A rebuild after a USB event therefore keeps the selection
        /// when the port still exists; otherwise nothing ends up checked.
        /// </summary>
        private void update_MenuDePuertosSeries()
        {
	        string[] arr = RTComm.getSerialPorts();
            // The checked port stays checked when the menu is rebuilt.
            string puertoMarcado = "";
            foreach (ToolStripMenuItem m in configurationToolStripMenuItem.DropDownItems)
            {
                if (m.CheckState == CheckState.Checked) puertoMarcado = m.Tag.ToString();
            }
            // añadimos el conmutador de puerto de modo automático
            configurationToolStripMenuItem.DropDownItems.Clear();
            ToolStripMenuItem automaticMenu = new ToolStripMenuItem(Lang.get(Lang.AUTOMATIC));
           
            // The tag is the localized text of the language active when the menu is built.
            // setLanguage changes only the Text of item 0, so this tag, which is what gets stored
            // in the ini, can stay in an earlier language.
            automaticMenu.Tag = Lang.get(Lang.AUTOMATIC);
            automaticMenu.Click += new EventHandler(menu_Click);
            configurationToolStripMenuItem.DropDownItems.Add(automaticMenu);
	        foreach(string s in arr)
	        {
                ToolStripMenuItem m = new ToolStripMenuItem(s);
                m.Tag = s;
                m.Click += new EventHandler(menu_Click);
		        configurationToolStripMenuItem.DropDownItems.Add(m);
	        }
            comprobarItemMenu(puertoMarcado);
        }

        /// <summary>
        /// Makes the clicked port the only checked item and stores its tag as the Serial setting.
        /// The listener is not restarted here, so the new port takes effect at the next
        /// openListener call.
        /// </summary>
        private void menu_Click(object sender, EventArgs e)
        {
	        ToolStripMenuItem m = sender as ToolStripMenuItem;
	        string s= m.Tag.ToString();
	        foreach (ToolStripMenuItem mn in configurationToolStripMenuItem.DropDownItems)
	        {
		        if (mn.Tag.ToString().Equals(s))
		        {
			        mn.CheckState = CheckState.Checked;
		        }
		        else
		        {
			        mn.CheckState = CheckState.Unchecked;
		        }
	        }
		 
	        IniFile ini = new IniFile(Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "fxPetPhone.ini"));
            ini.IniWriteValue("General", "Serial", s);

        }



        /// <summary>
        /// Maps a culture name to Lang's language index (en-US 0, fr-FR 1, es-ES 2, pt-BR 3) and
        /// rewrites every visible text from Lang. It also shows the connection label in its current
        /// state and stores the culture in the ini.
        /// </summary>
        public void setLanguage(string language)
        {
            switch(language){
                case "en-US": 
                    Lang.setLanguage(0);
                    break;
		        case "fr-FR": 
                    Lang.setLanguage(1);
                    break;
		        case "es-ES": 
                    Lang.setLanguage(2);
                    break;
                case "pt-BR":
                    Lang.setLanguage(3);
                    break;
            }
            
			fileMenu.Text= Lang.get(Lang.MENU_FILE);
			exitMenu.Text= Lang.get(Lang.MENU_EXIT);
			languageMenu.Text= Lang.get(Lang.MENU_LANGUAGE);
            helpToolStripMenuItem.Text = Lang.get(Lang.MENU_HELP);
            helpToolStripMenuItem1.Text = Lang.get(Lang.MENU_HELP);
			if (general.fxPetConectado)
			{
			    labFxPetConnected.Text = Lang.get(Lang.FX_PET_CONNECTED);
			    labFxPetConnected.BackColor = Color.GreenYellow;
			}
			else
			{
			    labFxPetConnected.Text = Lang.get(Lang.FX_PET_DISCONNECTED);
			    labFxPetConnected.BackColor = Color.LightCoral;
			}
			deletePhonesMenu.Text= Lang.get(Lang.DELETE_PHONES);
			deletePhonesMenu1.Text= Lang.get(Lang.DELETE_PHONE1);
			deletePhonesMenu2.Text= Lang.get(Lang.DELETE_PHONE2);
			deletePhonesMenu3.Text= Lang.get(Lang.DELETE_PHONE3);
			 
			
			phoneHeader1.Text = Lang.get(Lang.PHONE1);
			phoneHeader2.Text = Lang.get(Lang.PHONE2);
			

			
			configurationToolStripMenuItem.Text = Lang.get(Lang.CONFIGURATION);
			// Only the automatic item is renamed; the port items keep their port names.
			if(configurationToolStripMenuItem.DropDownItems.Count>0)
				configurationToolStripMenuItem.DropDownItems[0].Text= Lang.get(Lang.AUTOMATIC);
			
			write_both.Text = Lang.get(Lang.WRITE_PHONES);
			but_read.Text = Lang.get(Lang.READ);
            butCancel.Text = Lang.get(Lang.CLEAR);
			 
			// One of these is ticked for the three cultures listed; for pt-BR or an unknown name
			// all three end up unticked.
			englishMenu.Checked = language.Equals("en-US");
			frenchMenu.Checked = language.Equals("fr-FR");
			spanishMenu.Checked = language.Equals("es-ES");
            
			 
            // Blueetooth 
            emparejarLectorToolStripMenuItem.Text = Lang.get(Lang.BT_MENU_PAIR);
            buscarLectorToolStripMenuItem.Text = Lang.get(Lang.BT_MENU_SEARCH);

            labRead.Text = Lang.get(Lang.labRead);
            // Persistimos en idioma 

            IniFile ini = new IniFile(Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "fxPetPhone.ini"));
            ini.IniWriteValue("General", "Cultura", language);



        }

        private void display_fdxb(byte[] fdxb)
        {
	        long npat = 0;
	        npat |= ((long)fdxb[4] << 32) & 0x3F00000000;
	        npat |= ((long)fdxb[3] << 24) & 0xFF000000;
	        npat |= ((long)fdxb[2] << 16) & 0xFF0000;
	        npat |= ((long)fdxb[1] << 8) & 0xFF00;
	        npat |= (fdxb[0]) & 0xFF;
	        int nchg = (fdxb[5] << 2) | (fdxb[4] >> 6);
        }

        /// <summary>
        /// Splits the 16 reply bytes into two numbers, slot 0 at offset 0 and slot 1 at offset 8,
        /// each decoded by PhoneNumber.read_from.
        /// </summary>
        private void display_phones(byte[] buffer)
        {
            string p0 = PhoneNumber.read_from(buffer, 0);
            string p1 = PhoneNumber.read_from(buffer, 8);

            // In French mode each decoded string is taken as a 7-character prefix followed by 9
            // digits, so a string shorter than 16 characters makes Substring throw. A box whose
            // prefix is not the French one is greyed with DISABLED_COLOR.
            if (FRENCH_MODE) {
                phone0_prefix.Text = p0.Substring(0, 7);
                phone0_box.Text = p0.Substring(7, 9);
                phone1_prefix.Text = p1.Substring(0, 7);
                phone1_box.Text = p1.Substring(7, 9);
                phone0_box.BackColor = (phone0_prefix.Text == "   +330") ? Color.White : DISABLED_COLOR;
                phone1_box.BackColor = (phone1_prefix.Text == "   +330") ? Color.White : DISABLED_COLOR;
            } else {
                // Posted to the UI thread because this runs from send_read_on, which
                // port_OnReceiveData calls on the serial event thread.
                phone0_box.BeginInvoke((MethodInvoker)delegate()
                {
                    phone0_box.Text = p0;
                });

                phone0_box.BeginInvoke((MethodInvoker)delegate()
                {
                    phone1_box.Text = p1;
                });
            }
        }

        private void exitMenu_Click(object sender, EventArgs e)
        {
	        Close();
        }

        /// <summary>
        /// On entry to a greyed box in French mode, the prefix is reset and the old number dropped,
        /// so a French number is typed from scratch.
        /// </summary>
        private void tel1_box_Enter(object sender, EventArgs e)
        {
	        if (FRENCH_MODE && phone0_box.BackColor == DISABLED_COLOR) {
		        phone0_prefix.Text = "   +330";
		        phone0_box.Clear();
	        }
            phone0_box.BackColor = Color.White;
        }

        private void tel2_box_Enter(object sender, EventArgs e)
        {
	        if (FRENCH_MODE && phone1_box.BackColor == DISABLED_COLOR) {
		        phone1_prefix.Text = "   +330";
		        phone1_box.Clear();
	        }
	        phone1_box.BackColor = Color.White;
        }

        /// <summary>
        /// Clears the first number; in French mode a greyed box also gets the French prefix back.
        /// </summary>
        private void clear1_Click(object sender, EventArgs e)
        {
	        if (FRENCH_MODE && phone0_box.BackColor == DISABLED_COLOR) {
		        phone0_prefix.Text = "   +330";
	        }
            phone0_box.Clear();
            phone0_box.BackColor = Color.White;
        }

        private void clear2_Click(object sender, EventArgs e)
        {
	        if (FRENCH_MODE && phone1_box.BackColor == DISABLED_COLOR) {
		        phone1_prefix.Text = "   +330";
	        }
            phone1_box.Clear();
            phone1_box.BackColor = Color.White;
        }

        private void englishMenu_Click(object sender, EventArgs e)
        {
            setLanguage("en-US");
        }

        private void frenchMenu_Click(object sender, EventArgs e)
        {
            setLanguage("fr-FR");
        }

        private void spanishMenu_Click(object sender, EventArgs e)
        {
            setLanguage("es-ES");
        }

        /// <summary>
        /// Trims trailing blanks into the box, then checks each character with
        /// PhoneNumber.is_valid_char, which is also given the character's position. The first
        /// failing character colours the box red and returns 1. Otherwise the box turns white and
        /// SUCCESS (0) is returned, which includes an empty box.
        /// </summary>
        private int check_phone(TextBox box)
        {
            box.Text=box.Text.TrimEnd();
            char[] letters = box.Text.ToCharArray();
            for (int i = 0; i < letters.Length; ++i) {
                if (!PhoneNumber.is_valid_char(i, letters[i])) {
                    box.BackColor = Color.Red;
                    return 1;
                }
            }
            box.BackColor = Color.White;
            return SUCCESS;
        }

        /// <summary>
        /// ORs the two results, so any failing box makes the result nonzero. Both boxes are always
        /// checked, so each gets its colour even when the first one fails.
        /// </summary>
        private int check_values()
        {
	        int r = SUCCESS;

            r |= check_phone(phone0_box);
            r |= check_phone(phone1_box);
    
	        return r;
        }

        /// <summary>
        /// Result codes of the read and write helpers. FAILED_BUT_SILENT means a message has
        /// already been shown (the application update or the READY_TO_WRITE message), so callers
        /// add none.
        /// </summary>
        const int SUCCESS=0;
        const int ERROR_OPENING_PORT = 1;
        const int ERROR_NO_READER_FOUND = 2;
        const int ERROR_NO_TRANSPONDER_FOUND = 3;
        const int FAILED_BUT_SILENT = 4;
        const int ERROR_UNKNOWN = 5;
        const int ERROR_UNEXPECTED_ANSWER = 6;
        const int ERROR_BAD_APPLICATION = 7;

        /// <summary>
        /// Reader protocol values: bytes per stored phone number, the write command byte, and the
        /// possible first reply bytes of a read. The last one is the write reply that makes
        /// send_write_on show the READY_TO_WRITE message.
        /// </summary>
        const int TORSAVIK_PHONE_NUMBER_LEN = 8;
        const int SERIAL_CMD_FDXB_PHONE_WRITE = 12;
        const int SERIAL_CMD_FDXB_BOTH = 16;
        const int SERIAL_CMD_FDXB_PHONE1 = 17;
        const int SERIAL_CMD_FDXB_PHONE2 = 18;
        const int SERIAL_CMD_FDXB_NONE = 19;
        const int SERIAL_CMD_ERROR_NO_TRANSPONDER = 126;
        const int SERIAL_CMD_READY_TO_WRITE = 128;

        /// <summary>
        /// Reads the chip through a fresh RTComm on pname: open, ping with the application id,
        /// check the loaded application, send a one-byte command and branch on the first reply
        /// byte. That byte decides which data blocks follow and whether numbers are shown. Once the
        /// port has opened, it is closed on every path. An exception during the exchange leaves the
        /// result at ERROR_UNKNOWN.
        /// </summary>
        private int send_read_on(string pname)
        {
            log.Error("send_read_on");
	        int res = ERROR_UNKNOWN;
	        RTComm comm = new RTComm();
	        if (!comm.open(pname)) {
                return ERROR_OPENING_PORT;
	        }
	        if (!comm.ping(TORSAVIK_APPICATION_ID)) {
		        comm.close();
		        return ERROR_NO_READER_FOUND;
           }
	        AppInfo app = comm.get_loaded_application_extra();
	        // A missing or older application is replaced through send_application before
	        // FAILED_BUT_SILENT is returned, so the caller shows nothing more.
	        if (app == null || app.id < TORSAVIK_APPICATION_ID || app.version < TORSAVIK_APPICATION_VERSION) {
		        send_application(comm);
		        comm.close();
		        return FAILED_BUT_SILENT;
	        }
	        try {
                // A new byte array is zero-filled, so the command sent is a single 0 byte.
                byte[] buffer = new byte[1];
                comm.send_command(buffer);
		        int r = comm.ReadByte();
                byte[] buff_rd;
                
		        if (r == SERIAL_CMD_FDXB_BOTH) {
                    // Two phone slots of TORSAVIK_PHONE_NUMBER_LEN bytes each, 16 in total.
                    // display_phones reads them at offsets 0 and 8.
                    buff_rd = new byte[2 * TORSAVIK_PHONE_NUMBER_LEN];
                    // For this answer, three blocks follow after a 150 ms pause: 8 fdxb bytes, 16
                    // phone bytes, then 4 uid bytes. They are read in that order.
                    m_uid = new byte[4];
                    m_fdxb = new byte[8];

                    Thread.Sleep(150);
			        // reading data
			        comm.Read(m_fdxb, 0, m_fdxb.Length);
                    comm.Read(buff_rd, 0, buff_rd.Length);
                    comm.Read(m_uid, 0, m_uid.Length);
			        display_fdxb(m_fdxb);
			        display_phones(buff_rd);
			        res = SUCCESS;
		        } else if (r == SERIAL_CMD_FDXB_PHONE1) {
                    // For this answer only the 8 fdxb bytes follow. The number boxes are cleared
                    // instead of filled, and m_uid becomes null, which send_write_on later sends
                    // as four zero bytes.
                    m_fdxb = new byte[8];
                    m_uid = null;

                    Thread.Sleep(150);
			        // reading data
			        comm.Read(m_fdxb, 0, m_fdxb.Length);
                    reset_boxes();
			        display_fdxb(m_fdxb);
			        res = SUCCESS;
		        } else if (r == SERIAL_CMD_FDXB_PHONE2) {
                    // For this answer 8 fdxb bytes and 4 uid bytes follow, and the boxes are
                    // cleared.
                    m_fdxb = new byte[8];
                    m_uid = new byte[4];

                    Thread.Sleep(150);
			        // reading data
			        comm.Read(m_fdxb, 0, m_fdxb.Length);
                    comm.Read(m_uid, 0, m_uid.Length);
                    reset_boxes();
			        display_fdxb(m_fdxb);
			        res = SUCCESS;
		        } else if (r == SERIAL_CMD_FDXB_NONE) {
                    // For this answer only the fdxb bytes follow, as for PHONE1.
                    m_fdxb = new byte[8];
                    m_uid = null;

                    Thread.Sleep(150);
			        // reading data
			        comm.Read(m_fdxb, 0, m_fdxb.Length);
                    reset_boxes();
			        display_fdxb(m_fdxb);
			        res = SUCCESS;
		        } else if (r == SERIAL_CMD_ERROR_NO_TRANSPONDER) {
			        // The reader answered but found no chip; the caller reports it and, in
			        // automatic mode, stops trying ports.
			        res = ERROR_NO_TRANSPONDER_FOUND;
		        } else {
			        // Any other first byte is reported as an unexpected answer, and no data is
			        // read.
			        res = ERROR_UNEXPECTED_ANSWER;
		        }
	        } catch (Exception e) {
                // Exceptions from the exchange are only traced, so res keeps the value it had when
                // the exception was thrown.
                Debug.WriteLine(e.StackTrace);
	        }
	        comm.close();
	        return res;

        }

        /// <summary>
        /// Reads from every port in automatic mode, or from the checked port otherwise, then
        /// reports the result with a sound and a message. In automatic mode the loop stops at the
        /// first success, no-transponder or bad-application answer.
        /// </summary>
        private void readButton_Click(object sender, EventArgs e)
        {
            int res = ERROR_UNKNOWN;
            
            Cursor = Cursors.WaitCursor;
            reset_boxes();
	        // Item 0 is the automatic entry; the cast is needed because DropDownItems holds
	        // ToolStripItem.
	        if (((ToolStripMenuItem)configurationToolStripMenuItem.DropDownItems[0]).Checked)
	        {
		        string[] ports = RTComm.getSerialPorts();
		        if (ports.Length == 0) {
			        MessageBox.Show(Lang.get(Lang.ERROR_NO_PORT), Lang.get(Lang.ERROR), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			        Cursor = Cursors.Default;
			        return;
		        }
                    
		        // Ports are tried in the order RTComm.getSerialPorts returns them. When none gives
		        // a final answer, the last port's result decides the message.
		        foreach (string pname in ports) {	
                    res = send_read_on(pname);
                    if (res==SUCCESS || res==ERROR_NO_TRANSPONDER_FOUND || res==ERROR_BAD_APPLICATION) {
				        break;
			        }
		        }
                    

	        }
	        else
	        {
		        // If no item is checked, selecty stays empty and send_read_on receives an empty
		        // port name.
		        string selecty="";
		        foreach(ToolStripMenuItem m in configurationToolStripMenuItem.DropDownItems)
		        {
			        if (m.CheckState == CheckState.Checked) selecty=  m.Tag.ToString();
		        }
		        res =  send_read_on(selecty);
            }
	        // Any failure clears the boxes so no numbers from an earlier read stay on screen.
	        if (res != SUCCESS) {
		        reset_boxes();
	        }

	        if (res == SUCCESS)
	        {

                SystemSounds.Asterisk.Play();
                MessageBox.Show(Lang.get(Lang.FOUND_IN_MEMORY),"",MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
	        }
	        else if (res == ERROR_NO_TRANSPONDER_FOUND)
	        {
		        SystemSounds.Hand.Play();
                MessageBox.Show(Lang.get(Lang.ERROR_NO_TRANSPONDER), Lang.get(Lang.ERROR), MessageBoxButtons.OK, MessageBoxIcon.Hand);
	        }
	        else if (res == ERROR_BAD_APPLICATION)
	        {
		        SystemSounds.Hand.Play();
                MessageBox.Show(Lang.get(Lang.ERROR_BAD_APPLICATION), Lang.get(Lang.ERROR), MessageBoxButtons.OK,MessageBoxIcon.Hand);
	        }
	        else{
		        // Otros errores. Puerto cerrado o lector no encontrado
		        SystemSounds.Hand.Play();
		        // The hint depends on whether the USB or Bluetooth check has marked the reader
		        // connected.
		        if (general.fxPetConectado)
                    MessageBox.Show(Lang.get(Lang.ERROR_NO_READER_BUT_FXPET_CONNECTED), Lang.get(Lang.ERROR), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		        else
                    MessageBox.Show(Lang.get(Lang.ERROR_NO_READER), Lang.get(Lang.ERROR), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Writes the first number alone after the French-mode and character checks; do_write(0)
        /// sends only slot 0.
        /// </summary>
        private void write1_Click(object sender, EventArgs e)
        {
	        if (FRENCH_MODE && phone0_box.BackColor == DISABLED_COLOR) {
		        MessageBox.Show("Numéro français requis !", Lang.get(Lang.ERROR));
		        return;
	        }
	        if (check_phone(phone0_box) != SUCCESS) {
		        MessageBox.Show(Lang.get(Lang.BAD_VALUE), Lang.get(Lang.ERROR));
		        return;
	        }
            do_write(0);
        }

        private void write2_Click(object sender, EventArgs e)
        {	
	        if (FRENCH_MODE && phone1_box.BackColor == DISABLED_COLOR) {
		        MessageBox.Show("Numéro français requis !", Lang.get(Lang.ERROR));
		        return;
	        }
	        if (check_phone(phone1_box) != SUCCESS) {
		        MessageBox.Show(Lang.get(Lang.BAD_VALUE),Lang.get(Lang.ERROR));
		        return;
	        }
            do_write(1);
        }

        /// <summary>
        /// Builds the slot part of a write command: a slot byte (0 first, 1 second, 2 both)
        /// followed by the number bytes PhoneNumber.write_to produces. Slot 0 or 1 gives 1 + 8 = 9
        /// bytes; slot 2 gives 1 + 16 = 17 bytes, with the second number at offset 9. Any other
        /// slot returns null. In French mode the fixed prefix is put in front of each box's text
        /// first.
        /// </summary>
        private byte[] phone_serialize( int no)
        {

            byte[]  cmd=null;
	        string phoneString = phone0_box.Text;
	        string phoneString2 = phone1_box.Text;
	        if (FRENCH_MODE) {
		        phoneString = "   +330"+phone0_box.Text;
		        phoneString2= "   +330"+phone1_box.Text;
	        }
                    

            if (no == 0)
            {
                cmd = new byte[1 + TORSAVIK_PHONE_NUMBER_LEN];
                cmd[0] = 0;
                PhoneNumber.write_to(phoneString, cmd, 1);
            }
            else if (no == 1)
            {
                cmd = new byte[1 + TORSAVIK_PHONE_NUMBER_LEN];
                cmd[0] = 1;

                PhoneNumber.write_to(phoneString2, cmd, 1);
            }
            else if (no == 2)
            {
                cmd = new byte[1 + TORSAVIK_PHONE_NUMBER_LEN * 2];
                cmd[0] = 2;

                PhoneNumber.write_to(phoneString, cmd, 1);
                PhoneNumber.write_to(phoneString2, cmd, 1 + TORSAVIK_PHONE_NUMBER_LEN);
            }
            return cmd;
        }

        /// <summary>
        /// Writes through a fresh RTComm with the same open, ping and application checks as
        /// send_read_on. The command is the write byte, the slot part from phone_serialize, 4 uid
        /// bytes and the 8 fdxb bytes from the last read: 1 + 9 + 4 + 8 = 22 bytes for slot 0, and
        /// 30 for slot 2. The result starts at ERROR_NO_TRANSPONDER_FOUND; only the ready-to-write
        /// reply changes it, to FAILED_BUT_SILENT once its message has been shown.
        /// </summary>
        private int send_write_on(string pname, int no)
        {
	        int res = ERROR_NO_TRANSPONDER_FOUND;
	        RTComm comm = new RTComm();
	        if (!comm.open(pname)) {
		        return ERROR_OPENING_PORT;
	        }
	        if (!comm.ping(TORSAVIK_APPICATION_ID)) {
		        comm.close();
		        return ERROR_NO_READER_FOUND;
	        }
	        AppInfo app = comm.get_loaded_application_extra();
	        if (app == null || app.id < TORSAVIK_APPICATION_ID || app.version < TORSAVIK_APPICATION_VERSION) {
		        send_application(comm);
		        comm.close();
		        return FAILED_BUT_SILENT;
	        }
	        try {
                byte[] cmd = phone_serialize(no);
                // When the read returned no uid, m_uid is null and four zero bytes are sent in its
                // place, so the message length stays the same.
                byte[] uid = m_uid; if (uid == null) uid= new byte[4];
                MemoryStream ms = new MemoryStream();
                ms.WriteByte(SERIAL_CMD_FDXB_PHONE_WRITE);
                ms.Write(cmd, 0, cmd.Length);
                ms.Write(uid, 0, uid.Length);
                // m_fdxb must hold the bytes of a read. If it is null, the exception is caught
                // below and the result stays at ERROR_NO_TRANSPONDER_FOUND.
                ms.Write(m_fdxb, 0, m_fdxb.Length);

                comm.send_command(ms.ToArray());
                int r = comm.ReadByte();
		        if (r == SERIAL_CMD_READY_TO_WRITE) 
                {
                    MessageBox.Show(Lang.get(Lang.READY_TO_WRITE), "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			        res = FAILED_BUT_SILENT;
                }
	        } catch (Exception e) 
            {
                Debug.WriteLine(e.StackTrace);
	        }
	        comm.close();
	        return res;
        }

        /// <summary>
        /// Shows the application loader as a modal dialog over the caller's open connection and
        /// reports its result; the caller still owns comm and closes it afterwards.
        /// </summary>
        private void send_application(RTComm comm)
	    {
            ApplicationLoader loader = new ApplicationLoader();
            loader.Text = Lang.get(Lang.APP_UPDATING);
            loader.StartPosition = FormStartPosition.CenterParent;
            loader.comm = comm;
            loader.ShowDialog();
            if (loader.res == SUCCESS) 
            {
		        MessageBox.Show(Lang.get(Lang.APP_UPDATED), Lang.get(Lang.SUCCESS));
	        } 
            else 
            {
                MessageBox.Show(Lang.get(Lang.APP_UPDATE_ERROR), Lang.get(Lang.ERROR));
            }
        }

        /// <summary>
        /// Checks only that pname answers the ping and has application type 1 or 2 loaded; nothing
        /// is read or written. The Bluetooth worker uses it to find and watch the reader. The
        /// finally block closes the port on every return, and an exception returns
        /// ERROR_NO_TRANSPONDER_FOUND.
        /// </summary>
        public int testPort(string pname)
        {
	        int res = ERROR_NO_TRANSPONDER_FOUND;
	        RTComm comm = new RTComm();
	        try {
		        if (!comm.open(pname)) {
			        return ERROR_OPENING_PORT;
		        }                       
		        if (!comm.ping(TORSAVIK_APPICATION_ID)) {
			        comm.close();
			        return ERROR_NO_READER_FOUND;
		        }
		        int typeOfApp=comm.get_loaded_application();
		        if (typeOfApp != 1 && typeOfApp != 2) {
			        comm.close();
			        return ERROR_BAD_APPLICATION;
		        }
		        comm.close();
		        return SUCCESS;
	        } catch (Exception e) {
                Debug.WriteLine(e.StackTrace);
	        } finally {
		        comm.close();
	        }
	        return res;
        }

        /// <summary>
        /// Slot 0, 1 or 2 as in phone_serialize. Item 0 of the port menu is the automatic entry.
        /// When it is checked, ports are tried in order until one gives a final answer. Otherwise
        /// the checked port is used.
        /// </summary>
        public void do_write(int no)
        {
            int res = ERROR_UNKNOWN;
            Cursor = Cursors.WaitCursor;
	        if(((ToolStripMenuItem)configurationToolStripMenuItem.DropDownItems[0]).Checked)
	        {
		        string[] ports = RTComm.getSerialPorts();
		        if (ports.Length == 0) {
			        MessageBox.Show(Lang.get(Lang.ERROR_NO_PORT), Lang.get(Lang.ERROR), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			        Cursor = Cursors.Default;
			        return;
		        }
		        foreach (string pname in ports) {
			        res = send_write_on(pname, no);
                    // FAILED_BUT_SILENT also ends the loop here, since the application loader or
                    // the ready-to-write message has already been shown for that port.
                    if (res == SUCCESS || res == ERROR_NO_TRANSPONDER_FOUND || res == ERROR_BAD_APPLICATION || res == FAILED_BUT_SILENT)
                    {
				        break;
			        }
		        }            
	        }
	        else
	        {
		        // Without the automatic entry, the checked item's tag is the port; if several were
		        // checked, the last one wins.
		        string selecty="";
		        foreach(ToolStripMenuItem m in configurationToolStripMenuItem.DropDownItems)
		        {
			        if (m.CheckState == CheckState.Checked) selecty=  m.Tag.ToString();
		        }
	            res = send_write_on(selecty, no);
            }
	        if (res == SUCCESS) 
            {
                SystemSounds.Asterisk.Play();
                MessageBox.Show(Lang.get(Lang.SUCCESS), "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
	        }
	        else if (res == ERROR_NO_TRANSPONDER_FOUND) {
		        SystemSounds.Hand.Play();
                MessageBox.Show(Lang.get(Lang.ERROR_NO_TRANSPONDER), Lang.get(Lang.ERROR), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
	        } 
            else if (res == ERROR_BAD_APPLICATION) 
            {
                SystemSounds.Hand.Play();
                MessageBox.Show(Lang.get(Lang.ERROR_BAD_APPLICATION), Lang.get(Lang.ERROR), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            } else if (res != FAILED_BUT_SILENT) {
                // Otros errores. Puerto cerrado o lector no encontrado
		        SystemSounds.Hand.Play();
		        // FAILED_BUT_SILENT reaches none of these branches, as its message was already
		        // shown; the hint depends on the connection flag.
		        if (general.fxPetConectado)
                    MessageBox.Show(Lang.get(Lang.ERROR_NO_READER_BUT_FXPET_CONNECTED), Lang.get(Lang.ERROR), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		        else
                    MessageBox.Show(Lang.get(Lang.ERROR_NO_READER), Lang.get(Lang.ERROR), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
	        }
            Cursor = Cursors.Default;
        }

        

     /// <summary>
     /// Starts the Bluetooth search, applies the customization colour and title, hooks the USB
     /// events and tries USB, then shows the read state and makes one read on the checked port. The
     /// listener is closed around that read because send_read_on opens the same port, and it is
     /// reopened at the end.
     /// </summary>
     private void MainForm_Load(object sender, EventArgs e)
	    {
           log.Error("Init");

            
            // RunWorkerAsync throws if the worker is already running, and the timer and menus also
            // start it, hence the IsBusy guard.
            if (!backgroundWorker1.IsBusy) backgroundWorker1.RunWorkerAsync();
            RTComm.getPorts();
            try
            {
               
                pbLogo.Refresh();
           
                BackColor = customization.colorDeFondoDeLaAplicacion;
                
                Text = customization.tituloDeLaAplicacion;
            }
            catch (Exception)
            {
                throw;
            }
            // USB
            USBPort.USBDeviceAttached += new USBClassLibrary.USBClass.USBDeviceEventHandler(USBPort_USBDeviceAttached);
            USBPort.USBDeviceRemoved += new USBClassLibrary.USBClass.USBDeviceEventHandler(USBPort_USBDeviceRemoved);
            // Device-change notifications arrive as window messages, which WndProc forwards to
            // USBPort.
            USBPort.RegisterForDeviceChange(true, this);
            USBIntentaconectar();
            setUItoState1_Read();
            closeListener();

            int res = 0;
            string selecty = "";
            foreach (ToolStripMenuItem m in configurationToolStripMenuItem.DropDownItems) {
                if (m.CheckState == CheckState.Checked) {
                    selecty = m.Tag.ToString();
                    res = send_read_on(selecty);
                    // Switches to the write state only after a successful read that set m_fdxb.
                    if (res == SUCCESS && m_fdxb != null) setUItoState2_Write();
                }
            }
            openListener();
        }


     /// <summary>
     /// Rebuilds the port menu, then looks for the USB reader by vendor and product id. If it is
     /// found with the expected hardware id, its COM port becomes the only checked item, the label
     /// and flags show a USB connection, the port is stored and the listener restarted on it.
     /// Returns false for another hardware id, a port not in the menu, a matched device that has
     /// gone, or an exception; otherwise true.
     /// </summary>
     private bool USBIntentaconectar()
     {
         update_MenuDePuertosSeries();
       string puertoCOM="";
       try
            {
                if (USBClass.GetUSBDevice(0x10C4, 0xEA60, ref USBDeviceProperties, true))
                {
                    // A device found with these ids but with a different hardware id string is
                    // treated as not connected.
                    if (!USBDeviceProperties.Mi_hardware_id.Equals("usb\\vid_10c4&pid_ea60&rev_0100"))
                    {
                        general.fxPetConectado = false;
                        return false;
                    }
                    puertoCOM = USBDeviceProperties.COMPort;
                    bool esElInicio = false;
                    foreach (ToolStripMenuItem m in configurationToolStripMenuItem.DropDownItems)
                    {
                        if (m.Tag.ToString().Equals(puertoCOM))
                        {
                            m.CheckState = CheckState.Checked;
                            esElInicio = true;
                        }
                        else
                        {
                            m.CheckState = CheckState.Unchecked;
                        }
                    }
                    if (esElInicio)
                    {
                        labFxPetConnected.Text = Lang.get(Lang.FX_PET_CONNECTED);
                        labFxPetConnected.BackColor = Color.GreenYellow;
                        general.fxPetConectado = true;
                        general.fxPetConectadoPor = general.tipoDeConexion.conectadoPorUsb;
                    }
                    else 
                    {
                        labFxPetConnected.Text = Lang.get(Lang.FX_PET_DISCONNECTED);
                        labFxPetConnected.BackColor = Color.LightCoral;
                        general.fxPetConectado = false;
                        closeListener();
                        return false;
                    }
                    IniFile ini = new IniFile(Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "fxPetPhone.ini"));
                    ini.IniWriteValue("General", "Serial", puertoCOM);
                    // Abrimos el listener
                    // Si teníamos abierto el puerto lo debemos cerrar y volver a abrir
                    if (puertoSerie != null)
                    {
                        // Closing first lets openListener build a new SerialPort on the COM port
                        // just checked.
                        closeListener();
                        if (!puertoSerie.IsOpen) openListener();
                    }
                }
                else
                {
                    // No device now: if the device seen before had the expected hardware id, the
                    // reader is shown as disconnected.
                    if (USBDeviceProperties.Mi_hardware_id!=null)
                    {
                         if (USBDeviceProperties.Mi_hardware_id.Equals("usb\\vid_10c4&pid_ea60&rev_0100"))
                            {
                                labFxPetConnected.Text = Lang.get(Lang.FX_PET_DISCONNECTED);
                                labFxPetConnected.BackColor = Color.LightCoral;
                                general.fxPetConectado = false;
                                return false;

                            }
                    }
                }
                
            }
            catch (Exception)
            {
                return false;
                
            }
            return true;
     }

     /// <summary>
     /// Waits 200 ms, then builds a new SerialPort on the checked item's tag: 9600 baud, 8 data
     /// bits, no parity, one stop bit, a 2-second read timeout, and port_OnReceiveData on
     /// DataReceived. It then opens it. When nothing is checked, the existing puertoSerie is opened
     /// again instead. Open failures are swallowed, so the form can run without a listener.
     /// </summary>
     private void openListener()
     {
         log.Error("OpenListener");
         // Este post mete un delay en el apagado y encendido del puerto COM
         // evitando errores con el puerto usb
         Thread.Sleep(200); 
         string cadenaPuerto="";


            
        foreach (ToolStripMenuItem m in configurationToolStripMenuItem.DropDownItems)
        {
            if (m.CheckState == CheckState.Checked)
            {
                cadenaPuerto = m.Tag.ToString();
            }
        }
        if (!cadenaPuerto.Equals(""))
            {
                puertoSerie = new SerialPort(cadenaPuerto, 9600, Parity.None, 8, StopBits.One);
                puertoSerie.ReadTimeout=2000;
                puertoSerie.DataReceived += new SerialDataReceivedEventHandler(port_OnReceiveData);
            }
         try{
            puertoSerie.Open();
         }catch(Exception){
             
         }
     }

     /// <summary>
     /// Closes the listener if it is open and otherwise disposes it, after the same 200 ms pause.
     /// Errors are ignored so it can be called whatever state the port is in.
     /// </summary>
     private void closeListener()
     {
         log.Error("CloseListener");
         Thread.Sleep(200); // Este post mete un delay en el apagado y encendido del puerto COM
        try{
            if (puertoSerie.IsOpen) puertoSerie.Close();
            else puertoSerie.Dispose();
        }catch(Exception e){
        }
     }

     /// <summary>
     /// Attach and remove both end in USBIntentaconectar, which rechecks the device and updates the
     /// menu, label and listener; MyUSBDeviceConnected only records whether the device was present
     /// at the event.
     /// </summary>
     private void USBPort_USBDeviceAttached(object sender, USBClassLibrary.USBClass.USBDeviceEventArgs e)
     {
         log.Error("USBPort_USBDeviceAttached");
            if (!MyUSBDeviceConnected)
            {
                if (USBClass.GetUSBDevice(0x10C4, 0xEA60, ref USBDeviceProperties, false))
                {
                    MyUSBDeviceConnected = true;
                }
            }
            USBIntentaconectar();
            
           
     }

     private void USBPort_USBDeviceRemoved(object sender, USBClassLibrary.USBClass.USBDeviceEventArgs e)
        {
             log.Error("USBPort_USBDeviceRemoved");
            if (!USBClass.GetUSBDevice(0x10C4, 0xEA60, ref USBDeviceProperties, false))
            {
                MyUSBDeviceConnected = false;
            }
            USBIntentaconectar();
        }


     /// <summary>
     /// Every window message is passed to USBPort before the normal handling, which is how the
     /// attach and remove events are raised.
     /// </summary>
     protected override void WndProc(ref Message m)
        {

            USBPort.ProcessWindowsMessage(ref m);
            base.WndProc(ref m);

        }

     private void groupBox2_Enter(object sender, EventArgs e)
     {}



        /// <summary>
        /// Empties the first number and its prefix, then writes slot 0 with that empty text. The
        /// listener is closed around the write so RTComm can open the same port.
        /// </summary>
        private void deletePhonesMenu1_Click(object sender, EventArgs e)
        {
            closeListener();
            phone0_prefix.Text = "";
            phone0_box.Text = "";
            do_write(0);
            openListener();
            
        }

        private void deletePhonesMenu2_Click(object sender, EventArgs e)
        {
            closeListener();
            phone1_prefix.Text = "";
            phone1_box.Text = "";
            do_write(1);
            openListener();
            
        }

        /// <summary>
        /// Same as the single deletes, but empties both numbers and writes slot 2 in one command.
        /// </summary>
        private void deletePhonesMenu3_Click(object sender, EventArgs e)
        {
            closeListener();
            phone0_prefix.Text = "";
            phone0_box.Text = "";
            phone1_prefix.Text = "";
            phone1_box.Text = "";
            do_write(2);
            openListener();
            
        }

        /// <summary>
        /// Lets digits, '#', space and '+' through and blocks every other key except backspace and
        /// the control characters 0x01 and 0x02. For example, 'a' reaches the default branch, fails
        /// the test and is marked handled, so it never reaches the box. Pasted text raises no
        /// KeyPress; check_phone covers it before a write.
        /// </summary>
        private void phone1_box_KeyPress_1(object sender, KeyPressEventArgs e)
        {
            switch (e.KeyChar)
            {
                case '0':
                    break;
                case '1':
                    break;
                case '2':
                    break;
                case '3':
                    break;
                case '4':
                    break;
                case '5':
                    break;
                case '6':
                    break;
                case '7':
                    break;
                case '8':
                    break;
                case '9':
                    break;
		        case '#':
                    break;
                case ' ':
                    break;
		        case '+':
			        break;
                default:
			        // True for backspace, 0x01 or 0x02, which keep their default handling.
			        if(!(e.KeyChar!= '\b' && e.KeyChar!=0x01) ||e.KeyChar==0x02)
			        {
			        }
			        else
				        e.Handled = true;
                    break;
            }
        }

        /// <summary>
        /// Same key filter as phone1_box_KeyPress_1, for the first number.
        /// </summary>
        private void phone0_box_KeyPress(object sender, KeyPressEventArgs e)
        {
            switch (e.KeyChar)
            {
                case '0':
                    break;
                case '1':
                    break;
                case '2':
                    break;
                case '3':
                    break;
                case '4':
                    break;
                case '5':
                    break;
                case '6':
                    break;
                case '7':
                    break;
                case '8':
                    break;
                case '9':
                    break;
		        case '#':
                    break;
                case ' ':
                    break;
		        case '+':
			        break;
                default:
			        if(!(e.KeyChar!= '\b' && e.KeyChar!=0x01)  ||e.KeyChar==0x02)
			        {
			        }
			        else
				        e.Handled = true;
                    break;
            }
        }

        /// <summary>
        /// Every 60 seconds, per the designer's interval, reruns the Bluetooth check unless it is
        /// still running.
        /// </summary>
        private void timerCheckBluetooth_Tick(object sender, EventArgs e)
        {
            if (!backgroundWorker1.IsBusy) backgroundWorker1.RunWorkerAsync();
            
        }

        /// <summary>
        /// Runs on a worker thread. With no reader marked connected, it discovers Bluetooth
        /// devices; for each with one of the two expected names, it tests serial ports lacking AUTO
        /// until testPort succeeds, then marks the reader connected and checks that port. With a
        /// Bluetooth connection, it retests the checked port and declares the reader gone only
        /// after two failures in a row. A USB connection is left alone, and any exception ends the
        /// pass silently.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                // Primero miramos si el fxpet está conectado por USB y si es así el bluetooh no sale
                // Por tanto no hacemos nada de lo que hay debajo

                if (!general.fxPetConectado)
                {
                    List<Device> ListofDevices = new List<Device>();
                    BluetoothClient client = new BluetoothClient();
                    // DiscoverDevices blocks until the search ends, so this runs off the UI
                    // thread.
                    BluetoothDeviceInfo[] arrayDispositivos = client.DiscoverDevices();
                    client.Dispose();
                    // Con los dispositivos que hemos encontrado, buscamos el nuestro
                    foreach (BluetoothDeviceInfo d in arrayDispositivos)
                    {
                        Device device = new Device(d);
                        ListofDevices.Add(device);
                    }
                    foreach (Device d in ListofDevices)
                    {
                        if (d.DeviceName.Equals("RT100-V8") || d.DeviceName.Equals("HC-06"))
                        {
                            // The ports are listed again for each matching device; names
                            // containing AUTO, in any case, are skipped.
                            PortInfo[] arregloDePuertos = RTComm.getPorts();
                            for (int i = 0; i < arregloDePuertos.Length; i++)
                            {
                                // intentamos abrir el puerto serie
                                if (arregloDePuertos[i].name.ToUpper().IndexOf("AUTO") == -1)
                                {
                                    // Once one port succeeds the flag is set, so the remaining
                                    // ports and devices are skipped.
                                    if (!general.fxPetConectado)
                                    {
                                        if (testPort(arregloDePuertos[i].name) == SUCCESS)
                                        {
                                            general.fxPetConectado = true;
                                            general.fxPetConectadoPor = general.tipoDeConexion.conectadoPorBluetooth;
                                            general.intentosDeConexionPorBluetooth = 0;
                                            // Label updates are posted to the UI thread, as this
                                            // code runs on the worker.
                                            labFxPetConnected.BeginInvoke((MethodInvoker)delegate()
                                            {
                                                labFxPetConnected.Text = Lang.get(Lang.FX_PET_CONNECTED);
                                                labFxPetConnected.BackColor = Color.GreenYellow;
                                            });

                                            // Invoke waits for the UI thread, so the delegate
                                            // reads arregloDePuertos[i] while i still points at
                                            // the port that passed.
                                            Invoke((MethodInvoker)delegate() { comprobarItemMenu(arregloDePuertos[i].name); });

                                        }
                                    }
                                }
                            }
                        }

                    }
                }
                else
                {
                    // Comprobamos si el dispositivo está conectado por bluetooth y 
                    // si está desconectado comprobamos si hay conexión por usb y en ese caso
                    // no lo declaramos desconectado
                    bool estaConectado = false;
                    // Only a Bluetooth connection is retested here; the USB events maintain a USB
                    // one.
                    if (general.fxPetConectadoPor==general.tipoDeConexion.conectadoPorBluetooth)
                    {
            foreach (ToolStripMenuItem m in configurationToolStripMenuItem.DropDownItems)
            {
              if (m.CheckState == CheckState.Checked)
              {
                // The listener holds the port, so it lets it go for the test.
                closeListener();
                // The retest uses the item's Text, which for a port item is the same port name as
                // its tag.
                if (testPort(m.Text) == SUCCESS)
                {
                    estaConectado = true;
                    general.intentosDeConexionPorBluetooth = 0;
                }
                openListener();
              }
            }
                          // Miss counter: a first failed check moves
                          // intentosDeConexionPorBluetooth from 0 to 1. A second failure in a row
                          // finds 1, marks the reader disconnected, unchecks every port and resets
                          // the counter to 0; the increment then leaves it at 1. A passing check
                          // resets it to 0.
                          if (!estaConectado)
                          {
                              if (general.intentosDeConexionPorBluetooth == 1)
                              {
                                  general.fxPetConectado = false;
                                  general.fxPetConectadoPor = general.tipoDeConexion.sinConectar;
                                  Invoke((MethodInvoker)delegate() { comprobarItemMenu(""); });
                                  labFxPetConnected.BeginInvoke((MethodInvoker)delegate()
                                  {
                                      labFxPetConnected.Text = Lang.get(Lang.FX_PET_DISCONNECTED);
                                      labFxPetConnected.BackColor = Color.LightCoral;
                                  });
                                  general.intentosDeConexionPorBluetooth = 0;
                              }
                              general.intentosDeConexionPorBluetooth++;
                          }
                    }
                }

                
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Checks the item whose tag equals valor and unchecks all the others; a value matching no
        /// tag leaves every item unchecked.
        /// </summary>
        public void comprobarItemMenu(string valor)
        {
            foreach (ToolStripMenuItem m in configurationToolStripMenuItem.DropDownItems)
            {
                if (m.Tag.ToString().Equals(valor))
                {
                    m.CheckState = CheckState.Checked;
                }
                else
                {
                    m.CheckState = CheckState.Unchecked;
                }
            }
        }
        

        private void blueToothToolStripMenuItem_Click(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Pairs a reader chosen in the system Bluetooth dialog. The listener is closed first and
        /// reopened in finally on every path. A device that is already paired is refused with a
        /// message. After a successful pairing, the device is renamed and its serial port service
        /// enabled.
        /// </summary>
        private void emparejarLectorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            closeListener();
            try
            {
                if (BluetoothRadio.PrimaryRadio == null)
                {
                    MessageBox.Show(Lang.get(Lang.BT_OFF), Lang.get(Lang.ERROR));
                    return;
                }

                SelectBluetoothDeviceDialog dialog = new SelectBluetoothDeviceDialog();
                DialogResult result = dialog.ShowDialog(this);
                if (result != DialogResult.OK)
                {
                    return;
                }

                BluetoothDeviceInfo device = dialog.SelectedDevice;
                Console.WriteLine("name: " + device.DeviceName);
                Console.WriteLine("paired: " + device.Authenticated);
                Console.WriteLine("address: " + device.DeviceAddress);

                Cursor = Cursors.WaitCursor;

                if (device.Authenticated)
                {
                    Cursor = Cursors.Default;
                    MessageBox.Show(Lang.get(Lang.BT_ALREADY_PAIRED), Lang.get(Lang.ERROR));
                    return;

                }

                {
                    bool isPaired = BluetoothSecurity.PairRequest(device.DeviceAddress, "1234");

                    Console.WriteLine("pairing: " + isPaired);
                    if (isPaired)
                    {
                        // Renamed so the worker's device-name check matches it, whatever name the
                        // device reported.
                        device.DeviceName = "RT100-V8";
                        device.Update();
                        device.SetServiceState(BluetoothService.SerialPort, true, true);
                        Cursor = Cursors.Default;
                        MessageBox.Show(Lang.get(Lang.BT_OK), Lang.get(Lang.SUCCESS));
                        return;
                    }
                    else
                    {
                        Cursor = Cursors.Default;
                        MessageBox.Show(Lang.get(Lang.BT_PAIRING_ERROR), Lang.get(Lang.ERROR));

                    }

                }

            }
            catch (Exception)
            {
                Cursor = Cursors.Default;
                MessageBox.Show(Lang.get(Lang.BT_PAIRING_ERROR), Lang.get(Lang.ERROR));
            }
            finally
            {
                openListener();
            }
            if (!backgroundWorker1.IsBusy) backgroundWorker1.RunWorkerAsync();
        }

        /// <summary>
        /// Starts a Bluetooth search pass now instead of waiting for the timer.
        /// </summary>
        private void buscarLectorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!backgroundWorker1.IsBusy) backgroundWorker1.RunWorkerAsync();
        }

        private void helpToolStripMenuItem1_Click(object sender, EventArgs e)
        {

            formHelp formul = new formHelp();
            formul.ShowDialog();
        }

        private void version10ToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Test action: each tick picks a number from 0 to 9 and runs one of six handlers for 1 to
        /// 6, so 0 and 7 to 9 do nothing. It runs only if timerTesting is enabled; the designer
        /// sets a 5-second interval but leaves it disabled.
        /// </summary>
        private void timerTesting_Tick(object sender, EventArgs e)
        {
            Random r= new Random();
            int opcion = r.Next(0,10);
            switch (opcion)
            {
                case 1:
                    phone0_box.Text = "";
                    phone1_box.Text = "";
                    phone0_box.Text = "99999999999";
                    write_both_Click_1(this,null);
                    break;
                case 2:
                    phone0_box.Text = "";
                    phone1_box.Text = "";
                    phone0_box.Text = "99999999999";
                    phone1_box.Text = "99999999999";
                    write_both_Click_1(this, null);
                    break;
                case 3:
                    emparejarLectorToolStripMenuItem_Click(this, null);
                    break;
                case 4:
                    buscarLectorToolStripMenuItem_Click(this, null);
                    break;
                case 5:
                    deletePhonesMenu1_Click(this, null);
                    break;
                case 6:
                    deletePhonesMenu2_Click(this, null);
                    break;
             }
        }

        private void pToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setLanguage("pt-BR");
        }

        private void timerLecturaDeFdx_Tick(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Loads firmware on the listener's port. The port name is copied into a new RTComm, and
        /// the listener is closed and disposed so the loader can open the port. After the modal
        /// loader reports its result, the connection is closed and the listener reopened.
        /// </summary>
        private void firmwareToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RTComm comm = new RTComm();
            Cursor = Cursors.WaitCursor;
            string selecty="";
            foreach (ToolStripMenuItem m in configurationToolStripMenuItem.DropDownItems) {
                if (m.CheckState == CheckState.Checked) selecty = m.Tag.ToString();
            }
            Cursor = Cursors.Default;
            comm.m_port.PortName = puertoSerie.PortName;
            if (puertoSerie.IsOpen)
            {
                puertoSerie.Close();
                puertoSerie.Dispose();
            }
            ApplicationLoader loader = new ApplicationLoader();
            loader.Text = Lang.get(Lang.APP_UPDATING);
            loader.StartPosition = FormStartPosition.CenterParent;
            loader.comm = comm;
            loader.ShowDialog();
            if (loader.res == SUCCESS) 
            {
		        MessageBox.Show(Lang.get(Lang.APP_UPDATED), Lang.get(Lang.SUCCESS));
	        } 
            else 
            {
                MessageBox.Show(Lang.get(Lang.APP_UPDATE_ERROR), Lang.get(Lang.ERROR));
            }
            comm.close();
            if (!puertoSerie.IsOpen)
                openListener();
            
        }

        private void configurationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Reads the chip with the listener closed so RTComm can open the port; finally reopens it
        /// whatever happens. In automatic mode each port is tried until a success, no-transponder,
        /// bad-application or silent answer; otherwise the checked port is used. Each error code
        /// gets its own message, and FAILED_BUT_SILENT shows none.
        /// </summary>
        private void but_read_Click(object sender, EventArgs e)
        {
            int res = ERROR_UNKNOWN;
            Cursor = Cursors.WaitCursor;
	        reset_boxes();
            closeListener();
            try {
                if (((ToolStripMenuItem)configurationToolStripMenuItem.DropDownItems[0]).Checked)
                {
                    string[] ports = RTComm.getSerialPorts();
                    if (ports.Length == 0) {
                        MessageBox.Show(Lang.get(Lang.ERROR_NO_PORT), Lang.get(Lang.ERROR), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        Cursor = Cursors.Default;
                        return;
                    }

                    foreach (string pname in ports) {
                        res = send_read_on(pname);
                        if (res == SUCCESS || res == ERROR_NO_TRANSPONDER_FOUND || res == ERROR_BAD_APPLICATION || res == FAILED_BUT_SILENT) {
                            break;
                        }
                    }


                }
                else {
                    string selecty = "";
                    foreach (ToolStripMenuItem m in configurationToolStripMenuItem.DropDownItems) {
                        if (m.CheckState == CheckState.Checked) selecty = m.Tag.ToString();
                    }
                    res = send_read_on(selecty);
                }
                // A failed read clears the boxes so no numbers from an earlier chip remain.
                if (res != SUCCESS) {
                    reset_boxes();
                }

                if (res == SUCCESS) {
                    SystemSounds.Asterisk.Play();
                    MessageBox.Show(Lang.get(Lang.FOUND_IN_MEMORY));
                } else if (res == ERROR_NO_TRANSPONDER_FOUND) {
                    SystemSounds.Hand.Play();
                    MessageBox.Show(Lang.get(Lang.ERROR_NO_TRANSPONDER), Lang.get(Lang.ERROR));
                } else if (res == ERROR_UNEXPECTED_ANSWER) {
                    SystemSounds.Hand.Play();
                    MessageBox.Show(Lang.get(Lang.ERROR_UNEXPECTED_ANSWER), Lang.get(Lang.ERROR));
                } else if (res == ERROR_UNKNOWN) {
                    SystemSounds.Hand.Play();
                    MessageBox.Show(Lang.get(Lang.ERROR_UNKNOWN), Lang.get(Lang.ERROR));
                } else if (res != FAILED_BUT_SILENT) {
                    // Otros errores. Puerto cerrado o lector no encontrado
                    SystemSounds.Hand.Play();
                    MessageBox.Show(Lang.get(Lang.ERROR_NO_READER), Lang.get(Lang.ERROR));
                }
            } catch (Exception) {
            } finally {
                openListener();
            }
            

            Cursor = Cursors.Default;
        }


        /// <summary>
        /// Runs on the serial port's event thread whenever the reader sends data. The listener is
        /// closed first so send_read_on can open the same port. The data is not read here; it only
        /// triggers a full read of the checked port, and success moves the UI to the write state
        /// through BeginInvoke. The listener is reopened at the end, even after an exception.
        /// </summary>
        public void port_OnReceiveData(object sender, SerialDataReceivedEventArgs e)
        {
            log.Error("port_OnReceiveData");
            int res = ERROR_UNKNOWN;
            closeListener();
            try
            {
                string selecty = "";
                foreach (ToolStripMenuItem m in configurationToolStripMenuItem.DropDownItems)
                {
                    if (m.CheckState == CheckState.Checked)
                    {
                        selecty = m.Tag.ToString();
                        res = send_read_on(selecty);
                         if(res == SUCCESS && m_fdxb!=null) setUItoState2_Write();
                    }
                }
            }
            catch (Exception) { }
            openListener();
 
        }

        public string[] getLinesFromRichTextBox()
        {
            return null;
        }

        public void extractRs232()
        {
        }

        /// <summary>
        /// Keeps digits, '@', 'A' to 'Z', '*' and carriage return, and drops everything else,
        /// lowercase letters included. For example, a1@B* followed by a line feed gives 1@B*.
        /// </summary>
        public string limpia(string cadena)
        {
            int indice = 0;
            string salida = "";
            
            for (indice = 0; indice <= cadena.Length - 1; indice++)
            {

                if ((cadena[indice] > '/' & cadena[indice] < ':') || (cadena[indice] > '?' & cadena[indice] < '[') || cadena[indice].Equals('*') || cadena[indice].Equals('\r'))
                    salida += cadena[indice].ToString();

            }
            return salida;
        }

        /// <summary>
        /// Waits 100 ms, then reads on the listener's port unless a read is already running; the
        /// flag is cleared after send_read_on returns.
        /// </summary>
        private void sacaTelefonos()
        {
            Thread.Sleep(100);
            if (estamosLeyendoLosTelefonos) return;
            estamosLeyendoLosTelefonos = true;

            send_read_on(puertoSerie.PortName);
            estamosLeyendoLosTelefonos = false;

        }

        /// <summary>
        /// Read state: restarts the listener, hides the number boxes, headers and write buttons,
        /// and shows the read hint and picture. Every change is posted with BeginInvoke so this can
        /// be called from the serial thread.
        /// </summary>
        private void setUItoState1_Read()
        {
            log.Error("setUItoState1_Read");
            closeListener();
            openListener();
            write_both.BeginInvoke((MethodInvoker)delegate()
            {
                write_both.Visible = false;
            });
            butCancel.BeginInvoke((MethodInvoker)delegate()
            {
                butCancel.Visible = false;
            });
            phoneHeader1.BeginInvoke((MethodInvoker)delegate()
            {
                phoneHeader1.Visible = false;
            });
            phoneHeader2.BeginInvoke((MethodInvoker)delegate()
            {
                phoneHeader2.Visible = false;
            });
            phone1_prefix.BeginInvoke((MethodInvoker)delegate()
            {
                phone1_prefix.Visible = false;
            });
            phone1_box.BeginInvoke((MethodInvoker)delegate()
            {
                phone1_box.Visible = false;
            });
            phone0_prefix.BeginInvoke((MethodInvoker)delegate()
            {
                phone0_prefix.Visible = false;
            });
            phone0_box.BeginInvoke((MethodInvoker)delegate()
            {
                phone0_box.Visible = false;
            });
            phone0_box.BeginInvoke((MethodInvoker)delegate()
            {
                labRead.Visible = true;
            });
            pbDog.BeginInvoke((MethodInvoker)delegate()
            {
                pbDog.Visible = true;
            });

        }

        /// <summary>
        /// Write state, the reverse of setUItoState1_Read. It is called after a successful read,
        /// including from port_OnReceiveData on the serial thread, hence BeginInvoke for every
        /// control. The listener is left as it is.
        /// </summary>
        private void setUItoState2_Write()
        {
            log.Error("setUItoState2_Write");
            
            write_both.BeginInvoke((MethodInvoker)delegate()
            {
                write_both.Visible = true;
            });
            butCancel.BeginInvoke((MethodInvoker)delegate()
            {
                butCancel.Visible = true;
            });
            phoneHeader1.BeginInvoke((MethodInvoker)delegate()
            {
                phoneHeader1.Visible = true;
            });
            phoneHeader2.BeginInvoke((MethodInvoker)delegate()
            {
                phoneHeader2.Visible = true;
            });
            phone1_prefix.BeginInvoke((MethodInvoker)delegate()
            {
                phone1_prefix.Visible = true;
            });
            phone1_box.BeginInvoke((MethodInvoker)delegate()
            {
                phone1_box.Visible = true;
            });
            phone0_prefix.BeginInvoke((MethodInvoker)delegate()
            {
                phone0_prefix.Visible = true;
            });
            phone0_box.BeginInvoke((MethodInvoker)delegate()
            {
                phone0_box.Visible = true;
            });
            phone0_box.BeginInvoke((MethodInvoker)delegate()
            {
                labRead.Visible = false;
            });
            pbDog.BeginInvoke((MethodInvoker)delegate()
            {
                pbDog.Visible = false;
            });
        }

        /// <summary>
        /// Returns to the read state without clearing the boxes.
        /// </summary>
        private void butCancel_Click(object sender, EventArgs e)
        {
            
            setUItoState1_Read();
        }

        /// <summary>
        /// Back button: clears the boxes and returns to the read state; m_fdxb keeps the last
        /// chip's bytes.
        /// </summary>
        private void butCancel_Click_1(object sender, EventArgs e)
        {
            reset_boxes();
            setUItoState1_Read();
        }

        /// <summary>
        /// Writes the numbers on screen to the chip last read. The listener is closed before the
        /// checks, so every return inside the try still reopens it in finally. After check_values
        /// has trimmed trailing blanks, empty boxes decide the slot: both filled writes slot 2,
        /// only the first slot 0, only the second slot 1. Both empty shows a message. A second box
        /// holding only spaces becomes empty, so only slot 0 is written.
        /// </summary>
        private void write_both_Click_1(object sender, EventArgs e)
        {
            // m_fdxb is set only by a read, and send_write_on sends it back with the numbers.
            if (m_fdxb == null) {
                MessageBox.Show(Lang.get(Lang.ERROR_PLEASE_READ_FIRST), Lang.get(Lang.ERROR));
                return;
            }
            closeListener();
            try
            {
		        if (FRENCH_MODE && phone0_box.BackColor == DISABLED_COLOR) {
			        MessageBox.Show("Numéro français requis !", Lang.get(Lang.ERROR), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			        return;
		        }
		        if (FRENCH_MODE && phone1_box.BackColor == DISABLED_COLOR) {
			        MessageBox.Show("Numéro français requis !", Lang.get(Lang.ERROR), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			        return;
		        }
		        if (check_values() != SUCCESS) {
			        MessageBox.Show(Lang.get(Lang.BAD_VALUE), Lang.get(Lang.ERROR), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			        return;
		        }

                // Exactly one of these four conditions holds, so at most one write is made.
                if (!phone0_box.Text.Equals("") && !phone1_box.Text.Equals("")) do_write(2);
                if (!phone0_box.Text.Equals("") && phone1_box.Text.Equals("")) do_write(0);
                if (phone0_box.Text.Equals("") && !phone1_box.Text.Equals("")) do_write(1);
                if (phone0_box.Text.Equals("") && phone1_box.Text.Equals("")) MessageBox.Show(Lang.get(Lang.DELETE_PHONES_PHONES_EMPTY), "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            catch (Exception)
            {}
            finally
            {
                openListener();
            }
        }
    }

}
