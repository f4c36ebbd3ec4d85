using System.Windows.Forms;
namespace tFxPet2
{
    partial class MainForm
    {
        /// <summary>
        /// Variable del diseñador necesaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Limpiar los recursos que se estén utilizando.
        /// </summary>
        /// <param name="disposing">true si los recursos administrados se deben desechar; false en caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            System.Runtime.InteropServices.Marshal.FreeCoTaskMem(fontData);
            base.Dispose(disposing);
        }

        System.Windows.Forms.MenuStrip menuStrip1;
        System.Windows.Forms.ToolStripMenuItem fileMenu;
        System.Windows.Forms.ToolStripMenuItem exitMenu;
        System.Windows.Forms.ToolStripMenuItem languageMenu;
        System.Windows.Forms.ToolStripMenuItem englishMenu;
        System.Windows.Forms.ToolStripMenuItem frenchMenu;
        System.Windows.Forms.ToolStripMenuItem spanishMenu;
        public System.Windows.Forms.ToolStripMenuItem  configurationToolStripMenuItem;
        System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        
        System.Windows.Forms.ToolStripMenuItem deletePhonesMenu;
        System.Windows.Forms.ToolStripMenuItem deletePhonesMenu1;
        System.Windows.Forms.ToolStripMenuItem deletePhonesMenu2;
        System.Windows.Forms.ToolStripMenuItem deletePhonesMenu3;
        System.Windows.Forms.Label labFxPetConnected;
        System.Windows.Forms.ToolStripMenuItem version10ToolStripMenuItem;
        private Timer timerCheckBluetooth;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private Timer timerTesting;
        private System.Windows.Forms.ToolStripMenuItem firmwareToolStripMenuItem;
        private System.Windows.Forms.Button butCancel;
        private System.Windows.Forms.Button but_read;
        private System.Windows.Forms.TextBox phone1_box;
        private System.Windows.Forms.TextBox phone0_box;
        private System.Windows.Forms.Button phoneHeader2;
        private System.Windows.Forms.Button phoneHeader1;
        private System.Windows.Forms.TextBox phone1_prefix;
        private System.Windows.Forms.TextBox phone0_prefix;
        private System.Windows.Forms.Button write_both;
        private PictureBox pbLogo;
        private Label labRead;
        private ToolStripMenuItem blueToothToolStripMenuItem;
        private ToolStripMenuItem buscarLectorToolStripMenuItem;
        private ToolStripMenuItem emparejarLectorToolStripMenuItem;
        private Timer timerLecturaDeFdx;
        private ToolStripMenuItem pToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem1;
        private PictureBox pbDog;
       

        #region Código generado por el Diseñador de Windows Forms

        /// <summary>
        /// Método necesario para admitir el Diseñador. No se puede modificar
        /// el contenido de este método con el editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.configurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.languageMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.englishMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.frenchMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.spanishMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.pToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deletePhonesMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.deletePhonesMenu1 = new System.Windows.Forms.ToolStripMenuItem();
            this.deletePhonesMenu2 = new System.Windows.Forms.ToolStripMenuItem();
            this.deletePhonesMenu3 = new System.Windows.Forms.ToolStripMenuItem();
            this.blueToothToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.emparejarLectorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.buscarLectorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.version10ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.firmwareToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.exitMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.labFxPetConnected = new System.Windows.Forms.Label();
            this.timerCheckBluetooth = new System.Windows.Forms.Timer(this.components);
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.timerTesting = new System.Windows.Forms.Timer(this.components);
            this.timerLecturaDeFdx = new System.Windows.Forms.Timer(this.components);
            this.butCancel = new System.Windows.Forms.Button();
            this.but_read = new System.Windows.Forms.Button();
            this.phone1_box = new System.Windows.Forms.TextBox();
            this.phone0_box = new System.Windows.Forms.TextBox();
            this.phoneHeader2 = new System.Windows.Forms.Button();
            this.phoneHeader1 = new System.Windows.Forms.Button();
            this.phone1_prefix = new System.Windows.Forms.TextBox();
            this.phone0_prefix = new System.Windows.Forms.TextBox();
            this.write_both = new System.Windows.Forms.Button();
            this.pbLogo = new System.Windows.Forms.PictureBox();
            this.labRead = new System.Windows.Forms.Label();
            this.pbDog = new System.Windows.Forms.PictureBox();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbDog)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.menuStrip1.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.menuStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.configurationToolStripMenuItem,
            this.languageMenu,
            this.deletePhonesMenu,
            this.blueToothToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(522, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // configurationToolStripMenuItem
            // 
            this.configurationToolStripMenuItem.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.configurationToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("configurationToolStripMenuItem.Image")));
            this.configurationToolStripMenuItem.Name = "configurationToolStripMenuItem";
            this.configurationToolStripMenuItem.Size = new System.Drawing.Size(106, 20);
            this.configurationToolStripMenuItem.Text = "Configuration";
            this.configurationToolStripMenuItem.Click += new System.EventHandler(this.configurationToolStripMenuItem_Click);
            // 
            // languageMenu
            // 
            this.languageMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.englishMenu,
            this.frenchMenu,
            this.spanishMenu,
            this.pToolStripMenuItem});
            this.languageMenu.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.languageMenu.Image = ((System.Drawing.Image)(resources.GetObject("languageMenu.Image")));
            this.languageMenu.Name = "languageMenu";
            this.languageMenu.Size = new System.Drawing.Size(87, 20);
            this.languageMenu.Text = "Language";
            // 
            // englishMenu
            // 
            this.englishMenu.Image = ((System.Drawing.Image)(resources.GetObject("englishMenu.Image")));
            this.englishMenu.Name = "englishMenu";
            this.englishMenu.Size = new System.Drawing.Size(135, 22);
            this.englishMenu.Text = "English";
            this.englishMenu.Click += new System.EventHandler(this.englishMenu_Click);
            // 
            // frenchMenu
            // 
            this.frenchMenu.Image = ((System.Drawing.Image)(resources.GetObject("frenchMenu.Image")));
            this.frenchMenu.Name = "frenchMenu";
            this.frenchMenu.Size = new System.Drawing.Size(135, 22);
            this.frenchMenu.Text = "Français";
            this.frenchMenu.Click += new System.EventHandler(this.frenchMenu_Click);
            // 
            // spanishMenu
            // 
            this.spanishMenu.Image = ((System.Drawing.Image)(resources.GetObject("spanishMenu.Image")));
            this.spanishMenu.Name = "spanishMenu";
            this.spanishMenu.Size = new System.Drawing.Size(135, 22);
            this.spanishMenu.Text = "Español";
            this.spanishMenu.Click += new System.EventHandler(this.spanishMenu_Click);
            // 
            // pToolStripMenuItem
            // 
            this.pToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("pToolStripMenuItem.Image")));
            this.pToolStripMenuItem.Name = "pToolStripMenuItem";
            this.pToolStripMenuItem.Size = new System.Drawing.Size(135, 22);
            this.pToolStripMenuItem.Text = "Portuguese";
            this.pToolStripMenuItem.Click += new System.EventHandler(this.pToolStripMenuItem_Click);
            // 
            // deletePhonesMenu
            // 
            this.deletePhonesMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deletePhonesMenu1,
            this.deletePhonesMenu2,
            this.deletePhonesMenu3});
            this.deletePhonesMenu.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deletePhonesMenu.Image = global::tFxPet2.Properties.Resources.phone_delete;
            this.deletePhonesMenu.Name = "deletePhonesMenu";
            this.deletePhonesMenu.Size = new System.Drawing.Size(116, 20);
            this.deletePhonesMenu.Text = "Delete phones";
            // 
            // deletePhonesMenu1
            // 
            this.deletePhonesMenu1.Name = "deletePhonesMenu1";
            this.deletePhonesMenu1.Size = new System.Drawing.Size(198, 22);
            this.deletePhonesMenu1.Text = "Delete first number";
            this.deletePhonesMenu1.Click += new System.EventHandler(this.deletePhonesMenu1_Click);
            // 
            // deletePhonesMenu2
            // 
            this.deletePhonesMenu2.Name = "deletePhonesMenu2";
            this.deletePhonesMenu2.Size = new System.Drawing.Size(198, 22);
            this.deletePhonesMenu2.Text = "Delete second number";
            this.deletePhonesMenu2.Click += new System.EventHandler(this.deletePhonesMenu2_Click);
            // 
            // deletePhonesMenu3
            // 
            this.deletePhonesMenu3.Name = "deletePhonesMenu3";
            this.deletePhonesMenu3.Size = new System.Drawing.Size(198, 22);
            this.deletePhonesMenu3.Text = "Delete both numbers";
            this.deletePhonesMenu3.Click += new System.EventHandler(this.deletePhonesMenu3_Click);
            // 
            // blueToothToolStripMenuItem
            // 
            this.blueToothToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.emparejarLectorToolStripMenuItem,
            this.buscarLectorToolStripMenuItem});
            this.blueToothToolStripMenuItem.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.blueToothToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("blueToothToolStripMenuItem.Image")));
            this.blueToothToolStripMenuItem.Name = "blueToothToolStripMenuItem";
            this.blueToothToolStripMenuItem.Size = new System.Drawing.Size(90, 20);
            this.blueToothToolStripMenuItem.Text = "BlueTooth";
            this.blueToothToolStripMenuItem.Click += new System.EventHandler(this.blueToothToolStripMenuItem_Click);
            // 
            // emparejarLectorToolStripMenuItem
            // 
            this.emparejarLectorToolStripMenuItem.Name = "emparejarLectorToolStripMenuItem";
            this.emparejarLectorToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
            this.emparejarLectorToolStripMenuItem.Text = "Emparejar lector";
            this.emparejarLectorToolStripMenuItem.Click += new System.EventHandler(this.emparejarLectorToolStripMenuItem_Click);
            // 
            // buscarLectorToolStripMenuItem
            // 
            this.buscarLectorToolStripMenuItem.Name = "buscarLectorToolStripMenuItem";
            this.buscarLectorToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
            this.buscarLectorToolStripMenuItem.Text = "Buscar lector";
            this.buscarLectorToolStripMenuItem.Click += new System.EventHandler(this.buscarLectorToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpToolStripMenuItem1,
            this.version10ToolStripMenuItem,
            this.firmwareToolStripMenuItem});
            this.helpToolStripMenuItem.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.helpToolStripMenuItem.Image = global::tFxPet2.Properties.Resources.help;
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(61, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // helpToolStripMenuItem1
            // 
            this.helpToolStripMenuItem1.Name = "helpToolStripMenuItem1";
            this.helpToolStripMenuItem1.Size = new System.Drawing.Size(152, 22);
            this.helpToolStripMenuItem1.Text = "Help";
            this.helpToolStripMenuItem1.Click += new System.EventHandler(this.helpToolStripMenuItem1_Click);
            // 
            // version10ToolStripMenuItem
            // 
            this.version10ToolStripMenuItem.Name = "version10ToolStripMenuItem";
            this.version10ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.version10ToolStripMenuItem.Text = "Version 3.0";
            this.version10ToolStripMenuItem.Click += new System.EventHandler(this.version10ToolStripMenuItem_Click);
            // 
            // firmwareToolStripMenuItem
            // 
            this.firmwareToolStripMenuItem.Name = "firmwareToolStripMenuItem";
            this.firmwareToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.firmwareToolStripMenuItem.Text = "Firmware";
            this.firmwareToolStripMenuItem.Click += new System.EventHandler(this.firmwareToolStripMenuItem_Click);
            // 
            // fileMenu
            // 
            this.fileMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exitMenu});
            this.fileMenu.Image = ((System.Drawing.Image)(resources.GetObject("fileMenu.Image")));
            this.fileMenu.Name = "fileMenu";
            this.fileMenu.Size = new System.Drawing.Size(53, 20);
            this.fileMenu.Text = "File";
            // 
            // exitMenu
            // 
            this.exitMenu.Name = "exitMenu";
            this.exitMenu.Size = new System.Drawing.Size(93, 22);
            this.exitMenu.Text = "Exit";
            this.exitMenu.Click += new System.EventHandler(this.exitMenu_Click);
            // 
            // labFxPetConnected
            // 
            this.labFxPetConnected.AutoSize = true;
            this.labFxPetConnected.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labFxPetConnected.Location = new System.Drawing.Point(208, 311);
            this.labFxPetConnected.Name = "labFxPetConnected";
            this.labFxPetConnected.Size = new System.Drawing.Size(42, 14);
            this.labFxPetConnected.TabIndex = 30;
            this.labFxPetConnected.Text = "label1";
            this.labFxPetConnected.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // timerCheckBluetooth
            // 
            this.timerCheckBluetooth.Enabled = true;
            this.timerCheckBluetooth.Interval = 60000;
            this.timerCheckBluetooth.Tick += new System.EventHandler(this.timerCheckBluetooth_Tick);
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            // 
            // timerTesting
            // 
            this.timerTesting.Interval = 5000;
            this.timerTesting.Tick += new System.EventHandler(this.timerTesting_Tick);
            // 
            // timerLecturaDeFdx
            // 
            this.timerLecturaDeFdx.Tick += new System.EventHandler(this.timerLecturaDeFdx_Tick);
            // 
            // butCancel
            // 
            this.butCancel.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butCancel.Location = new System.Drawing.Point(250, 251);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(137, 29);
            this.butCancel.TabIndex = 49;
            this.butCancel.Text = "Back";
            this.butCancel.UseVisualStyleBackColor = true;
            this.butCancel.Click += new System.EventHandler(this.butCancel_Click_1);
            // 
            // but_read
            // 
            this.but_read.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.but_read.Location = new System.Drawing.Point(352, 281);
            this.but_read.Name = "but_read";
            this.but_read.Size = new System.Drawing.Size(137, 29);
            this.but_read.TabIndex = 48;
            this.but_read.Text = "Read";
            this.but_read.UseVisualStyleBackColor = true;
            this.but_read.Visible = false;
            // 
            // phone1_box
            // 
            this.phone1_box.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.phone1_box.Font = new System.Drawing.Font("Calibri", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.phone1_box.Location = new System.Drawing.Point(324, 179);
            this.phone1_box.MaxLength = 16;
            this.phone1_box.Name = "phone1_box";
            this.phone1_box.Size = new System.Drawing.Size(120, 31);
            this.phone1_box.TabIndex = 47;
            this.phone1_box.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.phone1_box_KeyPress_1);
            // 
            // phone0_box
            // 
            this.phone0_box.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.phone0_box.Font = new System.Drawing.Font("Calibri", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.phone0_box.Location = new System.Drawing.Point(324, 117);
            this.phone0_box.MaxLength = 16;
            this.phone0_box.Name = "phone0_box";
            this.phone0_box.Size = new System.Drawing.Size(120, 31);
            this.phone0_box.TabIndex = 46;
            this.phone0_box.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.phone0_box_KeyPress);
            // 
            // phoneHeader2
            // 
            this.phoneHeader2.BackColor = System.Drawing.Color.LightSteelBlue;
            this.phoneHeader2.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.phoneHeader2.Image = global::tFxPet2.Properties.Resources.mobile_phone;
            this.phoneHeader2.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.phoneHeader2.Location = new System.Drawing.Point(70, 181);
            this.phoneHeader2.Name = "phoneHeader2";
            this.phoneHeader2.Size = new System.Drawing.Size(132, 29);
            this.phoneHeader2.TabIndex = 45;
            this.phoneHeader2.Text = "   Phone 2";
            this.phoneHeader2.UseVisualStyleBackColor = false;
            // 
            // phoneHeader1
            // 
            this.phoneHeader1.BackColor = System.Drawing.Color.LightSteelBlue;
            this.phoneHeader1.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.phoneHeader1.Image = global::tFxPet2.Properties.Resources.mobile_phone;
            this.phoneHeader1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.phoneHeader1.Location = new System.Drawing.Point(70, 119);
            this.phoneHeader1.Name = "phoneHeader1";
            this.phoneHeader1.Size = new System.Drawing.Size(132, 29);
            this.phoneHeader1.TabIndex = 44;
            this.phoneHeader1.Text = "   Phone 1";
            this.phoneHeader1.UseVisualStyleBackColor = false;
            // 
            // phone1_prefix
            // 
            this.phone1_prefix.Font = new System.Drawing.Font("Calibri", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.phone1_prefix.Location = new System.Drawing.Point(243, 179);
            this.phone1_prefix.Name = "phone1_prefix";
            this.phone1_prefix.ReadOnly = true;
            this.phone1_prefix.Size = new System.Drawing.Size(82, 31);
            this.phone1_prefix.TabIndex = 42;
            this.phone1_prefix.TabStop = false;
            this.phone1_prefix.Text = "+330";
            this.phone1_prefix.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // phone0_prefix
            // 
            this.phone0_prefix.Font = new System.Drawing.Font("Calibri", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.phone0_prefix.Location = new System.Drawing.Point(243, 117);
            this.phone0_prefix.Name = "phone0_prefix";
            this.phone0_prefix.ReadOnly = true;
            this.phone0_prefix.Size = new System.Drawing.Size(82, 31);
            this.phone0_prefix.TabIndex = 41;
            this.phone0_prefix.TabStop = false;
            this.phone0_prefix.Text = "+330";
            this.phone0_prefix.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // write_both
            // 
            this.write_both.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.write_both.Location = new System.Drawing.Point(100, 251);
            this.write_both.Name = "write_both";
            this.write_both.Size = new System.Drawing.Size(137, 29);
            this.write_both.TabIndex = 40;
            this.write_both.Text = "Write Phones";
            this.write_both.UseVisualStyleBackColor = true;
            this.write_both.Click += new System.EventHandler(this.write_both_Click_1);
            // 
            // pbLogo
            // 
            this.pbLogo.Image = global::tFxPet2.Properties.Resources.logoMiveto1;
            this.pbLogo.Location = new System.Drawing.Point(146, 46);
            this.pbLogo.Name = "pbLogo";
            this.pbLogo.Size = new System.Drawing.Size(232, 56);
            this.pbLogo.TabIndex = 43;
            this.pbLogo.TabStop = false;
            // 
            // labRead
            // 
            this.labRead.BackColor = System.Drawing.Color.Transparent;
            this.labRead.Font = new System.Drawing.Font("Calibri", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labRead.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(77)))), ((int)(((byte)(41)))));
            this.labRead.Location = new System.Drawing.Point(23, 135);
            this.labRead.Name = "labRead";
            this.labRead.Size = new System.Drawing.Size(299, 145);
            this.labRead.TabIndex = 50;
            this.labRead.Text = "Para poder grabar un telefono tiene que leer primero el chip. Pulse leer en el le" +
    "ctor.";
            this.labRead.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.labRead.Visible = false;
            // 
            // pbDog
            // 
            this.pbDog.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pbDog.Image = global::tFxPet2.Properties.Resources.dog_small;
            this.pbDog.Location = new System.Drawing.Point(334, 108);
            this.pbDog.Name = "pbDog";
            this.pbDog.Size = new System.Drawing.Size(162, 144);
            this.pbDog.TabIndex = 51;
            this.pbDog.TabStop = false;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(522, 333);
            this.Controls.Add(this.pbDog);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.but_read);
            this.Controls.Add(this.phone1_box);
            this.Controls.Add(this.phone0_box);
            this.Controls.Add(this.phoneHeader2);
            this.Controls.Add(this.phoneHeader1);
            this.Controls.Add(this.phone1_prefix);
            this.Controls.Add(this.phone0_prefix);
            this.Controls.Add(this.write_both);
            this.Controls.Add(this.pbLogo);
            this.Controls.Add(this.labRead);
            this.Controls.Add(this.labFxPetConnected);
            this.Controls.Add(this.menuStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Phone FXPETII";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbDog)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

       
    }
}
