namespace selvoTra.OnCall.CheckUp
{
    partial class CheckupForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ListView lvProtocol;
        private System.Windows.Forms.Button SIPLoginButton;
        private System.Windows.Forms.GroupBox grpSIPData;
        private System.Windows.Forms.TextBox txSIPAuthSecret;
        private System.Windows.Forms.TextBox txSIPAuthID;
        private System.Windows.Forms.TextBox txSIPExtension;
        private System.Windows.Forms.TextBox txSIPDomain;
        private System.Windows.Forms.Label lbSipAuthSecret;
        private System.Windows.Forms.Label lbSipAuthID;
        private System.Windows.Forms.Label lbSipExtension;
        private System.Windows.Forms.Label lbSipDomain;
        private System.Windows.Forms.Button SIPLogoffButton;
        private System.Windows.Forms.GroupBox grpTapiData;
        private System.Windows.Forms.Label lbTapiLinesError;
        private System.Windows.Forms.Label lbTapiLinesOpenable;
        private System.Windows.Forms.Label lbTapiLines;
        private System.Windows.Forms.Button StartTapiButton;
        private System.Windows.Forms.Button SaveProtocolButton;
        private System.Windows.Forms.ColumnHeader colhTimeStamp;
        private System.Windows.Forms.ColumnHeader colhLogItems;
        private System.Windows.Forms.TextBox txTapiLinesError;
        private System.Windows.Forms.TextBox txTapiLinesOpenable;
        private System.Windows.Forms.TextBox txTapiLinesFound;
        private System.Windows.Forms.Label lbProtocol;
        private System.Windows.Forms.CheckBox chkProtocolColored;
        private System.Windows.Forms.Button ShutdownTapiButton;
        private System.Windows.Forms.ColumnHeader colhLogType;
        private System.Windows.Forms.CheckBox chkProtocolDebug;
        private System.Windows.Forms.CheckBox chkProtocolWarn;
        private System.Windows.Forms.CheckBox chkProtocolInfo;
        private System.Windows.Forms.RadioButton optProtocolTCP;
        private System.Windows.Forms.RadioButton optProtocolUDP;
        private System.Windows.Forms.Label lbNetwork;
        private System.Windows.Forms.CheckBox chkSIPProxy;
        private System.Windows.Forms.TextBox txSIPProxy;
        private System.Windows.Forms.Label lbTapiLinesFound;
        private System.Windows.Forms.TextBox txSIPProxyPort;
        private System.Windows.Forms.Label lbSipProxy;
        private System.Windows.Forms.GroupBox grpNetwork;
        private System.Windows.Forms.Button CheckAccessVeactButton;
        private System.Windows.Forms.Button CheckAccessOnCallButton;
        private System.Windows.Forms.Button ReadVersionsButton;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CheckupForm));
            this.lvProtocol = new System.Windows.Forms.ListView();
            this.colhTimeStamp = new System.Windows.Forms.ColumnHeader();
            this.colhLogType = new System.Windows.Forms.ColumnHeader();
            this.colhLogItems = new System.Windows.Forms.ColumnHeader();
            this.SIPLoginButton = new System.Windows.Forms.Button();
            this.grpSIPData = new System.Windows.Forms.GroupBox();
            this.txSIPProxyPort = new System.Windows.Forms.TextBox();
            this.chkSIPProxy = new System.Windows.Forms.CheckBox();
            this.txSIPProxy = new System.Windows.Forms.TextBox();
            this.lbSipProxy = new System.Windows.Forms.Label();
            this.optProtocolTCP = new System.Windows.Forms.RadioButton();
            this.optProtocolUDP = new System.Windows.Forms.RadioButton();
            this.lbNetwork = new System.Windows.Forms.Label();
            this.txSIPAuthSecret = new System.Windows.Forms.TextBox();
            this.txSIPAuthID = new System.Windows.Forms.TextBox();
            this.txSIPExtension = new System.Windows.Forms.TextBox();
            this.txSIPDomain = new System.Windows.Forms.TextBox();
            this.lbSipAuthSecret = new System.Windows.Forms.Label();
            this.lbSipAuthID = new System.Windows.Forms.Label();
            this.lbSipExtension = new System.Windows.Forms.Label();
            this.lbSipDomain = new System.Windows.Forms.Label();
            this.SIPLogoffButton = new System.Windows.Forms.Button();
            this.grpTapiData = new System.Windows.Forms.GroupBox();
            this.lbTapiLinesFound = new System.Windows.Forms.Label();
            this.ShutdownTapiButton = new System.Windows.Forms.Button();
            this.txTapiLinesError = new System.Windows.Forms.TextBox();
            this.txTapiLinesOpenable = new System.Windows.Forms.TextBox();
            this.txTapiLinesFound = new System.Windows.Forms.TextBox();
            this.lbTapiLinesError = new System.Windows.Forms.Label();
            this.lbTapiLinesOpenable = new System.Windows.Forms.Label();
            this.lbTapiLines = new System.Windows.Forms.Label();
            this.StartTapiButton = new System.Windows.Forms.Button();
            this.SaveProtocolButton = new System.Windows.Forms.Button();
            this.lbProtocol = new System.Windows.Forms.Label();
            this.chkProtocolColored = new System.Windows.Forms.CheckBox();
            this.chkProtocolDebug = new System.Windows.Forms.CheckBox();
            this.chkProtocolWarn = new System.Windows.Forms.CheckBox();
            this.chkProtocolInfo = new System.Windows.Forms.CheckBox();
            this.grpNetwork = new System.Windows.Forms.GroupBox();
            this.CheckAccessVeactButton = new System.Windows.Forms.Button();
            this.CheckAccessOnCallButton = new System.Windows.Forms.Button();
            this.ReadVersionsButton = new System.Windows.Forms.Button();
            this.grpSIPData.SuspendLayout();
            this.grpTapiData.SuspendLayout();
            this.grpNetwork.SuspendLayout();
            this.SuspendLayout();
            // 
            // lvProtocol
            // 
            this.lvProtocol.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvProtocol.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colhTimeStamp,
            this.colhLogType,
            this.colhLogItems});
            this.lvProtocol.FullRowSelect = true;
            this.lvProtocol.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvProtocol.HideSelection = false;
            this.lvProtocol.Location = new System.Drawing.Point(0, 233);
            this.lvProtocol.Name = "lvProtocol";
            this.lvProtocol.Size = new System.Drawing.Size(814, 303);
            this.lvProtocol.Sorting = System.Windows.Forms.SortOrder.Descending;
            this.lvProtocol.TabIndex = 18;
            this.lvProtocol.UseCompatibleStateImageBehavior = false;
            this.lvProtocol.View = System.Windows.Forms.View.Details;
            this.lvProtocol.SizeChanged += new System.EventHandler(this.lvProtocol_SizeChanged);
            // 
            // colhTimeStamp
            // 
            this.colhTimeStamp.Text = "Zeit";
            this.colhTimeStamp.Width = 140;
            // 
            // colhLogType
            // 
            this.colhLogType.Text = "Typ";
            this.colhLogType.Width = 70;
            // 
            // colhLogItems
            // 
            this.colhLogItems.Text = "Eintrag";
            this.colhLogItems.Width = 500;
            // 
            // SIPLoginButton
            // 
            this.SIPLoginButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SIPLoginButton.Location = new System.Drawing.Point(87, 157);
            this.SIPLoginButton.Name = "SIPLoginButton";
            this.SIPLoginButton.Size = new System.Drawing.Size(115, 23);
            this.SIPLoginButton.TabIndex = 9;
            this.SIPLoginButton.Text = "Leitung anmelden";
            this.SIPLoginButton.UseVisualStyleBackColor = true;
            this.SIPLoginButton.Click += new System.EventHandler(this.SIPLoginButton_Click);
            // 
            // grpSIPData
            // 
            this.grpSIPData.Controls.Add(this.txSIPProxyPort);
            this.grpSIPData.Controls.Add(this.chkSIPProxy);
            this.grpSIPData.Controls.Add(this.txSIPProxy);
            this.grpSIPData.Controls.Add(this.lbSipProxy);
            this.grpSIPData.Controls.Add(this.optProtocolTCP);
            this.grpSIPData.Controls.Add(this.optProtocolUDP);
            this.grpSIPData.Controls.Add(this.lbNetwork);
            this.grpSIPData.Controls.Add(this.txSIPAuthSecret);
            this.grpSIPData.Controls.Add(this.txSIPAuthID);
            this.grpSIPData.Controls.Add(this.txSIPExtension);
            this.grpSIPData.Controls.Add(this.txSIPDomain);
            this.grpSIPData.Controls.Add(this.lbSipAuthSecret);
            this.grpSIPData.Controls.Add(this.lbSipAuthID);
            this.grpSIPData.Controls.Add(this.lbSipExtension);
            this.grpSIPData.Controls.Add(this.lbSipDomain);
            this.grpSIPData.Controls.Add(this.SIPLogoffButton);
            this.grpSIPData.Controls.Add(this.SIPLoginButton);
            this.grpSIPData.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grpSIPData.Location = new System.Drawing.Point(12, 12);
            this.grpSIPData.Name = "grpSIPData";
            this.grpSIPData.Size = new System.Drawing.Size(334, 190);
            this.grpSIPData.TabIndex = 41;
            this.grpSIPData.TabStop = false;
            this.grpSIPData.Text = "VoIP (SIP)";
            // 
            // txSIPProxyPort
            // 
            this.txSIPProxyPort.Enabled = false;
            this.txSIPProxyPort.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txSIPProxyPort.Location = new System.Drawing.Point(280, 53);
            this.txSIPProxyPort.MaxLength = 5;
            this.txSIPProxyPort.Name = "txSIPProxyPort";
            this.txSIPProxyPort.Size = new System.Drawing.Size(45, 20);
            this.txSIPProxyPort.TabIndex = 3;
            this.txSIPProxyPort.Text = "5060";
            // 
            // chkSIPProxy
            // 
            this.chkSIPProxy.AutoSize = true;
            this.chkSIPProxy.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkSIPProxy.Location = new System.Drawing.Point(10, 56);
            this.chkSIPProxy.Name = "chkSIPProxy";
            this.chkSIPProxy.Size = new System.Drawing.Size(15, 14);
            this.chkSIPProxy.TabIndex = 1;
            this.chkSIPProxy.UseVisualStyleBackColor = true;
            this.chkSIPProxy.CheckedChanged += new System.EventHandler(this.chkSIPProxy_CheckedChanged);
            // 
            // txSIPProxy
            // 
            this.txSIPProxy.Enabled = false;
            this.txSIPProxy.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txSIPProxy.Location = new System.Drawing.Point(125, 53);
            this.txSIPProxy.Name = "txSIPProxy";
            this.txSIPProxy.Size = new System.Drawing.Size(153, 20);
            this.txSIPProxy.TabIndex = 2;
            // 
            // lbSipProxy
            // 
            this.lbSipProxy.AutoSize = true;
            this.lbSipProxy.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbSipProxy.Location = new System.Drawing.Point(23, 56);
            this.lbSipProxy.Name = "lbSipProxy";
            this.lbSipProxy.Size = new System.Drawing.Size(99, 13);
            this.lbSipProxy.TabIndex = 31;
            this.lbSipProxy.Text = "Proxy Adresse, Port";
            // 
            // optProtocolTCP
            // 
            this.optProtocolTCP.AutoSize = true;
            this.optProtocolTCP.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.optProtocolTCP.Location = new System.Drawing.Point(278, 127);
            this.optProtocolTCP.Name = "optProtocolTCP";
            this.optProtocolTCP.Size = new System.Drawing.Size(46, 17);
            this.optProtocolTCP.TabIndex = 8;
            this.optProtocolTCP.Text = "TCP";
            this.optProtocolTCP.UseVisualStyleBackColor = true;
            // 
            // optProtocolUDP
            // 
            this.optProtocolUDP.AutoSize = true;
            this.optProtocolUDP.Checked = true;
            this.optProtocolUDP.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.optProtocolUDP.Location = new System.Drawing.Point(278, 104);
            this.optProtocolUDP.Name = "optProtocolUDP";
            this.optProtocolUDP.Size = new System.Drawing.Size(48, 17);
            this.optProtocolUDP.TabIndex = 7;
            this.optProtocolUDP.TabStop = true;
            this.optProtocolUDP.Text = "UDP";
            this.optProtocolUDP.UseVisualStyleBackColor = true;
            // 
            // lbNetwork
            // 
            this.lbNetwork.AutoSize = true;
            this.lbNetwork.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbNetwork.Location = new System.Drawing.Point(275, 82);
            this.lbNetwork.Name = "lbNetwork";
            this.lbNetwork.Size = new System.Drawing.Size(48, 13);
            this.lbNetwork.TabIndex = 35;
            this.lbNetwork.Text = "Protokoll";
            // 
            // txSIPAuthSecret
            // 
            this.txSIPAuthSecret.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txSIPAuthSecret.Location = new System.Drawing.Point(104, 131);
            this.txSIPAuthSecret.Name = "txSIPAuthSecret";
            this.txSIPAuthSecret.Size = new System.Drawing.Size(100, 20);
            this.txSIPAuthSecret.TabIndex = 6;
            this.txSIPAuthSecret.UseSystemPasswordChar = true;
            this.txSIPAuthSecret.TextChanged += new System.EventHandler(this.SipFieldTextChanged);
            // 
            // txSIPAuthID
            // 
            this.txSIPAuthID.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txSIPAuthID.Location = new System.Drawing.Point(104, 105);
            this.txSIPAuthID.Name = "txSIPAuthID";
            this.txSIPAuthID.Size = new System.Drawing.Size(100, 20);
            this.txSIPAuthID.TabIndex = 5;
            this.txSIPAuthID.UseSystemPasswordChar = true;
            this.txSIPAuthID.TextChanged += new System.EventHandler(this.SipFieldTextChanged);
            // 
            // txSIPExtension
            // 
            this.txSIPExtension.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txSIPExtension.Location = new System.Drawing.Point(104, 79);
            this.txSIPExtension.Name = "txSIPExtension";
            this.txSIPExtension.Size = new System.Drawing.Size(53, 20);
            this.txSIPExtension.TabIndex = 4;
            this.txSIPExtension.TextChanged += new System.EventHandler(this.SipFieldTextChanged);
            // 
            // txSIPDomain
            // 
            this.txSIPDomain.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txSIPDomain.Location = new System.Drawing.Point(104, 27);
            this.txSIPDomain.Name = "txSIPDomain";
            this.txSIPDomain.Size = new System.Drawing.Size(221, 20);
            this.txSIPDomain.TabIndex = 0;
            this.txSIPDomain.TextChanged += new System.EventHandler(this.SipFieldTextChanged);
            // 
            // lbSipAuthSecret
            // 
            this.lbSipAuthSecret.AutoSize = true;
            this.lbSipAuthSecret.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbSipAuthSecret.Location = new System.Drawing.Point(7, 134);
            this.lbSipAuthSecret.Name = "lbSipAuthSecret";
            this.lbSipAuthSecret.Size = new System.Drawing.Size(50, 13);
            this.lbSipAuthSecret.TabIndex = 34;
            this.lbSipAuthSecret.Text = "Passwort";
            // 
            // lbSipAuthID
            // 
            this.lbSipAuthID.AutoSize = true;
            this.lbSipAuthID.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbSipAuthID.Location = new System.Drawing.Point(7, 108);
            this.lbSipAuthID.Name = "lbSipAuthID";
            this.lbSipAuthID.Size = new System.Drawing.Size(75, 13);
            this.lbSipAuthID.TabIndex = 44;
            this.lbSipAuthID.Text = "Benutzername";
            // 
            // lbSipExtension
            // 
            this.lbSipExtension.AutoSize = true;
            this.lbSipExtension.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbSipExtension.Location = new System.Drawing.Point(7, 82);
            this.lbSipExtension.Name = "lbSipExtension";
            this.lbSipExtension.Size = new System.Drawing.Size(63, 13);
            this.lbSipExtension.TabIndex = 32;
            this.lbSipExtension.Text = "Nebenstelle";
            // 
            // lbSipDomain
            // 
            this.lbSipDomain.AutoSize = true;
            this.lbSipDomain.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbSipDomain.Location = new System.Drawing.Point(7, 30);
            this.lbSipDomain.Name = "lbSipDomain";
            this.lbSipDomain.Size = new System.Drawing.Size(71, 13);
            this.lbSipDomain.TabIndex = 30;
            this.lbSipDomain.Text = "Domäne PBX";
            // 
            // SIPLogoffButton
            // 
            this.SIPLogoffButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SIPLogoffButton.Location = new System.Drawing.Point(208, 157);
            this.SIPLogoffButton.Name = "SIPLogoffButton";
            this.SIPLogoffButton.Size = new System.Drawing.Size(115, 23);
            this.SIPLogoffButton.TabIndex = 10;
            this.SIPLogoffButton.Text = "Leitung abmelden";
            this.SIPLogoffButton.UseVisualStyleBackColor = true;
            this.SIPLogoffButton.Click += new System.EventHandler(this.SIPLogoffButton_Click);
            // 
            // grpTapiData
            // 
            this.grpTapiData.Controls.Add(this.lbTapiLinesFound);
            this.grpTapiData.Controls.Add(this.ShutdownTapiButton);
            this.grpTapiData.Controls.Add(this.txTapiLinesError);
            this.grpTapiData.Controls.Add(this.txTapiLinesOpenable);
            this.grpTapiData.Controls.Add(this.txTapiLinesFound);
            this.grpTapiData.Controls.Add(this.lbTapiLinesError);
            this.grpTapiData.Controls.Add(this.lbTapiLinesOpenable);
            this.grpTapiData.Controls.Add(this.lbTapiLines);
            this.grpTapiData.Controls.Add(this.StartTapiButton);
            this.grpTapiData.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grpTapiData.Location = new System.Drawing.Point(361, 12);
            this.grpTapiData.Name = "grpTapiData";
            this.grpTapiData.Size = new System.Drawing.Size(257, 132);
            this.grpTapiData.TabIndex = 40;
            this.grpTapiData.TabStop = false;
            this.grpTapiData.Text = "TAPI";
            // 
            // lbTapiLinesFound
            // 
            this.lbTapiLinesFound.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbTapiLinesFound.Location = new System.Drawing.Point(9, 85);
            this.lbTapiLinesFound.Name = "lbTapiLinesFound";
            this.lbTapiLinesFound.Size = new System.Drawing.Size(75, 13);
            this.lbTapiLinesFound.TabIndex = 37;
            this.lbTapiLinesFound.Text = "Gefunden";
            this.lbTapiLinesFound.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // ShutdownTapiButton
            // 
            this.ShutdownTapiButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ShutdownTapiButton.Location = new System.Drawing.Point(131, 27);
            this.ShutdownTapiButton.Name = "ShutdownTapiButton";
            this.ShutdownTapiButton.Size = new System.Drawing.Size(115, 23);
            this.ShutdownTapiButton.TabIndex = 12;
            this.ShutdownTapiButton.Text = "Tapi herunterfahren";
            this.ShutdownTapiButton.UseVisualStyleBackColor = true;
            this.ShutdownTapiButton.Click += new System.EventHandler(this.ShutdownTapiButton_Click);
            // 
            // txTapiLinesError
            // 
            this.txTapiLinesError.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txTapiLinesError.Location = new System.Drawing.Point(171, 101);
            this.txTapiLinesError.Name = "txTapiLinesError";
            this.txTapiLinesError.ReadOnly = true;
            this.txTapiLinesError.Size = new System.Drawing.Size(75, 20);
            this.txTapiLinesError.TabIndex = 8;
            this.txTapiLinesError.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // txTapiLinesOpenable
            // 
            this.txTapiLinesOpenable.Location = new System.Drawing.Point(90, 101);
            this.txTapiLinesOpenable.Name = "txTapiLinesOpenable";
            this.txTapiLinesOpenable.ReadOnly = true;
            this.txTapiLinesOpenable.Size = new System.Drawing.Size(75, 20);
            this.txTapiLinesOpenable.TabIndex = 7;
            this.txTapiLinesOpenable.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // txTapiLinesFound
            // 
            this.txTapiLinesFound.Location = new System.Drawing.Point(9, 101);
            this.txTapiLinesFound.Name = "txTapiLinesFound";
            this.txTapiLinesFound.ReadOnly = true;
            this.txTapiLinesFound.Size = new System.Drawing.Size(75, 20);
            this.txTapiLinesFound.TabIndex = 6;
            this.txTapiLinesFound.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lbTapiLinesError
            // 
            this.lbTapiLinesError.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbTapiLinesError.Location = new System.Drawing.Point(171, 85);
            this.lbTapiLinesError.Name = "lbTapiLinesError";
            this.lbTapiLinesError.Size = new System.Drawing.Size(75, 13);
            this.lbTapiLinesError.TabIndex = 39;
            this.lbTapiLinesError.Text = "Fehler";
            this.lbTapiLinesError.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbTapiLinesOpenable
            // 
            this.lbTapiLinesOpenable.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbTapiLinesOpenable.Location = new System.Drawing.Point(90, 85);
            this.lbTapiLinesOpenable.Name = "lbTapiLinesOpenable";
            this.lbTapiLinesOpenable.Size = new System.Drawing.Size(75, 13);
            this.lbTapiLinesOpenable.TabIndex = 38;
            this.lbTapiLinesOpenable.Text = "Geöffnet";
            this.lbTapiLinesOpenable.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbTapiLines
            // 
            this.lbTapiLines.AutoSize = true;
            this.lbTapiLines.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbTapiLines.Location = new System.Drawing.Point(9, 67);
            this.lbTapiLines.Name = "lbTapiLines";
            this.lbTapiLines.Size = new System.Drawing.Size(81, 13);
            this.lbTapiLines.TabIndex = 36;
            this.lbTapiLines.Text = "TAPI-Leitungen";
            // 
            // StartTapiButton
            // 
            this.StartTapiButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.StartTapiButton.Location = new System.Drawing.Point(9, 27);
            this.StartTapiButton.Name = "StartTapiButton";
            this.StartTapiButton.Size = new System.Drawing.Size(115, 23);
            this.StartTapiButton.TabIndex = 11;
            this.StartTapiButton.Text = "Tapi aktivieren";
            this.StartTapiButton.UseVisualStyleBackColor = true;
            this.StartTapiButton.Click += new System.EventHandler(this.StartTapiButton_Click);
            // 
            // SaveProtocolButton
            // 
            this.SaveProtocolButton.Location = new System.Drawing.Point(444, 204);
            this.SaveProtocolButton.Name = "SaveProtocolButton";
            this.SaveProtocolButton.Size = new System.Drawing.Size(115, 23);
            this.SaveProtocolButton.TabIndex = 17;
            this.SaveProtocolButton.Text = "Protokoll speichern";
            this.SaveProtocolButton.UseVisualStyleBackColor = true;
            this.SaveProtocolButton.Click += new System.EventHandler(this.SaveProtocolButton_Click);
            // 
            // lbProtocol
            // 
            this.lbProtocol.AutoSize = true;
            this.lbProtocol.Location = new System.Drawing.Point(10, 209);
            this.lbProtocol.Name = "lbProtocol";
            this.lbProtocol.Size = new System.Drawing.Size(84, 13);
            this.lbProtocol.TabIndex = 7;
            this.lbProtocol.Text = "Ereignisprotokoll";
            // 
            // chkProtocolColored
            // 
            this.chkProtocolColored.AutoSize = true;
            this.chkProtocolColored.Checked = true;
            this.chkProtocolColored.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkProtocolColored.Location = new System.Drawing.Point(118, 208);
            this.chkProtocolColored.Name = "chkProtocolColored";
            this.chkProtocolColored.Size = new System.Drawing.Size(94, 17);
            this.chkProtocolColored.TabIndex = 13;
            this.chkProtocolColored.Text = "Einträge farbig";
            this.chkProtocolColored.UseVisualStyleBackColor = true;
            this.chkProtocolColored.CheckedChanged += new System.EventHandler(this.RefreshProtocol);
            // 
            // chkProtocolDebug
            // 
            this.chkProtocolDebug.AutoSize = true;
            this.chkProtocolDebug.Location = new System.Drawing.Point(244, 208);
            this.chkProtocolDebug.Name = "chkProtocolDebug";
            this.chkProtocolDebug.Size = new System.Drawing.Size(64, 17);
            this.chkProtocolDebug.TabIndex = 14;
            this.chkProtocolDebug.Text = "DEBUG";
            this.chkProtocolDebug.UseVisualStyleBackColor = true;
            this.chkProtocolDebug.CheckedChanged += new System.EventHandler(this.RefreshProtocol);
            // 
            // chkProtocolWarn
            // 
            this.chkProtocolWarn.AutoSize = true;
            this.chkProtocolWarn.Checked = true;
            this.chkProtocolWarn.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkProtocolWarn.Location = new System.Drawing.Point(314, 208);
            this.chkProtocolWarn.Name = "chkProtocolWarn";
            this.chkProtocolWarn.Size = new System.Drawing.Size(60, 17);
            this.chkProtocolWarn.TabIndex = 15;
            this.chkProtocolWarn.Text = "WARN";
            this.chkProtocolWarn.UseVisualStyleBackColor = true;
            this.chkProtocolWarn.CheckedChanged += new System.EventHandler(this.RefreshProtocol);
            // 
            // chkProtocolInfo
            // 
            this.chkProtocolInfo.AutoSize = true;
            this.chkProtocolInfo.Checked = true;
            this.chkProtocolInfo.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkProtocolInfo.Location = new System.Drawing.Point(380, 208);
            this.chkProtocolInfo.Name = "chkProtocolInfo";
            this.chkProtocolInfo.Size = new System.Drawing.Size(51, 17);
            this.chkProtocolInfo.TabIndex = 16;
            this.chkProtocolInfo.Text = "INFO";
            this.chkProtocolInfo.UseVisualStyleBackColor = true;
            this.chkProtocolInfo.CheckedChanged += new System.EventHandler(this.RefreshProtocol);
            // 
            // grpNetwork
            // 
            this.grpNetwork.Controls.Add(this.ReadVersionsButton);
            this.grpNetwork.Controls.Add(this.CheckAccessVeactButton);
            this.grpNetwork.Controls.Add(this.CheckAccessOnCallButton);
            this.grpNetwork.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grpNetwork.Location = new System.Drawing.Point(633, 12);
            this.grpNetwork.Name = "grpNetwork";
            this.grpNetwork.Size = new System.Drawing.Size(170, 132);
            this.grpNetwork.TabIndex = 42;
            this.grpNetwork.TabStop = false;
            this.grpNetwork.Text = "Netzwerk && Versionen";
            // 
            // CheckAccessVeactButton
            // 
            this.CheckAccessVeactButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CheckAccessVeactButton.Location = new System.Drawing.Point(9, 56);
            this.CheckAccessVeactButton.Name = "CheckAccessVeactButton";
            this.CheckAccessVeactButton.Size = new System.Drawing.Size(152, 23);
            this.CheckAccessVeactButton.TabIndex = 1;
            this.CheckAccessVeactButton.Text = "Prüfe Zugriff Veact-Server";
            this.CheckAccessVeactButton.UseVisualStyleBackColor = true;
            this.CheckAccessVeactButton.Click += new System.EventHandler(this.CheckAccessVeactButton_Click);
            // 
            // CheckAccessOnCallButton
            // 
            this.CheckAccessOnCallButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CheckAccessOnCallButton.Location = new System.Drawing.Point(9, 27);
            this.CheckAccessOnCallButton.Name = "CheckAccessOnCallButton";
            this.CheckAccessOnCallButton.Size = new System.Drawing.Size(152, 23);
            this.CheckAccessOnCallButton.TabIndex = 0;
            this.CheckAccessOnCallButton.Text = "Prüfe Zugriff OnCall-Server";
            this.CheckAccessOnCallButton.UseVisualStyleBackColor = true;
            this.CheckAccessOnCallButton.Click += new System.EventHandler(this.CheckAccessOnCallButton_Click);
            // 
            // ReadVersionsButton
            // 
            this.ReadVersionsButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ReadVersionsButton.Location = new System.Drawing.Point(9, 98);
            this.ReadVersionsButton.Name = "ReadVersionsButton";
            this.ReadVersionsButton.Size = new System.Drawing.Size(152, 23);
            this.ReadVersionsButton.TabIndex = 2;
            this.ReadVersionsButton.Text = "Lese Versionsnumern";
            this.ReadVersionsButton.UseVisualStyleBackColor = true;
            this.ReadVersionsButton.Click += new System.EventHandler(this.ReadVersionsButton_Click);
            // 
            // CheckupForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(814, 536);
            this.Controls.Add(this.grpNetwork);
            this.Controls.Add(this.chkProtocolInfo);
            this.Controls.Add(this.chkProtocolWarn);
            this.Controls.Add(this.chkProtocolDebug);
            this.Controls.Add(this.chkProtocolColored);
            this.Controls.Add(this.lbProtocol);
            this.Controls.Add(this.SaveProtocolButton);
            this.Controls.Add(this.grpTapiData);
            this.Controls.Add(this.grpSIPData);
            this.Controls.Add(this.lvProtocol);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(575, 385);
            this.Name = "CheckupForm";
            this.Text = "OnCall - Checkup";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CheckupForm_FormClosing);
            this.grpSIPData.ResumeLayout(false);
            this.grpSIPData.PerformLayout();
            this.grpTapiData.ResumeLayout(false);
            this.grpTapiData.PerformLayout();
            this.grpNetwork.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
