/*
 * Runs a Windows Forms editor for dive-log print templates: the user places labels, lines, images,
 * dive-profile boxes and log fields on a page, previews the page, and saves or opens the template
 * as XML. Each tab edits one kind of item. Change handlers set isDirty, and the tab's Add/Edit
 * button calls a Process method that parses the fields into a print object and stores it as the
 * Tag of a row in listViewPrintItems: a new row, or selectedLvi when an existing row is being
 * edited. The list is the whole document, so row order is both the XML element order and the
 * drawing order. SaveFile and LoadDocument turn the tags into child elements of a root element and
 * back, and the PrintPage handler draws every tag on the preview.
 */
namespace DiveAssistant.TemplateBuilder
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.IO;
    using System.Threading;
    using System.Windows.Forms;
    using System.Xml;
    using Selmerix.DiveAssistant.Printing;

    using log4net;
    
    /// <summary>
    /// Main form for building print templates.
    /// </summary>
    public class FormTemplateBuilder : System.Windows.Forms.Form
    {
        /// <summary>
        /// Font picker for the Label tab. It is built in the Load handler rather than by the
        /// designer, so it is null until the form has loaded. ProcessLabelItem reads its
        /// SelectedFontFamily, and ResetLabelForm clears it.
        /// </summary>
        private CG.FontCombo.CGFontCombo m_fontCombo;

        /// <summary>
        /// Font picker for the Log Item tab, also built in the Load handler. ProcessLogItem adds
        /// nothing while its SelectedIndex is -1.
        /// </summary>
        private CG.FontCombo.CGFontCombo m_fontComboLog;

        private SplitContainer splitContainer2;

        private SplitContainer splitContainer1;

        /// <summary>
        /// Right-hand preview. PrintPreview binds it to printDocument1, so each preview refresh
        /// raises printDocument1_PrintPage, which draws the rows of listViewPrintItems.
        /// </summary>
        private PrintPreviewControl printPreviewControl2;
        
        /// <summary>
        /// Holds the template itself. Each row's Tag is a PrintImage, PrintLine, PrintLabel,
        /// PrintLogItem or PrintProfile, and the columns show type, details and the X and Y of the
        /// item. Saving writes rows in list order and drawing paints them in list order, so a later
        /// row is painted over an earlier one.
        /// </summary>
        private ListView listViewPrintItems;

        private ColumnHeader columnHeaderType;

        private ColumnHeader columnHeaderDetails;

        private ColumnHeader columnHeaderX;

        private ColumnHeader columnHeaderY;

        private TabControl tabControlPrintItems;

        private TabPage tabPageLabel;
        
        private Button buttonLabelAdd;
        
        private GroupBox groupBox9;
        
        private Label label22;
        
        private Label label23;
        
        private Label label24;
        
        private TextBox textBoxLabelLocationX;

        private TextBox textBoxLabelLocationY;
        
        private Label label25;
        
        private GroupBox groupBoxFont;

        private CheckBox checkBoxLabelItalic;

        private CheckBox checkBoxLabelBold;

        private ComboBox comboBoxLabelFontSize;

        private Label label18;
        
        private Label label19;

        private Label label20;
        
        private GroupBox groupBox8;

        private TextBox textBoxLabelText;

        private TabPage tabPageImage;

        private GroupBox groupBox3;

        private PictureBox pictureBoxImage;

        private GroupBox groupBox2;

        private Label label12;

        private Label label11;

        private TextBox textBoxImageSizeX;

        private TextBox textBoxImageSizeY;

        private GroupBox groupBox1;

        private Label label10;
        
        private Label label3;
        
        private Label label2;
        
        private TextBox textBoxImageLocationX;

        private TextBox textBoxImageLocationY;
        
        private Label label9;

        private Button buttonImageAdd;

        private TabPage tabPageLine;

        private GroupBox groupBox6;

        private Label label6;

        private Label label14;

        private Label label15;

        private Label label16;
        
        private ComboBox comboBoxLineWidth;

        private GroupBox groupBox4;

        private Label label4;

        private Label label5;

        private TextBox textBoxLineToX;

        private TextBox textBoxLineToY;
        
        private GroupBox groupBox5;

        private Label label1;

        private Label label13;

        private Label label7;

        private Label label8;
        
        private TextBox textBoxLineFromX;

        private TextBox textBoxLineFromY;
        
        private Button buttonLineAdd;
        
        private TabPage tabPagePage;

        private GroupBox groupBoxPageOrientation;
        
        private RadioButton radioButtonOrientationLandscape;

        private RadioButton radioButtonOrientationPortrait;

        private TabPage tabPageProfile;

        private Button buttonProfileAdd;
        
        private GroupBox groupBox7;

        private Label label17;
        
        private Label label21;
        
        private TextBox textBoxProfileSizeX;

        private TextBox textBoxProfileSizeY;
        
        private GroupBox groupBox11;

        private Label label26;

        private Label label27;

        private Label label28;
        
        private TextBox textBoxProfileLocationX;
        private TextBox textBoxProfileLocationY;

        private Label label29;

        private TabPage tabPageLogItem;
        
        private Label label38;

        private Button buttonLogItemAdd;

        private GroupBox groupBox12;

        private Label label30;
        
        private Label label32;
        
        private Label label33;

        private TextBox textBoxLogItemLocationX;

        private TextBox textBoxLogItemLocationY;

        private Label label34;

        private GroupBox groupBoxFontLog;
        
        private CheckBox checkBoxLogItemFontItalic;

        private CheckBox checkBoxLogItemFontBold;

        private ComboBox comboBoxLogItemFontSize;

        private Label label35;

        private Label label36;

        private Label label37;

        private GroupBox groupBox14;

        private ComboBox comboBoxLogItem;

        private Label label39;

        private Label label40;

        private Button buttonUp;

        private Button buttonDown;

        private Label labelLogItemDescription;

        private OpenFileDialog openFileDialog1;
        
        private SaveFileDialog saveFileDialog1;
        
        private MenuStrip menuStrip1;
        
        private ToolStripMenuItem fileToolStripMenuItem;
        
        private ToolStripMenuItem newToolStripMenuItem;
        
        private ToolStripMenuItem openToolStripMenuItem;
        
        private ToolStripSeparator toolStripMenuItem1;
        
        private ToolStripMenuItem saveToolStripMenuItem;
        
        private ToolStripSeparator toolStripMenuItem2;
        
        private ToolStripMenuItem exitToolStripMenuItem;
        
        private Label label31;
        
        private Label label41;
        
        private Label label42;
        
        private ToolStripMenuItem helpToolStripMenuItem;

        private ToolStripMenuItem aboutToolStripMenuItem;

        private Button buttonLogItemCancel;

        private ColorDialog colorDialog1;

        private Button buttonProfileCancel;

        private Button buttonImageCancel;

        private Label label43;

        private Button buttonImageReload;

        private Label label44;

        private ComboBox comboBoxImageList;

        private Button buttonLineCancel;

        private Button buttonLabelCancel;

        private Panel panelLabelFontColour;

        private Panel panelLineColour;

        private Panel panelLogItemFontColour;

        private Button buttonPreview;

        private System.Drawing.Printing.PrintDocument printDocument1;

        private ContextMenuStrip contextMenuStrip1;

        private ToolStripMenuItem editToolStripMenuItem;

        private ToolStripMenuItem deleteToolStripMenuItem;

        private PrintPreviewDialog printPreviewDialog1;

        private System.ComponentModel.IContainer components;

        private ContextMenuStrip contextMenuStripPreview;

        private ToolStripMenuItem refreshToolStripMenuItem;

        private ToolStripMenuItem zoomToolStripMenuItem;

        private ToolStripMenuItem toolStripMenuItemZoom25;

        private ToolStripMenuItem toolStripMenuItemZoom50;

        private ToolStripMenuItem toolStripMenuItemZoom100;

        private ToolStripMenuItem toolStripMenuItemZoom200;

        private PictureBox pictureBox1;

        private PictureBox pictureBox2;

        private Label label45;
        
        private GroupBox groupBox10;

        private Label labelWidthlabel;

        private Label labelHeightLabel;

        private Label labelWidth;

        private Label labelHeight;

        private Label labelPaperType;
        
        private Label label47;
        
        private Label labelPaperMarginLeft;
        
        private Label label49;
        
        private Label labelPaperMarginTop;

        private Label labelPaperMarginRight;
        
        private Label label52;
        
        private Label label53;
        
        private Label labelPaperMarginBottom;
        
        private Label label54;
        
        private GroupBox groupBox13;

        private Panel panelProfileBorderColour;
        
        private Label label46;

        private Label label48;
        
        private CheckBox checkBoxProfileBorder;

        private GroupBox groupBox15;
        
        private ComboBox comboBoxProfileLineWidth;
        
        private Label label50;

        private Panel panelProfileLineColour;
        
        private Label label51;

        /// <summary>
        /// Entry point. It registers the UI-thread exception handler and then runs the template
        /// builder as the main form.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            // The handler is attached before Application.Run, so exceptions thrown by any event
            // handler of the form reach the dialog instead of ending the process.
            Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
            Application.Run(new FormTemplateBuilder());
        }

        /// <summary>
        /// Shows the standard thread-exception dialog. Choosing Abort exits the application; any
        /// other choice returns to the message loop, and the failed handler's work is simply lost.
        /// </summary>
        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            if (new ThreadExceptionDialog(e.Exception).ShowDialog() == DialogResult.Abort)
                Application.Exit();
        }

        /// <summary>
        /// Runs on the splash thread from the constructor. ShowDialog gives the splash screen its
        /// own message loop on that thread, so it does not block the main form.
        /// </summary>
        private void SplashMethod()
        {
            new Splashscreen().ShowDialog();
        }


        #region Member

        /// <summary>
        /// Backing list for comboBoxLogItem. PopulateLogItems replaces it with a new ArrayList and
        /// binds it as the combo's DataSource, so the combo shows these entries in insertion order.
        /// </summary>
        private ArrayList textItems = new ArrayList();

        /// <summary>
        /// Row being edited, or null. A non-null value makes the Process methods overwrite that row
        /// instead of appending a new one. LoadSelectedItem sets it, and every Reset method and the
        /// tab-switch handler clear it.
        /// </summary>
        private ListViewItem selectedLvi = null;

        /// <summary>
        /// Tab whose form currently owns the edits. The Selecting handler compares the incoming tab
        /// with it to decide which Process and Reset pair to run, and then moves it to the new tab.
        /// </summary>
        private TabPage selectedTabPage = null;

        /// <summary>
        /// True when the form on the current tab has edits that are not yet in the list. Add
        /// buttons only call their Process method when it is set. Tab switches and item edits
        /// prompt on it. Programmatic control changes also set it through the change handlers, so
        /// callers clear it after resetting or populating a form.
        /// </summary>
        private bool isDirty = false;

        /// <summary>
        /// True when rows have been added, edited or deleted since the last New or Open. New and
        /// Open use it to decide whether to offer a save.
        /// </summary>
        private bool documentChanged = false;

        /// <summary>
        /// Preview zoom factor. The zoom menu items set it, and PrintPreview reapplies it on every
        /// refresh, so the chosen zoom survives a refresh.
        /// </summary>
        private double previewZoom = 0.5;

        #endregion

        #region Constructor
        /// <summary>
        /// Starts the splash screen on a separate thread first, so it shows while the designer
        /// controls are being built on this thread.
        /// </summary>
        public FormTemplateBuilder()
        {
            Thread t = new Thread(new ThreadStart(SplashMethod));
            // As a background thread, the splash thread cannot keep the process alive after the
            // main form has closed.
            t.IsBackground = true;
            t.Start();
            
            //
            // Required for Windows Form Designer support
            //
            this.InitializeComponent();
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer-owned components, such as the two context menus, are disposed only on an
            // explicit Dispose, not from the finalizer.
            if (disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion
        
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormTemplateBuilder));
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tabControlPrintItems = new System.Windows.Forms.TabControl();
            this.tabPageLabel = new System.Windows.Forms.TabPage();
            this.buttonLabelCancel = new System.Windows.Forms.Button();
            this.label40 = new System.Windows.Forms.Label();
            this.buttonLabelAdd = new System.Windows.Forms.Button();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.label22 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.textBoxLabelLocationX = new System.Windows.Forms.TextBox();
            this.textBoxLabelLocationY = new System.Windows.Forms.TextBox();
            this.label25 = new System.Windows.Forms.Label();
            this.groupBoxFont = new System.Windows.Forms.GroupBox();
            this.panelLabelFontColour = new System.Windows.Forms.Panel();
            this.checkBoxLabelItalic = new System.Windows.Forms.CheckBox();
            this.checkBoxLabelBold = new System.Windows.Forms.CheckBox();
            this.comboBoxLabelFontSize = new System.Windows.Forms.ComboBox();
            this.label18 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.label42 = new System.Windows.Forms.Label();
            this.textBoxLabelText = new System.Windows.Forms.TextBox();
            this.tabPageLine = new System.Windows.Forms.TabPage();
            this.buttonLineCancel = new System.Windows.Forms.Button();
            this.label41 = new System.Windows.Forms.Label();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.panelLineColour = new System.Windows.Forms.Panel();
            this.label6 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.comboBoxLineWidth = new System.Windows.Forms.ComboBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.textBoxLineToX = new System.Windows.Forms.TextBox();
            this.textBoxLineToY = new System.Windows.Forms.TextBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.textBoxLineFromX = new System.Windows.Forms.TextBox();
            this.textBoxLineFromY = new System.Windows.Forms.TextBox();
            this.buttonLineAdd = new System.Windows.Forms.Button();
            this.tabPageImage = new System.Windows.Forms.TabPage();
            this.buttonImageCancel = new System.Windows.Forms.Button();
            this.label43 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.buttonImageReload = new System.Windows.Forms.Button();
            this.label44 = new System.Windows.Forms.Label();
            this.comboBoxImageList = new System.Windows.Forms.ComboBox();
            this.pictureBoxImage = new System.Windows.Forms.PictureBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.textBoxImageSizeX = new System.Windows.Forms.TextBox();
            this.textBoxImageSizeY = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxImageLocationX = new System.Windows.Forms.TextBox();
            this.textBoxImageLocationY = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.buttonImageAdd = new System.Windows.Forms.Button();
            this.tabPageProfile = new System.Windows.Forms.TabPage();
            this.groupBox15 = new System.Windows.Forms.GroupBox();
            this.comboBoxProfileLineWidth = new System.Windows.Forms.ComboBox();
            this.label50 = new System.Windows.Forms.Label();
            this.panelProfileLineColour = new System.Windows.Forms.Panel();
            this.label51 = new System.Windows.Forms.Label();
            this.groupBox13 = new System.Windows.Forms.GroupBox();
            this.label48 = new System.Windows.Forms.Label();
            this.checkBoxProfileBorder = new System.Windows.Forms.CheckBox();
            this.panelProfileBorderColour = new System.Windows.Forms.Panel();
            this.label46 = new System.Windows.Forms.Label();
            this.buttonProfileCancel = new System.Windows.Forms.Button();
            this.label31 = new System.Windows.Forms.Label();
            this.buttonProfileAdd = new System.Windows.Forms.Button();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.label17 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.textBoxProfileSizeX = new System.Windows.Forms.TextBox();
            this.textBoxProfileSizeY = new System.Windows.Forms.TextBox();
            this.groupBox11 = new System.Windows.Forms.GroupBox();
            this.label26 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.textBoxProfileLocationX = new System.Windows.Forms.TextBox();
            this.textBoxProfileLocationY = new System.Windows.Forms.TextBox();
            this.label29 = new System.Windows.Forms.Label();
            this.tabPageLogItem = new System.Windows.Forms.TabPage();
            this.buttonLogItemCancel = new System.Windows.Forms.Button();
            this.label38 = new System.Windows.Forms.Label();
            this.buttonLogItemAdd = new System.Windows.Forms.Button();
            this.groupBox12 = new System.Windows.Forms.GroupBox();
            this.label30 = new System.Windows.Forms.Label();
            this.label32 = new System.Windows.Forms.Label();
            this.label33 = new System.Windows.Forms.Label();
            this.textBoxLogItemLocationX = new System.Windows.Forms.TextBox();
            this.textBoxLogItemLocationY = new System.Windows.Forms.TextBox();
            this.label34 = new System.Windows.Forms.Label();
            this.groupBoxFontLog = new System.Windows.Forms.GroupBox();
            this.panelLogItemFontColour = new System.Windows.Forms.Panel();
            this.checkBoxLogItemFontItalic = new System.Windows.Forms.CheckBox();
            this.checkBoxLogItemFontBold = new System.Windows.Forms.CheckBox();
            this.comboBoxLogItemFontSize = new System.Windows.Forms.ComboBox();
            this.label35 = new System.Windows.Forms.Label();
            this.label36 = new System.Windows.Forms.Label();
            this.label37 = new System.Windows.Forms.Label();
            this.groupBox14 = new System.Windows.Forms.GroupBox();
            this.labelLogItemDescription = new System.Windows.Forms.Label();
            this.label39 = new System.Windows.Forms.Label();
            this.comboBoxLogItem = new System.Windows.Forms.ComboBox();
            this.tabPagePage = new System.Windows.Forms.TabPage();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.labelPaperMarginBottom = new System.Windows.Forms.Label();
            this.label54 = new System.Windows.Forms.Label();
            this.labelPaperMarginLeft = new System.Windows.Forms.Label();
            this.label49 = new System.Windows.Forms.Label();
            this.labelPaperMarginTop = new System.Windows.Forms.Label();
            this.labelPaperMarginRight = new System.Windows.Forms.Label();
            this.label52 = new System.Windows.Forms.Label();
            this.label53 = new System.Windows.Forms.Label();
            this.labelPaperType = new System.Windows.Forms.Label();
            this.label47 = new System.Windows.Forms.Label();
            this.labelWidth = new System.Windows.Forms.Label();
            this.labelHeight = new System.Windows.Forms.Label();
            this.labelHeightLabel = new System.Windows.Forms.Label();
            this.labelWidthlabel = new System.Windows.Forms.Label();
            this.label45 = new System.Windows.Forms.Label();
            this.groupBoxPageOrientation = new System.Windows.Forms.GroupBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.radioButtonOrientationLandscape = new System.Windows.Forms.RadioButton();
            this.radioButtonOrientationPortrait = new System.Windows.Forms.RadioButton();
            this.buttonPreview = new System.Windows.Forms.Button();
            this.buttonUp = new System.Windows.Forms.Button();
            this.buttonDown = new System.Windows.Forms.Button();
            this.listViewPrintItems = new System.Windows.Forms.ListView();
            this.columnHeaderType = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderDetails = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderX = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderY = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printPreviewControl2 = new System.Windows.Forms.PrintPreviewControl();
            this.contextMenuStripPreview = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zoomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemZoom25 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemZoom50 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemZoom100 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemZoom200 = new System.Windows.Forms.ToolStripMenuItem();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.printDocument1 = new System.Drawing.Printing.PrintDocument();
            this.printPreviewDialog1 = new System.Windows.Forms.PrintPreviewDialog();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tabControlPrintItems.SuspendLayout();
            this.tabPageLabel.SuspendLayout();
            this.groupBox9.SuspendLayout();
            this.groupBoxFont.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.tabPageLine.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.tabPageImage.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxImage)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabPageProfile.SuspendLayout();
            this.groupBox15.SuspendLayout();
            this.groupBox13.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.groupBox11.SuspendLayout();
            this.tabPageLogItem.SuspendLayout();
            this.groupBox12.SuspendLayout();
            this.groupBoxFontLog.SuspendLayout();
            this.groupBox14.SuspendLayout();
            this.tabPagePage.SuspendLayout();
            this.groupBox10.SuspendLayout();
            this.groupBoxPageOrientation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.contextMenuStripPreview.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer2.IsSplitterFixed = true;
            this.splitContainer2.Location = new System.Drawing.Point(0, 24);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.splitContainer1);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.printPreviewControl2);
            this.splitContainer2.Size = new System.Drawing.Size(879, 546);
            this.splitContainer2.SplitterDistance = 395;
            this.splitContainer2.TabIndex = 19;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.tabControlPrintItems);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.buttonPreview);
            this.splitContainer1.Panel2.Controls.Add(this.buttonUp);
            this.splitContainer1.Panel2.Controls.Add(this.buttonDown);
            this.splitContainer1.Panel2.Controls.Add(this.listViewPrintItems);
            this.splitContainer1.Size = new System.Drawing.Size(395, 546);
            this.splitContainer1.SplitterDistance = 294;
            this.splitContainer1.TabIndex = 19;
            // 
            // tabControlPrintItems
            // 
            this.tabControlPrintItems.Controls.Add(this.tabPageLabel);
            this.tabControlPrintItems.Controls.Add(this.tabPageLine);
            this.tabControlPrintItems.Controls.Add(this.tabPageImage);
            this.tabControlPrintItems.Controls.Add(this.tabPageProfile);
            this.tabControlPrintItems.Controls.Add(this.tabPageLogItem);
            this.tabControlPrintItems.Controls.Add(this.tabPagePage);
            this.tabControlPrintItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPrintItems.Location = new System.Drawing.Point(0, 0);
            this.tabControlPrintItems.Name = "tabControlPrintItems";
            this.tabControlPrintItems.SelectedIndex = 0;
            this.tabControlPrintItems.Size = new System.Drawing.Size(395, 294);
            this.tabControlPrintItems.TabIndex = 0;
            this.tabControlPrintItems.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControlPrintItems_Selecting);
            this.tabControlPrintItems.SelectedIndexChanged += new System.EventHandler(this.tabControlPrintItems_SelectedIndexChanged);
            // 
            // tabPageLabel
            // 
            this.tabPageLabel.Controls.Add(this.buttonLabelCancel);
            this.tabPageLabel.Controls.Add(this.label40);
            this.tabPageLabel.Controls.Add(this.buttonLabelAdd);
            this.tabPageLabel.Controls.Add(this.groupBox9);
            this.tabPageLabel.Controls.Add(this.groupBoxFont);
            this.tabPageLabel.Controls.Add(this.groupBox8);
            this.tabPageLabel.Location = new System.Drawing.Point(4, 22);
            this.tabPageLabel.Name = "tabPageLabel";
            this.tabPageLabel.Size = new System.Drawing.Size(387, 268);
            this.tabPageLabel.TabIndex = 0;
            this.tabPageLabel.Text = "Label";
            this.tabPageLabel.UseVisualStyleBackColor = true;
            // 
            // buttonLabelCancel
            // 
            this.buttonLabelCancel.Location = new System.Drawing.Point(88, 232);
            this.buttonLabelCancel.Name = "buttonLabelCancel";
            this.buttonLabelCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonLabelCancel.TabIndex = 110;
            this.buttonLabelCancel.Text = "Cancel";
            this.buttonLabelCancel.UseVisualStyleBackColor = true;
            this.buttonLabelCancel.Click += new System.EventHandler(this.buttonLabelCancel_Click);
            // 
            // label40
            // 
            this.label40.Location = new System.Drawing.Point(8, 8);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(368, 40);
            this.label40.TabIndex = 26;
            this.label40.Text = "Enter the label you want to add to the template. Enter a location, select a font t" +
                "ype, font size, font colour and font details.  Click Add to add the label to the" +
                " template";
            // 
            // buttonLabelAdd
            // 
            this.buttonLabelAdd.Location = new System.Drawing.Point(8, 232);
            this.buttonLabelAdd.Name = "buttonLabelAdd";
            this.buttonLabelAdd.Size = new System.Drawing.Size(75, 23);
            this.buttonLabelAdd.TabIndex = 109;
            this.buttonLabelAdd.Text = "Add";
            this.buttonLabelAdd.Click += new System.EventHandler(this.buttonLabelAdd_Click);
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.label22);
            this.groupBox9.Controls.Add(this.label23);
            this.groupBox9.Controls.Add(this.label24);
            this.groupBox9.Controls.Add(this.textBoxLabelLocationX);
            this.groupBox9.Controls.Add(this.textBoxLabelLocationY);
            this.groupBox9.Controls.Add(this.label25);
            this.groupBox9.Location = new System.Drawing.Point(280, 56);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(96, 80);
            this.groupBox9.TabIndex = 19;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "Location";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(8, 48);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(14, 13);
            this.label22.TabIndex = 9;
            this.label22.Text = "Y";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(8, 24);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(0, 13);
            this.label23.TabIndex = 7;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(8, 48);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(0, 13);
            this.label24.TabIndex = 6;
            // 
            // textBoxLabelLocationX
            // 
            this.textBoxLabelLocationX.Location = new System.Drawing.Point(32, 24);
            this.textBoxLabelLocationX.Name = "textBoxLabelLocationX";
            this.textBoxLabelLocationX.Size = new System.Drawing.Size(48, 20);
            this.textBoxLabelLocationX.TabIndex = 102;
            this.textBoxLabelLocationX.Leave += new System.EventHandler(this.textBoxLabelLocationX_Leave);
            // 
            // textBoxLabelLocationY
            // 
            this.textBoxLabelLocationY.Location = new System.Drawing.Point(32, 48);
            this.textBoxLabelLocationY.Name = "textBoxLabelLocationY";
            this.textBoxLabelLocationY.Size = new System.Drawing.Size(48, 20);
            this.textBoxLabelLocationY.TabIndex = 103;
            this.textBoxLabelLocationY.Leave += new System.EventHandler(this.textBoxLabelLocationY_Leave);
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(8, 24);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(14, 13);
            this.label25.TabIndex = 8;
            this.label25.Text = "X";
            // 
            // groupBoxFont
            // 
            this.groupBoxFont.Controls.Add(this.panelLabelFontColour);
            this.groupBoxFont.Controls.Add(this.checkBoxLabelItalic);
            this.groupBoxFont.Controls.Add(this.checkBoxLabelBold);
            this.groupBoxFont.Controls.Add(this.comboBoxLabelFontSize);
            this.groupBoxFont.Controls.Add(this.label18);
            this.groupBoxFont.Controls.Add(this.label19);
            this.groupBoxFont.Controls.Add(this.label20);
            this.groupBoxFont.Location = new System.Drawing.Point(8, 144);
            this.groupBoxFont.Name = "groupBoxFont";
            this.groupBoxFont.Size = new System.Drawing.Size(256, 80);
            this.groupBoxFont.TabIndex = 18;
            this.groupBoxFont.TabStop = false;
            this.groupBoxFont.Text = "Font";
            // 
            // panelLabelFontColour
            // 
            this.panelLabelFontColour.BackColor = System.Drawing.Color.Black;
            this.panelLabelFontColour.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelLabelFontColour.Location = new System.Drawing.Point(176, 48);
            this.panelLabelFontColour.Name = "panelLabelFontColour";
            this.panelLabelFontColour.Size = new System.Drawing.Size(40, 24);
            this.panelLabelFontColour.TabIndex = 111;
            this.panelLabelFontColour.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panelLabelFontColour_MouseClick);
            // 
            // checkBoxLabelItalic
            // 
            this.checkBoxLabelItalic.Location = new System.Drawing.Point(64, 48);
            this.checkBoxLabelItalic.Name = "checkBoxLabelItalic";
            this.checkBoxLabelItalic.Size = new System.Drawing.Size(48, 16);
            this.checkBoxLabelItalic.TabIndex = 107;
            this.checkBoxLabelItalic.Text = "Italic";
            this.checkBoxLabelItalic.CheckStateChanged += new System.EventHandler(this.checkBoxLabelItalic_CheckStateChanged);
            // 
            // checkBoxLabelBold
            // 
            this.checkBoxLabelBold.Location = new System.Drawing.Point(8, 48);
            this.checkBoxLabelBold.Name = "checkBoxLabelBold";
            this.checkBoxLabelBold.Size = new System.Drawing.Size(48, 16);
            this.checkBoxLabelBold.TabIndex = 106;
            this.checkBoxLabelBold.Text = "Bold";
            this.checkBoxLabelBold.CheckStateChanged += new System.EventHandler(this.checkBoxLabelBold_CheckStateChanged);
            // 
            // comboBoxLabelFontSize
            // 
            this.comboBoxLabelFontSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLabelFontSize.Items.AddRange(new object[] {
            "8",
            "9",
            "10",
            "11",
            "12",
            "14",
            "16",
            "18",
            "20",
            "22",
            "24",
            "26",
            "28",
            "36",
            "48",
            "72"});
            this.comboBoxLabelFontSize.Location = new System.Drawing.Point(200, 16);
            this.comboBoxLabelFontSize.Name = "comboBoxLabelFontSize";
            this.comboBoxLabelFontSize.Size = new System.Drawing.Size(48, 21);
            this.comboBoxLabelFontSize.TabIndex = 105;
            this.comboBoxLabelFontSize.SelectedIndexChanged += new System.EventHandler(this.comboBoxLabelFontSize_SelectedIndexChanged);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(120, 48);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(37, 13);
            this.label18.TabIndex = 9;
            this.label18.Text = "Colour";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(8, 24);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(0, 13);
            this.label19.TabIndex = 7;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(8, 48);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(0, 13);
            this.label20.TabIndex = 6;
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.label42);
            this.groupBox8.Controls.Add(this.textBoxLabelText);
            this.groupBox8.Location = new System.Drawing.Point(8, 56);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(264, 80);
            this.groupBox8.TabIndex = 13;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "Item";
            // 
            // label42
            // 
            this.label42.AutoSize = true;
            this.label42.Location = new System.Drawing.Point(8, 16);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(57, 13);
            this.label42.TabIndex = 27;
            this.label42.Text = "Label Text";
            // 
            // textBoxLabelText
            // 
            this.textBoxLabelText.Location = new System.Drawing.Point(72, 16);
            this.textBoxLabelText.Name = "textBoxLabelText";
            this.textBoxLabelText.Size = new System.Drawing.Size(184, 20);
            this.textBoxLabelText.TabIndex = 101;
            this.textBoxLabelText.Leave += new System.EventHandler(this.textBoxLabelText_Leave);
            // 
            // tabPageLine
            // 
            this.tabPageLine.Controls.Add(this.buttonLineCancel);
            this.tabPageLine.Controls.Add(this.label41);
            this.tabPageLine.Controls.Add(this.groupBox6);
            this.tabPageLine.Controls.Add(this.groupBox4);
            this.tabPageLine.Controls.Add(this.groupBox5);
            this.tabPageLine.Controls.Add(this.buttonLineAdd);
            this.tabPageLine.Location = new System.Drawing.Point(4, 22);
            this.tabPageLine.Name = "tabPageLine";
            this.tabPageLine.Size = new System.Drawing.Size(387, 268);
            this.tabPageLine.TabIndex = 2;
            this.tabPageLine.Text = "Line";
            this.tabPageLine.UseVisualStyleBackColor = true;
            // 
            // buttonLineCancel
            // 
            this.buttonLineCancel.Location = new System.Drawing.Point(88, 144);
            this.buttonLineCancel.Name = "buttonLineCancel";
            this.buttonLineCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonLineCancel.TabIndex = 208;
            this.buttonLineCancel.Text = "Cancel";
            this.buttonLineCancel.UseVisualStyleBackColor = true;
            this.buttonLineCancel.Click += new System.EventHandler(this.buttonLineCancel_Click);
            // 
            // label41
            // 
            this.label41.Location = new System.Drawing.Point(8, 8);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(368, 40);
            this.label41.TabIndex = 27;
            this.label41.Text = "Enter the location and size of the dive profile.  Click Add to add the log item " +
                "to the template";
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.panelLineColour);
            this.groupBox6.Controls.Add(this.label6);
            this.groupBox6.Controls.Add(this.label14);
            this.groupBox6.Controls.Add(this.label15);
            this.groupBox6.Controls.Add(this.label16);
            this.groupBox6.Controls.Add(this.comboBoxLineWidth);
            this.groupBox6.Location = new System.Drawing.Point(8, 56);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(112, 80);
            this.groupBox6.TabIndex = 17;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Details";
            // 
            // panelLineColour
            // 
            this.panelLineColour.BackColor = System.Drawing.Color.Black;
            this.panelLineColour.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelLineColour.Location = new System.Drawing.Point(56, 16);
            this.panelLineColour.Name = "panelLineColour";
            this.panelLineColour.Size = new System.Drawing.Size(48, 24);
            this.panelLineColour.TabIndex = 203;
            this.panelLineColour.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panelLineColour_MouseClick);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(8, 48);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(35, 13);
            this.label6.TabIndex = 10;
            this.label6.Text = "Width";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(8, 24);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(37, 13);
            this.label14.TabIndex = 9;
            this.label14.Text = "Colour";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(8, 24);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(0, 13);
            this.label15.TabIndex = 7;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(8, 48);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(0, 13);
            this.label16.TabIndex = 6;
            // 
            // comboBoxLineWidth
            // 
            this.comboBoxLineWidth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLineWidth.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10"});
            this.comboBoxLineWidth.Location = new System.Drawing.Point(56, 48);
            this.comboBoxLineWidth.Name = "comboBoxLineWidth";
            this.comboBoxLineWidth.Size = new System.Drawing.Size(48, 21);
            this.comboBoxLineWidth.TabIndex = 202;
            this.comboBoxLineWidth.SelectedIndexChanged += new System.EventHandler(this.comboBoxLineWidth_SelectedIndexChanged);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.label4);
            this.groupBox4.Controls.Add(this.label5);
            this.groupBox4.Controls.Add(this.textBoxLineToX);
            this.groupBox4.Controls.Add(this.textBoxLineToY);
            this.groupBox4.Location = new System.Drawing.Point(232, 56);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(96, 80);
            this.groupBox4.TabIndex = 16;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "To";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(8, 48);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(14, 13);
            this.label4.TabIndex = 14;
            this.label4.Text = "Y";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(8, 24);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(14, 13);
            this.label5.TabIndex = 13;
            this.label5.Text = "X";
            // 
            // textBoxLineToX
            // 
            this.textBoxLineToX.Location = new System.Drawing.Point(40, 24);
            this.textBoxLineToX.Name = "textBoxLineToX";
            this.textBoxLineToX.Size = new System.Drawing.Size(48, 20);
            this.textBoxLineToX.TabIndex = 205;
            this.textBoxLineToX.Leave += new System.EventHandler(this.textBoxLineToX_Leave);
            // 
            // textBoxLineToY
            // 
            this.textBoxLineToY.Location = new System.Drawing.Point(40, 48);
            this.textBoxLineToY.Name = "textBoxLineToY";
            this.textBoxLineToY.Size = new System.Drawing.Size(48, 20);
            this.textBoxLineToY.TabIndex = 206;
            this.textBoxLineToY.Leave += new System.EventHandler(this.textBoxLineToY_Leave);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.label1);
            this.groupBox5.Controls.Add(this.label13);
            this.groupBox5.Controls.Add(this.label7);
            this.groupBox5.Controls.Add(this.label8);
            this.groupBox5.Controls.Add(this.textBoxLineFromX);
            this.groupBox5.Controls.Add(this.textBoxLineFromY);
            this.groupBox5.Location = new System.Drawing.Point(128, 56);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(96, 80);
            this.groupBox5.TabIndex = 15;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "From";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 48);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(14, 13);
            this.label1.TabIndex = 10;
            this.label1.Text = "Y";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(8, 24);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(14, 13);
            this.label13.TabIndex = 9;
            this.label13.Text = "X";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(8, 24);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(0, 13);
            this.label7.TabIndex = 7;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(8, 48);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(0, 13);
            this.label8.TabIndex = 6;
            // 
            // textBoxLineFromX
            // 
            this.textBoxLineFromX.Location = new System.Drawing.Point(40, 24);
            this.textBoxLineFromX.Name = "textBoxLineFromX";
            this.textBoxLineFromX.Size = new System.Drawing.Size(48, 20);
            this.textBoxLineFromX.TabIndex = 203;
            this.textBoxLineFromX.Leave += new System.EventHandler(this.textBoxLineFromX_Leave);
            // 
            // textBoxLineFromY
            // 
            this.textBoxLineFromY.Location = new System.Drawing.Point(40, 48);
            this.textBoxLineFromY.Name = "textBoxLineFromY";
            this.textBoxLineFromY.Size = new System.Drawing.Size(48, 20);
            this.textBoxLineFromY.TabIndex = 204;
            this.textBoxLineFromY.Leave += new System.EventHandler(this.textBoxLineFromY_Leave);
            // 
            // buttonLineAdd
            // 
            this.buttonLineAdd.Location = new System.Drawing.Point(8, 144);
            this.buttonLineAdd.Name = "buttonLineAdd";
            this.buttonLineAdd.Size = new System.Drawing.Size(75, 23);
            this.buttonLineAdd.TabIndex = 207;
            this.buttonLineAdd.Text = "Add";
            this.buttonLineAdd.Click += new System.EventHandler(this.buttonLineAdd_Click);
            // 
            // tabPageImage
            // 
            this.tabPageImage.Controls.Add(this.buttonImageCancel);
            this.tabPageImage.Controls.Add(this.label43);
            this.tabPageImage.Controls.Add(this.groupBox3);
            this.tabPageImage.Controls.Add(this.groupBox2);
            this.tabPageImage.Controls.Add(this.groupBox1);
            this.tabPageImage.Controls.Add(this.buttonImageAdd);
            this.tabPageImage.Location = new System.Drawing.Point(4, 22);
            this.tabPageImage.Name = "tabPageImage";
            this.tabPageImage.Size = new System.Drawing.Size(387, 268);
            this.tabPageImage.TabIndex = 1;
            this.tabPageImage.Text = "Image";
            this.tabPageImage.UseVisualStyleBackColor = true;
            // 
            // buttonImageCancel
            // 
            this.buttonImageCancel.Location = new System.Drawing.Point(88, 232);
            this.buttonImageCancel.Name = "buttonImageCancel";
            this.buttonImageCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonImageCancel.TabIndex = 8;
            this.buttonImageCancel.Text = "Cancel";
            this.buttonImageCancel.UseVisualStyleBackColor = true;
            this.buttonImageCancel.Click += new System.EventHandler(this.buttonImageCancel_Click);
            // 
            // label43
            // 
            this.label43.Location = new System.Drawing.Point(8, 8);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(368, 40);
            this.label43.TabIndex = 27;
            this.label43.Text = "Enter the location and size of the dive profile.  Click Add to add the log item " +
                "to the template";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.buttonImageReload);
            this.groupBox3.Controls.Add(this.label44);
            this.groupBox3.Controls.Add(this.comboBoxImageList);
            this.groupBox3.Controls.Add(this.pictureBoxImage);
            this.groupBox3.Location = new System.Drawing.Point(8, 56);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(376, 80);
            this.groupBox3.TabIndex = 14;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Image Location";
            // 
            // buttonImageReload
            // 
            this.buttonImageReload.Location = new System.Drawing.Point(232, 16);
            this.buttonImageReload.Name = "buttonImageReload";
            this.buttonImageReload.Size = new System.Drawing.Size(51, 23);
            this.buttonImageReload.TabIndex = 2;
            this.buttonImageReload.Text = "Reload";
            this.buttonImageReload.UseVisualStyleBackColor = true;
            this.buttonImageReload.Click += new System.EventHandler(this.buttonImageReload_Click);
            // 
            // label44
            // 
            this.label44.Location = new System.Drawing.Point(8, 40);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(272, 32);
            this.label44.TabIndex = 28;
            this.label44.Text = "Only images located in the Templates\\Images folder  can be used. Add new images " +
                "to this folder";
            // 
            // comboBoxImageList
            // 
            this.comboBoxImageList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxImageList.FormattingEnabled = true;
            this.comboBoxImageList.Location = new System.Drawing.Point(8, 16);
            this.comboBoxImageList.Name = "comboBoxImageList";
            this.comboBoxImageList.Size = new System.Drawing.Size(216, 21);
            this.comboBoxImageList.TabIndex = 1;
            this.comboBoxImageList.SelectedIndexChanged += new System.EventHandler(this.comboBoxImageList_SelectedIndexChanged);
            // 
            // pictureBoxImage
            // 
            this.pictureBoxImage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBoxImage.Location = new System.Drawing.Point(288, 16);
            this.pictureBoxImage.Name = "pictureBoxImage";
            this.pictureBoxImage.Size = new System.Drawing.Size(76, 56);
            this.pictureBoxImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxImage.TabIndex = 5;
            this.pictureBoxImage.TabStop = false;
            this.pictureBoxImage.Visible = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label12);
            this.groupBox2.Controls.Add(this.label11);
            this.groupBox2.Controls.Add(this.textBoxImageSizeX);
            this.groupBox2.Controls.Add(this.textBoxImageSizeY);
            this.groupBox2.Location = new System.Drawing.Point(8, 144);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(96, 80);
            this.groupBox2.TabIndex = 13;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Size";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(8, 48);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(14, 13);
            this.label12.TabIndex = 10;
            this.label12.Text = "Y";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(8, 24);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(14, 13);
            this.label11.TabIndex = 9;
            this.label11.Text = "X";
            // 
            // textBoxImageSizeX
            // 
            this.textBoxImageSizeX.Location = new System.Drawing.Point(32, 24);
            this.textBoxImageSizeX.Name = "textBoxImageSizeX";
            this.textBoxImageSizeX.Size = new System.Drawing.Size(48, 20);
            this.textBoxImageSizeX.TabIndex = 3;
            this.textBoxImageSizeX.Leave += new System.EventHandler(this.textBoxImageSizeX_Leave);
            // 
            // textBoxImageSizeY
            // 
            this.textBoxImageSizeY.Location = new System.Drawing.Point(32, 48);
            this.textBoxImageSizeY.Name = "textBoxImageSizeY";
            this.textBoxImageSizeY.Size = new System.Drawing.Size(48, 20);
            this.textBoxImageSizeY.TabIndex = 4;
            this.textBoxImageSizeY.Leave += new System.EventHandler(this.textBoxImageSizeY_Leave);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.textBoxImageLocationX);
            this.groupBox1.Controls.Add(this.textBoxImageLocationY);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Location = new System.Drawing.Point(112, 144);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(96, 80);
            this.groupBox1.TabIndex = 12;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Location";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(8, 48);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(14, 13);
            this.label10.TabIndex = 9;
            this.label10.Text = "Y";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(8, 24);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(0, 13);
            this.label3.TabIndex = 7;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(0, 13);
            this.label2.TabIndex = 6;
            // 
            // textBoxImageLocationX
            // 
            this.textBoxImageLocationX.Location = new System.Drawing.Point(32, 24);
            this.textBoxImageLocationX.Name = "textBoxImageLocationX";
            this.textBoxImageLocationX.Size = new System.Drawing.Size(48, 20);
            this.textBoxImageLocationX.TabIndex = 5;
            this.textBoxImageLocationX.Leave += new System.EventHandler(this.textBoxImageLocationX_Leave);
            // 
            // textBoxImageLocationY
            // 
            this.textBoxImageLocationY.Location = new System.Drawing.Point(32, 48);
            this.textBoxImageLocationY.Name = "textBoxImageLocationY";
            this.textBoxImageLocationY.Size = new System.Drawing.Size(48, 20);
            this.textBoxImageLocationY.TabIndex = 6;
            this.textBoxImageLocationY.Leave += new System.EventHandler(this.textBoxImageLocationY_Leave);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(8, 24);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(14, 13);
            this.label9.TabIndex = 8;
            this.label9.Text = "X";
            // 
            // buttonImageAdd
            // 
            this.buttonImageAdd.Location = new System.Drawing.Point(8, 232);
            this.buttonImageAdd.Name = "buttonImageAdd";
            this.buttonImageAdd.Size = new System.Drawing.Size(75, 23);
            this.buttonImageAdd.TabIndex = 7;
            this.buttonImageAdd.Text = "Add";
            this.buttonImageAdd.Click += new System.EventHandler(this.buttonImageAdd_Click);
            // 
            // tabPageProfile
            // 
            this.tabPageProfile.BackColor = System.Drawing.Color.Transparent;
            this.tabPageProfile.Controls.Add(this.groupBox15);
            this.tabPageProfile.Controls.Add(this.groupBox13);
            this.tabPageProfile.Controls.Add(this.buttonProfileCancel);
            this.tabPageProfile.Controls.Add(this.label31);
            this.tabPageProfile.Controls.Add(this.buttonProfileAdd);
            this.tabPageProfile.Controls.Add(this.groupBox7);
            this.tabPageProfile.Controls.Add(this.groupBox11);
            this.tabPageProfile.Location = new System.Drawing.Point(4, 22);
            this.tabPageProfile.Name = "tabPageProfile";
            this.tabPageProfile.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageProfile.Size = new System.Drawing.Size(387, 268);
            this.tabPageProfile.TabIndex = 4;
            this.tabPageProfile.Text = "Profile";
            this.tabPageProfile.UseVisualStyleBackColor = true;
            // 
            // groupBox15
            // 
            this.groupBox15.Controls.Add(this.comboBoxProfileLineWidth);
            this.groupBox15.Controls.Add(this.label50);
            this.groupBox15.Controls.Add(this.panelProfileLineColour);
            this.groupBox15.Controls.Add(this.label51);
            this.groupBox15.Location = new System.Drawing.Point(128, 56);
            this.groupBox15.Name = "groupBox15";
            this.groupBox15.Size = new System.Drawing.Size(112, 80);
            this.groupBox15.TabIndex = 205;
            this.groupBox15.TabStop = false;
            this.groupBox15.Text = "Profile Line";
            // 
            // comboBoxProfileLineWidth
            // 
            this.comboBoxProfileLineWidth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxProfileLineWidth.Items.AddRange(new object[] {
            "1",
            "2",
            "3"});
            this.comboBoxProfileLineWidth.Location = new System.Drawing.Point(56, 16);
            this.comboBoxProfileLineWidth.Name = "comboBoxProfileLineWidth";
            this.comboBoxProfileLineWidth.Size = new System.Drawing.Size(48, 21);
            this.comboBoxProfileLineWidth.TabIndex = 208;
            this.comboBoxProfileLineWidth.SelectedIndexChanged += new System.EventHandler(this.comboBoxProfileLineWidth_SelectedIndexChanged);
            // 
            // label50
            // 
            this.label50.AutoSize = true;
            this.label50.Location = new System.Drawing.Point(8, 16);
            this.label50.Name = "label50";
            this.label50.Size = new System.Drawing.Size(35, 13);
            this.label50.TabIndex = 207;
            this.label50.Text = "Width";
            // 
            // panelProfileLineColour
            // 
            this.panelProfileLineColour.BackColor = System.Drawing.Color.Black;
            this.panelProfileLineColour.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelProfileLineColour.Location = new System.Drawing.Point(56, 40);
            this.panelProfileLineColour.Name = "panelProfileLineColour";
            this.panelProfileLineColour.Size = new System.Drawing.Size(48, 24);
            this.panelProfileLineColour.TabIndex = 205;
            this.panelProfileLineColour.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panelProfileLineColour_MouseClick);
            // 
            // label51
            // 
            this.label51.AutoSize = true;
            this.label51.Location = new System.Drawing.Point(8, 48);
            this.label51.Name = "label51";
            this.label51.Size = new System.Drawing.Size(37, 13);
            this.label51.TabIndex = 204;
            this.label51.Text = "Colour";
            // 
            // groupBox13
            // 
            this.groupBox13.Controls.Add(this.label48);
            this.groupBox13.Controls.Add(this.checkBoxProfileBorder);
            this.groupBox13.Controls.Add(this.panelProfileBorderColour);
            this.groupBox13.Controls.Add(this.label46);
            this.groupBox13.Location = new System.Drawing.Point(8, 56);
            this.groupBox13.Name = "groupBox13";
            this.groupBox13.Size = new System.Drawing.Size(112, 80);
            this.groupBox13.TabIndex = 204;
            this.groupBox13.TabStop = false;
            this.groupBox13.Text = "Border";
            // 
            // label48
            // 
            this.label48.AutoSize = true;
            this.label48.Location = new System.Drawing.Point(8, 16);
            this.label48.Name = "label48";
            this.label48.Size = new System.Drawing.Size(34, 13);
            this.label48.TabIndex = 207;
            this.label48.Text = "Show";
            // 
            // checkBoxProfileBorder
            // 
            this.checkBoxProfileBorder.AutoSize = true;
            this.checkBoxProfileBorder.Checked = true;
            this.checkBoxProfileBorder.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxProfileBorder.Location = new System.Drawing.Point(56, 16);
            this.checkBoxProfileBorder.Name = "checkBoxProfileBorder";
            this.checkBoxProfileBorder.Size = new System.Drawing.Size(15, 14);
            this.checkBoxProfileBorder.TabIndex = 206;
            this.checkBoxProfileBorder.UseVisualStyleBackColor = true;
            this.checkBoxProfileBorder.CheckedChanged += new System.EventHandler(this.checkBoxProfileBorder_CheckedChanged);
            // 
            // panelProfileBorderColour
            // 
            this.panelProfileBorderColour.BackColor = System.Drawing.Color.Black;
            this.panelProfileBorderColour.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelProfileBorderColour.Location = new System.Drawing.Point(56, 40);
            this.panelProfileBorderColour.Name = "panelProfileBorderColour";
            this.panelProfileBorderColour.Size = new System.Drawing.Size(48, 24);
            this.panelProfileBorderColour.TabIndex = 205;
            this.panelProfileBorderColour.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panelProfileBorderColour_MouseClick);
            // 
            // label46
            // 
            this.label46.AutoSize = true;
            this.label46.Location = new System.Drawing.Point(8, 48);
            this.label46.Name = "label46";
            this.label46.Size = new System.Drawing.Size(37, 13);
            this.label46.TabIndex = 204;
            this.label46.Text = "Colour";
            // 
            // buttonProfileCancel
            // 
            this.buttonProfileCancel.Location = new System.Drawing.Point(88, 232);
            this.buttonProfileCancel.Name = "buttonProfileCancel";
            this.buttonProfileCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonProfileCancel.TabIndex = 6;
            this.buttonProfileCancel.Text = "Cancel";
            this.buttonProfileCancel.UseVisualStyleBackColor = true;
            this.buttonProfileCancel.Click += new System.EventHandler(this.buttonProfileCancel_Click);
            // 
            // label31
            // 
            this.label31.Location = new System.Drawing.Point(8, 8);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(368, 40);
            this.label31.TabIndex = 26;
            this.label31.Text = "Enter the location and size of the dive profile.  Click Add to add the log item " +
                "to the template. Note that the size must be at least 200 x 100";
            // 
            // buttonProfileAdd
            // 
            this.buttonProfileAdd.Location = new System.Drawing.Point(8, 232);
            this.buttonProfileAdd.Name = "buttonProfileAdd";
            this.buttonProfileAdd.Size = new System.Drawing.Size(75, 23);
            this.buttonProfileAdd.TabIndex = 5;
            this.buttonProfileAdd.Text = "Add";
            this.buttonProfileAdd.Click += new System.EventHandler(this.buttonProfileAdd_Click);
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.label17);
            this.groupBox7.Controls.Add(this.label21);
            this.groupBox7.Controls.Add(this.textBoxProfileSizeX);
            this.groupBox7.Controls.Add(this.textBoxProfileSizeY);
            this.groupBox7.Location = new System.Drawing.Point(112, 144);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(96, 80);
            this.groupBox7.TabIndex = 15;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "Size";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(8, 48);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(14, 13);
            this.label17.TabIndex = 10;
            this.label17.Text = "Y";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(8, 24);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(14, 13);
            this.label21.TabIndex = 9;
            this.label21.Text = "X";
            // 
            // textBoxProfileSizeX
            // 
            this.textBoxProfileSizeX.Location = new System.Drawing.Point(32, 24);
            this.textBoxProfileSizeX.Name = "textBoxProfileSizeX";
            this.textBoxProfileSizeX.Size = new System.Drawing.Size(48, 20);
            this.textBoxProfileSizeX.TabIndex = 3;
            this.textBoxProfileSizeX.TextChanged += new System.EventHandler(this.textBoxProfileSizeX_TextChanged);
            this.textBoxProfileSizeX.Leave += new System.EventHandler(this.textBoxProfileSizeX_Leave);
            // 
            // textBoxProfileSizeY
            // 
            this.textBoxProfileSizeY.Location = new System.Drawing.Point(32, 48);
            this.textBoxProfileSizeY.Name = "textBoxProfileSizeY";
            this.textBoxProfileSizeY.Size = new System.Drawing.Size(48, 20);
            this.textBoxProfileSizeY.TabIndex = 4;
            this.textBoxProfileSizeY.Leave += new System.EventHandler(this.textBoxProfileSizeY_Leave);
            // 
            // groupBox11
            // 
            this.groupBox11.Controls.Add(this.label26);
            this.groupBox11.Controls.Add(this.label27);
            this.groupBox11.Controls.Add(this.label28);
            this.groupBox11.Controls.Add(this.textBoxProfileLocationX);
            this.groupBox11.Controls.Add(this.textBoxProfileLocationY);
            this.groupBox11.Controls.Add(this.label29);
            this.groupBox11.Location = new System.Drawing.Point(8, 144);
            this.groupBox11.Name = "groupBox11";
            this.groupBox11.Size = new System.Drawing.Size(96, 80);
            this.groupBox11.TabIndex = 14;
            this.groupBox11.TabStop = false;
            this.groupBox11.Text = "Location";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(8, 48);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(14, 13);
            this.label26.TabIndex = 9;
            this.label26.Text = "Y";
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(8, 24);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(0, 13);
            this.label27.TabIndex = 7;
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(8, 48);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(0, 13);
            this.label28.TabIndex = 6;
            // 
            // textBoxProfileLocationX
            // 
            this.textBoxProfileLocationX.Location = new System.Drawing.Point(32, 24);
            this.textBoxProfileLocationX.Name = "textBoxProfileLocationX";
            this.textBoxProfileLocationX.Size = new System.Drawing.Size(48, 20);
            this.textBoxProfileLocationX.TabIndex = 1;
            this.textBoxProfileLocationX.Leave += new System.EventHandler(this.textBoxProfileLocationX_Leave);
            // 
            // textBoxProfileLocationY
            // 
            this.textBoxProfileLocationY.Location = new System.Drawing.Point(32, 48);
            this.textBoxProfileLocationY.Name = "textBoxProfileLocationY";
            this.textBoxProfileLocationY.Size = new System.Drawing.Size(48, 20);
            this.textBoxProfileLocationY.TabIndex = 2;
            this.textBoxProfileLocationY.Leave += new System.EventHandler(this.textBoxProfileLocationY_Leave);
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(8, 24);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(14, 13);
            this.label29.TabIndex = 8;
            this.label29.Text = "X";
            // 
            // tabPageLogItem
            // 
            this.tabPageLogItem.BackColor = System.Drawing.Color.Transparent;
            this.tabPageLogItem.Controls.Add(this.buttonLogItemCancel);
            this.tabPageLogItem.Controls.Add(this.label38);
            this.tabPageLogItem.Controls.Add(this.buttonLogItemAdd);
            this.tabPageLogItem.Controls.Add(this.groupBox12);
            this.tabPageLogItem.Controls.Add(this.groupBoxFontLog);
            this.tabPageLogItem.Controls.Add(this.groupBox14);
            this.tabPageLogItem.Location = new System.Drawing.Point(4, 22);
            this.tabPageLogItem.Name = "tabPageLogItem";
            this.tabPageLogItem.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageLogItem.Size = new System.Drawing.Size(387, 268);
            this.tabPageLogItem.TabIndex = 5;
            this.tabPageLogItem.Text = "Log Item";
            this.tabPageLogItem.UseVisualStyleBackColor = true;
            // 
            // buttonLogItemCancel
            // 
            this.buttonLogItemCancel.Location = new System.Drawing.Point(88, 232);
            this.buttonLogItemCancel.Name = "buttonLogItemCancel";
            this.buttonLogItemCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonLogItemCancel.TabIndex = 9;
            this.buttonLogItemCancel.Text = "Cancel";
            this.buttonLogItemCancel.UseVisualStyleBackColor = true;
            this.buttonLogItemCancel.Click += new System.EventHandler(this.buttonLogItemCancel_Click);
            // 
            // label38
            // 
            this.label38.Location = new System.Drawing.Point(8, 8);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(368, 40);
            this.label38.TabIndex = 25;
            this.label38.Text = "Select the log item you wan to add to the print template, select the location yo" +
                "u want the item placed at and select the font details.  Click Add to add the log" +
                " item to the template";
            // 
            // buttonLogItemAdd
            // 
            this.buttonLogItemAdd.Location = new System.Drawing.Point(8, 232);
            this.buttonLogItemAdd.Name = "buttonLogItemAdd";
            this.buttonLogItemAdd.Size = new System.Drawing.Size(75, 23);
            this.buttonLogItemAdd.TabIndex = 8;
            this.buttonLogItemAdd.Text = "Add";
            this.buttonLogItemAdd.Click += new System.EventHandler(this.buttonLogItemAdd_Click);
            // 
            // groupBox12
            // 
            this.groupBox12.Controls.Add(this.label30);
            this.groupBox12.Controls.Add(this.label32);
            this.groupBox12.Controls.Add(this.label33);
            this.groupBox12.Controls.Add(this.textBoxLogItemLocationX);
            this.groupBox12.Controls.Add(this.textBoxLogItemLocationY);
            this.groupBox12.Controls.Add(this.label34);
            this.groupBox12.Location = new System.Drawing.Point(280, 56);
            this.groupBox12.Name = "groupBox12";
            this.groupBox12.Size = new System.Drawing.Size(96, 80);
            this.groupBox12.TabIndex = 23;
            this.groupBox12.TabStop = false;
            this.groupBox12.Text = "Location";
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(8, 48);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(14, 13);
            this.label30.TabIndex = 9;
            this.label30.Text = "Y";
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(8, 24);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(0, 13);
            this.label32.TabIndex = 7;
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(8, 48);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(0, 13);
            this.label33.TabIndex = 6;
            // 
            // textBoxLogItemLocationX
            // 
            this.textBoxLogItemLocationX.Location = new System.Drawing.Point(32, 24);
            this.textBoxLogItemLocationX.Name = "textBoxLogItemLocationX";
            this.textBoxLogItemLocationX.Size = new System.Drawing.Size(48, 20);
            this.textBoxLogItemLocationX.TabIndex = 1;
            this.textBoxLogItemLocationX.Leave += new System.EventHandler(this.textBoxLogItemLocationX_Leave);
            // 
            // textBoxLogItemLocationY
            // 
            this.textBoxLogItemLocationY.Location = new System.Drawing.Point(32, 48);
            this.textBoxLogItemLocationY.Name = "textBoxLogItemLocationY";
            this.textBoxLogItemLocationY.Size = new System.Drawing.Size(48, 20);
            this.textBoxLogItemLocationY.TabIndex = 2;
            this.textBoxLogItemLocationY.Leave += new System.EventHandler(this.textBoxLogItemLocationY_Leave);
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(8, 24);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(14, 13);
            this.label34.TabIndex = 8;
            this.label34.Text = "X";
            // 
            // groupBoxFontLog
            // 
            this.groupBoxFontLog.Controls.Add(this.panelLogItemFontColour);
            this.groupBoxFontLog.Controls.Add(this.checkBoxLogItemFontItalic);
            this.groupBoxFontLog.Controls.Add(this.checkBoxLogItemFontBold);
            this.groupBoxFontLog.Controls.Add(this.comboBoxLogItemFontSize);
            this.groupBoxFontLog.Controls.Add(this.label35);
            this.groupBoxFontLog.Controls.Add(this.label36);
            this.groupBoxFontLog.Controls.Add(this.label37);
            this.groupBoxFontLog.Location = new System.Drawing.Point(8, 144);
            this.groupBoxFontLog.Name = "groupBoxFontLog";
            this.groupBoxFontLog.Size = new System.Drawing.Size(256, 80);
            this.groupBoxFontLog.TabIndex = 22;
            this.groupBoxFontLog.TabStop = false;
            this.groupBoxFontLog.Text = "Font";
            // 
            // panelLogItemFontColour
            // 
            this.panelLogItemFontColour.BackColor = System.Drawing.Color.Black;
            this.panelLogItemFontColour.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelLogItemFontColour.Location = new System.Drawing.Point(168, 48);
            this.panelLogItemFontColour.Name = "panelLogItemFontColour";
            this.panelLogItemFontColour.Size = new System.Drawing.Size(48, 24);
            this.panelLogItemFontColour.TabIndex = 204;
            this.panelLogItemFontColour.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panelLogItemFontColour_MouseClick);
            // 
            // checkBoxLogItemFontItalic
            // 
            this.checkBoxLogItemFontItalic.Location = new System.Drawing.Point(64, 48);
            this.checkBoxLogItemFontItalic.Name = "checkBoxLogItemFontItalic";
            this.checkBoxLogItemFontItalic.Size = new System.Drawing.Size(48, 16);
            this.checkBoxLogItemFontItalic.TabIndex = 6;
            this.checkBoxLogItemFontItalic.Text = "Italic";
            this.checkBoxLogItemFontItalic.CheckedChanged += new System.EventHandler(this.checkBoxLogItemFontItalic_CheckedChanged);
            // 
            // checkBoxLogItemFontBold
            // 
            this.checkBoxLogItemFontBold.Location = new System.Drawing.Point(8, 48);
            this.checkBoxLogItemFontBold.Name = "checkBoxLogItemFontBold";
            this.checkBoxLogItemFontBold.Size = new System.Drawing.Size(48, 16);
            this.checkBoxLogItemFontBold.TabIndex = 5;
            this.checkBoxLogItemFontBold.Text = "Bold";
            this.checkBoxLogItemFontBold.CheckedChanged += new System.EventHandler(this.checkBoxLogItemFontBold_CheckedChanged);
            // 
            // comboBoxLogItemFontSize
            // 
            this.comboBoxLogItemFontSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLogItemFontSize.Items.AddRange(new object[] {
            "8",
            "9",
            "10",
            "11",
            "12",
            "14",
            "16",
            "18",
            "20",
            "22",
            "24",
            "26",
            "28",
            "36",
            "48",
            "72"});
            this.comboBoxLogItemFontSize.Location = new System.Drawing.Point(200, 16);
            this.comboBoxLogItemFontSize.Name = "comboBoxLogItemFontSize";
            this.comboBoxLogItemFontSize.Size = new System.Drawing.Size(48, 21);
            this.comboBoxLogItemFontSize.TabIndex = 4;
            this.comboBoxLogItemFontSize.SelectedIndexChanged += new System.EventHandler(this.comboBoxLogItemFontSize_SelectedIndexChanged);
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(120, 48);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(37, 13);
            this.label35.TabIndex = 9;
            this.label35.Text = "Colour";
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Location = new System.Drawing.Point(8, 24);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(0, 13);
            this.label36.TabIndex = 7;
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Location = new System.Drawing.Point(8, 48);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(0, 13);
            this.label37.TabIndex = 6;
            // 
            // groupBox14
            // 
            this.groupBox14.Controls.Add(this.labelLogItemDescription);
            this.groupBox14.Controls.Add(this.label39);
            this.groupBox14.Controls.Add(this.comboBoxLogItem);
            this.groupBox14.Location = new System.Drawing.Point(8, 56);
            this.groupBox14.Name = "groupBox14";
            this.groupBox14.Size = new System.Drawing.Size(264, 80);
            this.groupBox14.TabIndex = 21;
            this.groupBox14.TabStop = false;
            this.groupBox14.Text = "Item";
            // 
            // labelLogItemDescription
            // 
            this.labelLogItemDescription.Location = new System.Drawing.Point(8, 48);
            this.labelLogItemDescription.Name = "labelLogItemDescription";
            this.labelLogItemDescription.Size = new System.Drawing.Size(240, 24);
            this.labelLogItemDescription.TabIndex = 27;
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Location = new System.Drawing.Point(8, 16);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(48, 13);
            this.label39.TabIndex = 26;
            this.label39.Text = "Log Item";
            // 
            // comboBoxLogItem
            // 
            this.comboBoxLogItem.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLogItem.Location = new System.Drawing.Point(64, 16);
            this.comboBoxLogItem.Name = "comboBoxLogItem";
            this.comboBoxLogItem.Size = new System.Drawing.Size(192, 21);
            this.comboBoxLogItem.TabIndex = 1;
            this.comboBoxLogItem.SelectedIndexChanged += new System.EventHandler(this.comboBoxLogItem_SelectedIndexChanged);
            // 
            // tabPagePage
            // 
            this.tabPagePage.Controls.Add(this.groupBox10);
            this.tabPagePage.Controls.Add(this.label45);
            this.tabPagePage.Controls.Add(this.groupBoxPageOrientation);
            this.tabPagePage.Location = new System.Drawing.Point(4, 22);
            this.tabPagePage.Name = "tabPagePage";
            this.tabPagePage.Size = new System.Drawing.Size(387, 268);
            this.tabPagePage.TabIndex = 3;
            this.tabPagePage.Text = "Page";
            this.tabPagePage.UseVisualStyleBackColor = true;
            // 
            // groupBox10
            // 
            this.groupBox10.Controls.Add(this.labelPaperMarginBottom);
            this.groupBox10.Controls.Add(this.label54);
            this.groupBox10.Controls.Add(this.labelPaperMarginLeft);
            this.groupBox10.Controls.Add(this.label49);
            this.groupBox10.Controls.Add(this.labelPaperMarginTop);
            this.groupBox10.Controls.Add(this.labelPaperMarginRight);
            this.groupBox10.Controls.Add(this.label52);
            this.groupBox10.Controls.Add(this.label53);
            this.groupBox10.Controls.Add(this.labelPaperType);
            this.groupBox10.Controls.Add(this.label47);
            this.groupBox10.Controls.Add(this.labelWidth);
            this.groupBox10.Controls.Add(this.labelHeight);
            this.groupBox10.Controls.Add(this.labelHeightLabel);
            this.groupBox10.Controls.Add(this.labelWidthlabel);
            this.groupBox10.Location = new System.Drawing.Point(8, 144);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Size = new System.Drawing.Size(368, 112);
            this.groupBox10.TabIndex = 27;
            this.groupBox10.TabStop = false;
            this.groupBox10.Text = "Size";
            // 
            // labelPaperMarginBottom
            // 
            this.labelPaperMarginBottom.AutoSize = true;
            this.labelPaperMarginBottom.Location = new System.Drawing.Point(280, 88);
            this.labelPaperMarginBottom.Name = "labelPaperMarginBottom";
            this.labelPaperMarginBottom.Size = new System.Drawing.Size(56, 13);
            this.labelPaperMarginBottom.TabIndex = 13;
            this.labelPaperMarginBottom.Text = "[MARGIN]";
            // 
            // label54
            // 
            this.label54.AutoSize = true;
            this.label54.Location = new System.Drawing.Point(200, 88);
            this.label54.Name = "label54";
            this.label54.Size = new System.Drawing.Size(78, 13);
            this.label54.TabIndex = 12;
            this.label54.Text = "Margin Bottom:";
            // 
            // labelPaperMarginLeft
            // 
            this.labelPaperMarginLeft.AutoSize = true;
            this.labelPaperMarginLeft.Location = new System.Drawing.Point(280, 16);
            this.labelPaperMarginLeft.Name = "labelPaperMarginLeft";
            this.labelPaperMarginLeft.Size = new System.Drawing.Size(56, 13);
            this.labelPaperMarginLeft.TabIndex = 11;
            this.labelPaperMarginLeft.Text = "[MARGIN]";
            // 
            // label49
            // 
            this.label49.AutoSize = true;
            this.label49.Location = new System.Drawing.Point(200, 16);
            this.label49.Name = "label49";
            this.label49.Size = new System.Drawing.Size(63, 13);
            this.label49.TabIndex = 10;
            this.label49.Text = "Margin Left:";
            // 
            // labelPaperMarginTop
            // 
            this.labelPaperMarginTop.AutoSize = true;
            this.labelPaperMarginTop.Location = new System.Drawing.Point(280, 64);
            this.labelPaperMarginTop.Name = "labelPaperMarginTop";
            this.labelPaperMarginTop.Size = new System.Drawing.Size(56, 13);
            this.labelPaperMarginTop.TabIndex = 9;
            this.labelPaperMarginTop.Text = "[MARGIN]";
            // 
            // labelPaperMarginRight
            // 
            this.labelPaperMarginRight.AutoSize = true;
            this.labelPaperMarginRight.Location = new System.Drawing.Point(280, 40);
            this.labelPaperMarginRight.Name = "labelPaperMarginRight";
            this.labelPaperMarginRight.Size = new System.Drawing.Size(56, 13);
            this.labelPaperMarginRight.TabIndex = 8;
            this.labelPaperMarginRight.Text = "[MARGIN]";
            // 
            // label52
            // 
            this.label52.AutoSize = true;
            this.label52.Location = new System.Drawing.Point(200, 40);
            this.label52.Name = "label52";
            this.label52.Size = new System.Drawing.Size(70, 13);
            this.label52.TabIndex = 7;
            this.label52.Text = "Margin Right:";
            // 
            // label53
            // 
            this.label53.AutoSize = true;
            this.label53.Location = new System.Drawing.Point(200, 64);
            this.label53.Name = "label53";
            this.label53.Size = new System.Drawing.Size(64, 13);
            this.label53.TabIndex = 6;
            this.label53.Text = "Margin Top:";
            // 
            // labelPaperType
            // 
            this.labelPaperType.AutoSize = true;
            this.labelPaperType.Location = new System.Drawing.Point(72, 16);
            this.labelPaperType.Name = "labelPaperType";
            this.labelPaperType.Size = new System.Drawing.Size(77, 13);
            this.labelPaperType.TabIndex = 5;
            this.labelPaperType.Text = "[PAPERTYPE]";
            // 
            // label47
            // 
            this.label47.AutoSize = true;
            this.label47.Location = new System.Drawing.Point(8, 16);
            this.label47.Name = "label47";
            this.label47.Size = new System.Drawing.Size(65, 13);
            this.label47.TabIndex = 4;
            this.label47.Text = "Paper Type:";
            // 
            // labelWidth
            // 
            this.labelWidth.AutoSize = true;
            this.labelWidth.Location = new System.Drawing.Point(72, 64);
            this.labelWidth.Name = "labelWidth";
            this.labelWidth.Size = new System.Drawing.Size(50, 13);
            this.labelWidth.TabIndex = 3;
            this.labelWidth.Text = "[WIDTH]";
            // 
            // labelHeight
            // 
            this.labelHeight.AutoSize = true;
            this.labelHeight.Location = new System.Drawing.Point(72, 40);
            this.labelHeight.Name = "labelHeight";
            this.labelHeight.Size = new System.Drawing.Size(54, 13);
            this.labelHeight.TabIndex = 2;
            this.labelHeight.Text = "[HEIGHT]";
            // 
            // labelHeightLabel
            // 
            this.labelHeightLabel.AutoSize = true;
            this.labelHeightLabel.Location = new System.Drawing.Point(8, 40);
            this.labelHeightLabel.Name = "labelHeightLabel";
            this.labelHeightLabel.Size = new System.Drawing.Size(41, 13);
            this.labelHeightLabel.TabIndex = 1;
            this.labelHeightLabel.Text = "Height:";
            // 
            // labelWidthlabel
            // 
            this.labelWidthlabel.AutoSize = true;
            this.labelWidthlabel.Location = new System.Drawing.Point(8, 64);
            this.labelWidthlabel.Name = "labelWidthlabel";
            this.labelWidthlabel.Size = new System.Drawing.Size(38, 13);
            this.labelWidthlabel.TabIndex = 0;
            this.labelWidthlabel.Text = "Width:";
            // 
            // label45
            // 
            this.label45.Location = new System.Drawing.Point(8, 8);
            this.label45.Name = "label45";
            this.label45.Size = new System.Drawing.Size(368, 24);
            this.label45.TabIndex = 26;
            this.label45.Text = "Select the page orientation you want to print you dive log to. ";
            // 
            // groupBoxPageOrientation
            // 
            this.groupBoxPageOrientation.Controls.Add(this.pictureBox2);
            this.groupBoxPageOrientation.Controls.Add(this.pictureBox1);
            this.groupBoxPageOrientation.Controls.Add(this.radioButtonOrientationLandscape);
            this.groupBoxPageOrientation.Controls.Add(this.radioButtonOrientationPortrait);
            this.groupBoxPageOrientation.Location = new System.Drawing.Point(8, 40);
            this.groupBoxPageOrientation.Name = "groupBoxPageOrientation";
            this.groupBoxPageOrientation.Size = new System.Drawing.Size(368, 96);
            this.groupBoxPageOrientation.TabIndex = 0;
            this.groupBoxPageOrientation.TabStop = false;
            this.groupBoxPageOrientation.Text = "Orientation";
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new System.Drawing.Point(96, 16);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(24, 24);
            this.pictureBox2.TabIndex = 3;
            this.pictureBox2.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(96, 56);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(24, 24);
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            // 
            // radioButtonOrientationLandscape
            // 
            this.radioButtonOrientationLandscape.Location = new System.Drawing.Point(8, 56);
            this.radioButtonOrientationLandscape.Name = "radioButtonOrientationLandscape";
            this.radioButtonOrientationLandscape.Size = new System.Drawing.Size(88, 24);
            this.radioButtonOrientationLandscape.TabIndex = 1;
            this.radioButtonOrientationLandscape.Text = "Landscape";
            this.radioButtonOrientationLandscape.Click += new System.EventHandler(this.radioButtonOrientationLandscape_Click);
            // 
            // radioButtonOrientationPortrait
            // 
            this.radioButtonOrientationPortrait.Checked = true;
            this.radioButtonOrientationPortrait.Location = new System.Drawing.Point(8, 16);
            this.radioButtonOrientationPortrait.Name = "radioButtonOrientationPortrait";
            this.radioButtonOrientationPortrait.Size = new System.Drawing.Size(72, 24);
            this.radioButtonOrientationPortrait.TabIndex = 0;
            this.radioButtonOrientationPortrait.TabStop = true;
            this.radioButtonOrientationPortrait.Text = "Portrait";
            this.radioButtonOrientationPortrait.Click += new System.EventHandler(this.radioButtonOrientationPortrait_Click);
            // 
            // buttonPreview
            // 
            this.buttonPreview.Location = new System.Drawing.Point(328, 8);
            this.buttonPreview.Name = "buttonPreview";
            this.buttonPreview.Size = new System.Drawing.Size(56, 23);
            this.buttonPreview.TabIndex = 0;
            this.buttonPreview.Text = "Preview";
            this.buttonPreview.UseVisualStyleBackColor = true;
            this.buttonPreview.Click += new System.EventHandler(this.buttonPreview_Click);
            // 
            // buttonUp
            // 
            this.buttonUp.Location = new System.Drawing.Point(328, 40);
            this.buttonUp.Name = "buttonUp";
            this.buttonUp.Size = new System.Drawing.Size(56, 23);
            this.buttonUp.TabIndex = 6;
            this.buttonUp.Text = "Up";
            this.buttonUp.Click += new System.EventHandler(this.buttonUp_Click);
            // 
            // buttonDown
            // 
            this.buttonDown.Location = new System.Drawing.Point(328, 72);
            this.buttonDown.Name = "buttonDown";
            this.buttonDown.Size = new System.Drawing.Size(56, 23);
            this.buttonDown.TabIndex = 5;
            this.buttonDown.Text = "Down";
            this.buttonDown.Click += new System.EventHandler(this.buttonDown_Click);
            // 
            // listViewPrintItems
            // 
            this.listViewPrintItems.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderType,
            this.columnHeaderDetails,
            this.columnHeaderX,
            this.columnHeaderY});
            this.listViewPrintItems.ContextMenuStrip = this.contextMenuStrip1;
            this.listViewPrintItems.Dock = System.Windows.Forms.DockStyle.Left;
            this.listViewPrintItems.FullRowSelect = true;
            this.listViewPrintItems.Location = new System.Drawing.Point(0, 0);
            this.listViewPrintItems.Margin = new System.Windows.Forms.Padding(6, 3, 3, 3);
            this.listViewPrintItems.MultiSelect = false;
            this.listViewPrintItems.Name = "listViewPrintItems";
            this.listViewPrintItems.Size = new System.Drawing.Size(320, 248);
            this.listViewPrintItems.TabIndex = 3;
            this.listViewPrintItems.UseCompatibleStateImageBehavior = false;
            this.listViewPrintItems.View = System.Windows.Forms.View.Details;
            this.listViewPrintItems.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listViewPrintItems_MouseDoubleClick);
            // 
            // columnHeaderType
            // 
            this.columnHeaderType.Text = "Type";
            // 
            // columnHeaderDetails
            // 
            this.columnHeaderDetails.Text = "Details";
            this.columnHeaderDetails.Width = 93;
            // 
            // columnHeaderX
            // 
            this.columnHeaderX.Text = "X";
            // 
            // columnHeaderY
            // 
            this.columnHeaderY.Text = "Y";
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editToolStripMenuItem,
            this.deleteToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(108, 48);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.editToolStripMenuItem.Text = "Edit";
            this.editToolStripMenuItem.Click += new System.EventHandler(this.editToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // printPreviewControl2
            // 
            this.printPreviewControl2.ContextMenuStrip = this.contextMenuStripPreview;
            this.printPreviewControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.printPreviewControl2.Location = new System.Drawing.Point(0, 0);
            this.printPreviewControl2.Name = "printPreviewControl2";
            this.printPreviewControl2.Size = new System.Drawing.Size(480, 546);
            this.printPreviewControl2.TabIndex = 0;
            this.printPreviewControl2.Click += new System.EventHandler(this.printPreviewControl2_Click);
            // 
            // contextMenuStripPreview
            // 
            this.contextMenuStripPreview.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.refreshToolStripMenuItem,
            this.zoomToolStripMenuItem});
            this.contextMenuStripPreview.Name = "contextMenuStripPreview";
            this.contextMenuStripPreview.Size = new System.Drawing.Size(114, 48);
            // 
            // refreshToolStripMenuItem
            // 
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            this.refreshToolStripMenuItem.Size = new System.Drawing.Size(113, 22);
            this.refreshToolStripMenuItem.Text = "Refresh";
            this.refreshToolStripMenuItem.Click += new System.EventHandler(this.refreshToolStripMenuItem_Click);
            // 
            // zoomToolStripMenuItem
            // 
            this.zoomToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemZoom25,
            this.toolStripMenuItemZoom50,
            this.toolStripMenuItemZoom100,
            this.toolStripMenuItemZoom200});
            this.zoomToolStripMenuItem.Name = "zoomToolStripMenuItem";
            this.zoomToolStripMenuItem.Size = new System.Drawing.Size(113, 22);
            this.zoomToolStripMenuItem.Text = "Zoom";
            // 
            // toolStripMenuItemZoom25
            // 
            this.toolStripMenuItemZoom25.Name = "toolStripMenuItemZoom25";
            this.toolStripMenuItemZoom25.Size = new System.Drawing.Size(102, 22);
            this.toolStripMenuItemZoom25.Text = "25%";
            this.toolStripMenuItemZoom25.Click += new System.EventHandler(this.toolStripMenuItemZoom25_Click);
            // 
            // toolStripMenuItemZoom50
            // 
            this.toolStripMenuItemZoom50.Name = "toolStripMenuItemZoom50";
            this.toolStripMenuItemZoom50.Size = new System.Drawing.Size(102, 22);
            this.toolStripMenuItemZoom50.Text = "50%";
            this.toolStripMenuItemZoom50.Click += new System.EventHandler(this.toolStripMenuItemZoom50_Click);
            // 
            // toolStripMenuItemZoom100
            // 
            this.toolStripMenuItemZoom100.Name = "toolStripMenuItemZoom100";
            this.toolStripMenuItemZoom100.Size = new System.Drawing.Size(102, 22);
            this.toolStripMenuItemZoom100.Text = "100%";
            this.toolStripMenuItemZoom100.Click += new System.EventHandler(this.toolStripMenuItemZoom100_Click);
            // 
            // toolStripMenuItemZoom200
            // 
            this.toolStripMenuItemZoom200.Name = "toolStripMenuItemZoom200";
            this.toolStripMenuItemZoom200.Size = new System.Drawing.Size(102, 22);
            this.toolStripMenuItemZoom200.Text = "200%";
            this.toolStripMenuItemZoom200.Click += new System.EventHandler(this.toolStripMenuItemZoom200_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(879, 24);
            this.menuStrip1.TabIndex = 20;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripMenuItem,
            this.openToolStripMenuItem,
            this.toolStripMenuItem1,
            this.saveToolStripMenuItem,
            this.toolStripMenuItem2,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // newToolStripMenuItem
            // 
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            this.newToolStripMenuItem.Size = new System.Drawing.Size(103, 22);
            this.newToolStripMenuItem.Text = "&New";
            this.newToolStripMenuItem.Click += new System.EventHandler(this.newToolStripMenuItem_Click);
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new System.Drawing.Size(103, 22);
            this.openToolStripMenuItem.Text = "&Open";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(100, 6);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(103, 22);
            this.saveToolStripMenuItem.Text = "&Save";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(100, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(103, 22);
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // printDocument1
            // 
            this.printDocument1.OriginAtMargins = true;
            this.printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
            // 
            // printPreviewDialog1
            // 
            this.printPreviewDialog1.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this.printPreviewDialog1.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this.printPreviewDialog1.ClientSize = new System.Drawing.Size(400, 300);
            this.printPreviewDialog1.Enabled = true;
            this.printPreviewDialog1.Icon = ((System.Drawing.Icon)(resources.GetObject("printPreviewDialog1.Icon")));
            this.printPreviewDialog1.Name = "printPreviewDialog1";
            this.printPreviewDialog1.Visible = false;
            // 
            // FormTemplateBuilder
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(879, 570);
            this.Controls.Add(this.splitContainer2);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "FormTemplateBuilder";
            this.Text = "Dive Assistant - Template Builder";
            this.Load += new System.EventHandler(this.FormTemplateBuilder_Load);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.tabControlPrintItems.ResumeLayout(false);
            this.tabPageLabel.ResumeLayout(false);
            this.groupBox9.ResumeLayout(false);
            this.groupBox9.PerformLayout();
            this.groupBoxFont.ResumeLayout(false);
            this.groupBoxFont.PerformLayout();
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.tabPageLine.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.tabPageImage.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxImage)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabPageProfile.ResumeLayout(false);
            this.groupBox15.ResumeLayout(false);
            this.groupBox15.PerformLayout();
            this.groupBox13.ResumeLayout(false);
            this.groupBox13.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.groupBox11.ResumeLayout(false);
            this.groupBox11.PerformLayout();
            this.tabPageLogItem.ResumeLayout(false);
            this.groupBox12.ResumeLayout(false);
            this.groupBox12.PerformLayout();
            this.groupBoxFontLog.ResumeLayout(false);
            this.groupBoxFontLog.PerformLayout();
            this.groupBox14.ResumeLayout(false);
            this.groupBox14.PerformLayout();
            this.tabPagePage.ResumeLayout(false);
            this.groupBox10.ResumeLayout(false);
            this.groupBox10.PerformLayout();
            this.groupBoxPageOrientation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.contextMenuStripPreview.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Prepares the form after its controls exist. It fills the log item and image lists, adds
        /// the two font pickers, records the starting tab, and draws a first preview of the empty
        /// template.
        /// </summary>
        private void FormTemplateBuilder_Load(object sender, System.EventArgs e)
        {
            
            // populate the list of log items
            PopulateLogItems();
            // populate the image list
            ReloadImageList();

            // The label font picker is placed at the top-left of the Font group box, where the
            // designer left room next to the size combo.
            m_fontCombo = new CG.FontCombo.CGFontCombo();
            m_fontCombo.Location = new System.Drawing.Point(8, 16);
            m_fontCombo.Visible = true;
            m_fontCombo.TabIndex = 105;
            m_fontCombo.Size = new System.Drawing.Size(184, 21);
            groupBoxFont.Controls.Add(m_fontCombo);
            
            // The log item font picker gets the same position inside the log item Font group box.
            m_fontComboLog = new CG.FontCombo.CGFontCombo();
            m_fontComboLog.TabIndex = 3;
            m_fontComboLog.Location = new System.Drawing.Point(8, 16);
            m_fontComboLog.Visible = true;
            m_fontComboLog.Size = new System.Drawing.Size(184, 21);
            this.groupBoxFontLog.Controls.Add(m_fontComboLog);
            
            // The tab control starts on index 0, the Label tab, so the Selecting handler compares
            // the first tab change against that tab.
            selectedTabPage = this.tabPageLabel;

            // Selecting the first entry gives the Line tab a default width of "1". It also raises
            // comboBoxLineWidth_SelectedIndexChanged, which sets isDirty.
            comboBoxLineWidth.SelectedIndex = 0;

            // Clears the dirty flag raised while the form was being set up: the width selection
            // above and the log item combo's data binding both run change handlers. Without this,
            // the first tab change would prompt about edits the user never made.
            isDirty = false;
           
            // draw a preview of the page
            PrintPreview();
        }


        #region Populate Methods

        /// <summary>
        /// Method to populate the list of log items and descriptions
        /// </summary>
        private void PopulateLogItems()
        {
            // populate the list to bind
            textItems = new ArrayList();
            // Each entry pairs the name shown in the combo with the description shown under it.
            // The drawing code compares the saved item text against some of these names:
            // "Signature" and "Comments" get fixed-size boxes, and names containing "Conditions"
            // or "Exposure" get a checkbox.
            textItems.Add(new ComboBoxItem("ABT", "Actual Bottom Time"));
            textItems.Add(new ComboBoxItem("Bottom Time", "The bottom time for your dive format {HH:MM}"));
            textItems.Add(new ComboBoxItem("Buddy", "The dive buddy for the dive"));
            textItems.Add(new ComboBoxItem("Buddy Type", "The type of buddy, buddy, instructor or dive master"));
            textItems.Add(new ComboBoxItem("Comments", "The dive comments (size 465x250)"));
            textItems.Add(new ComboBoxItem("Conditions Fresh", "Dive Conditions - Fresh water"));
            textItems.Add(new ComboBoxItem("Conditions Salt", "Dive Conditions - Salt water"));
            textItems.Add(new ComboBoxItem("Conditions Shore", "Dive Conditions - Shore dive"));
            textItems.Add(new ComboBoxItem("Conditions Boat", "Dive Conditions - Boat dive"));
            textItems.Add(new ComboBoxItem("Conditions Waves", "Dive Conditions - Waves"));
            textItems.Add(new ComboBoxItem("Conditions Current", "Dive Conditions - Current dive"));
            textItems.Add(new ComboBoxItem("Conditions Surf", "Dive Conditions - Surf dive"));
            textItems.Add(new ComboBoxItem("Conditions Surge", "Dive Conditions - Surge dive"));
            textItems.Add(new ComboBoxItem("Date", "The dive date: format {dd-mmm-yyyy}"));
            textItems.Add(new ComboBoxItem("Depth", "The depth of the dive"));
            textItems.Add(new ComboBoxItem("Dive Number", "The dive number as specified i the log"));
            textItems.Add(new ComboBoxItem("Dive Rating", "The dive rating from 1 to 10"));
            textItems.Add(new ComboBoxItem("Dive Site", "The name of the dive site"));
            textItems.Add(new ComboBoxItem("Exposure None", "The weights used in the dive"));
            textItems.Add(new ComboBoxItem("Exposure Shorty", "Exposure shorty"));
            textItems.Add(new ComboBoxItem("Exposure Wet Suit", "Exposure wet suit"));
            textItems.Add(new ComboBoxItem("Exposure Semi Dry", "Exposure semi dry suit"));
            textItems.Add(new ComboBoxItem("Exposure Dry Suit", "Exposure dry suit"));
            textItems.Add(new ComboBoxItem("Exposure Gloves", "Exposure gloves"));
            textItems.Add(new ComboBoxItem("Exposure Boots", "Exposure boots"));
            textItems.Add(new ComboBoxItem("Exposure Hood", "Exposure hood"));
            textItems.Add(new ComboBoxItem("Location", "The location of the dive site"));
            textItems.Add(new ComboBoxItem("Operator", "The name of the dive operator"));
            textItems.Add(new ComboBoxItem("Operator Rating", "The rating given to the operator, from 1 to 10"));
            textItems.Add(new ComboBoxItem("Pressure Start", "The air pressure at the start of the dive"));
            textItems.Add(new ComboBoxItem("Pressure End", "The air pressure at the end of the dive"));
            textItems.Add(new ComboBoxItem("Pressure Group In", "The pressure group at the start of the dive"));
            textItems.Add(new ComboBoxItem("Pressure Group Out", "The pressure group at the end of the dive"));
            textItems.Add(new ComboBoxItem("RNT", "Residual Nitrogen Time"));
            textItems.Add(new ComboBoxItem("Safety Stop", "Checkbox indicating if there was a safety stop"));
            textItems.Add(new ComboBoxItem("Signature", "The dive buddy's signature (size 345x100)"));
            textItems.Add(new ComboBoxItem("Surface Interval", "Surface interval from the previous dive to the current dive"));
            textItems.Add(new ComboBoxItem("Time In", "Time the dive started, format {HH:MM}"));
            textItems.Add(new ComboBoxItem("Time Out", "Time the dive ended, format {HH:MM}"));
            textItems.Add(new ComboBoxItem("Temperature Air", "The temperature in the air"));
            textItems.Add(new ComboBoxItem("Temperature Surface", "The temperature at the surface"));
            textItems.Add(new ComboBoxItem("Temperature Bottom", "The temperature at the bottom"));
            textItems.Add(new ComboBoxItem("Tank Size", "The size of the tank"));
            textItems.Add(new ComboBoxItem("TBT", "Total Bottom Time"));
            textItems.Add(new ComboBoxItem("Visibility", "Dive visibility"));
            textItems.Add(new ComboBoxItem("Weights", "The weights used in the dive"));

            // bind to the log item combo
            comboBoxLogItem.DataSource = textItems;
        }


        #endregion

        /// <summary>
        /// Add/Edit for the Image tab. Unsaved edits are turned into a row first. The form is then
        /// always reset, which also clears selectedLvi and sets the button back to "Add".
        /// </summary>
        private void buttonImageAdd_Click(object sender, System.EventArgs e)
        {
            if (isDirty) 
            {
                ProcessImage();
            }

            ResetImageForm();

            // The list is treated as changed after any Add/Edit click, even when ProcessImage
            // returned early and nothing was stored.
            documentChanged = true;
            isDirty = false;
        }

        /// <summary>
        /// Process changes to the IMAGE tab
        /// </summary>
        private void ProcessImage()
        {
            // get the co-ordinates of the image
            int x;
            // Every numeric field must parse or the method returns with nothing stored. An empty
            // box makes Convert.ToInt32 throw FormatException, so an unfinished form is silently
            // ignored.
            try 
            {
                x = System.Convert.ToInt32(textBoxImageLocationX.Text);
            }
            catch 
            {
                return;
            }

            int y;
            try 
            {
                y = System.Convert.ToInt32(textBoxImageLocationY.Text);
            }
            catch 
            {
                return;
            }

            // get the size of the image
            int iWidth;
            try 
            {
                iWidth = System.Convert.ToInt32(textBoxImageSizeX.Text);
            }
            catch 
            {
                return;
            }

            int iHeight;
            try 
            {
                iHeight = System.Convert.ToInt32(textBoxImageSizeY.Text);
            }
            catch 
            {
                return;
            }

            // create a printed image object
            PrintImage image = new PrintImage();
            image.Location = new System.Drawing.Point(x, y);
            image.ImageSize = new Size(iWidth, iHeight);
            // The combo holds only file names, such as "logo.png". PrintImage and the thumbnail
            // loader add the templates\images folder in front of the name.
            image.ImagePath = comboBoxImageList.Text;

            bool newLvi = false;

            ListViewItem lvi = null;
            
            // With no row selected this creates a new row. Otherwise the row being edited is
            // rebuilt in place, so it keeps its position in the drawing order.
            if (selectedLvi == null ) 
            {
                newLvi = true;
                lvi = new ListViewItem("image");
            }
            else 
            {
                newLvi = false;
                lvi = selectedLvi;
                // The old sub-items are cleared and Text is set again, so the three Add calls
                // below leave the row with the same four columns as a new row: type, details, X
                // and Y.
                lvi.SubItems.Clear();
                lvi.Text = "image";
            }

            // The row's Tag is replaced by the new object rather than updated, so nothing else
            // keeps a reference to the old print object.
            lvi.Tag = image;
            lvi.SubItems.Add(image.ImagePath);
            lvi.SubItems.Add(image.Location.X.ToString());
            lvi.SubItems.Add(image.Location.Y.ToString());

            if (newLvi) 
            {
                listViewPrintItems.Items.Add(lvi);
            }
        }

     
        /// <summary>
        /// Picking a log item marks the form dirty and shows the item's description. The cast
        /// relies on the combo being bound to the ComboBoxItem entries built in PopulateLogItems.
        /// </summary>
        private void comboBoxLogItem_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            isDirty = true;

            labelLogItemDescription.Text = ((ComboBoxItem) comboBoxLogItem.SelectedItem).Description;
            
        }

        /// <summary>
        /// Process changes to the LABEL Tab
        /// </summary>
        private void ProcessLabelItem()
        {
            // get the co-ordinates of the label
            int x;
            // Like ProcessImage, this returns with nothing stored if either coordinate box is
            // empty or holds text that is not an integer.
            try 
            {
                x = System.Convert.ToInt32(textBoxLabelLocationX.Text);
            }
            catch 
            {
                return;
            }

            int y;
            try 
            {
                y = System.Convert.ToInt32(textBoxLabelLocationY.Text);
            }
            catch 
            {
                return;
            }

            PrintLabel printFontText = new PrintLabel();

            // get the font
            if (this.m_fontCombo.SelectedFontFamily == null || this.m_fontCombo.SelectedFontFamily.Name == "") 
            {
                // no font has been set, ignore
                return;
            }

            // Only the family name is kept from the picker. SaveLabel writes this name, and
            // LoadLabel looks it up again among the installed families.
            printFontText.Font = new FontFamily(m_fontCombo.SelectedFontFamily.Name);
            printFontText.LabelText = textBoxLabelText.Text;
            printFontText.FontColor = panelLabelFontColour.BackColor;
            printFontText.Location = new System.Drawing.Point(x, y);
            // The object already holds the other fields, but returning here drops it, so a label
            // is only added once a font size has been picked.
            if (comboBoxLabelFontSize.Text == "") 
            {
                return;
            }
            // The size list only offers whole point sizes from 8 to 72, so this conversion cannot
            // fail once the empty case is excluded.
            printFontText.FontSize = Convert.ToInt32(comboBoxLabelFontSize.Text);
            printFontText.Bold = checkBoxLabelBold.Checked;
            printFontText.Italic = checkBoxLabelItalic.Checked;

            ListViewItem lvi = null;
            bool newLvi;

            if (selectedLvi == null ) 
            {
                newLvi = true;
                lvi = new ListViewItem("label");
            }
            else 
            {
                newLvi = false;
                lvi = selectedLvi;
                lvi.SubItems.Clear();
                lvi.Text = "label";
            }

            lvi.Tag = printFontText;
            lvi.SubItems.Add(printFontText.LabelText);
            lvi.SubItems.Add(printFontText.Location.X.ToString());
            lvi.SubItems.Add(printFontText.Location.Y.ToString());

            if (newLvi) 
            {
                listViewPrintItems.Items.Add(lvi);
            }
        }

        /// <summary>
        /// Process changes to the Log ITEM Tab
        /// </summary>
        private void ProcessLogItem()
        {
            // get the co-ordinates of the log item
            int x;
            // Returns with nothing stored when either location box does not hold an integer.
            try 
            {
                x = System.Convert.ToInt32(textBoxLogItemLocationX.Text);
            }
            catch 
            {
                return;
            }

            int y;
            try 
            {
                y = System.Convert.ToInt32(textBoxLogItemLocationY.Text);
            }
            catch 
            {
                return;
            }

            PrintLogItem printFontText = new PrintLogItem();

            // get the font
            int index = this.m_fontComboLog.SelectedIndex;
            
            // An index of -1 means no font was picked. The whole storing block lives in the else
            // branch, so this case adds nothing.
            if (index == -1) 
            {
                // no font has been set, ignore
            }
            else 
            {
                if (this.m_fontComboLog.SelectedFontFamily.Name == "") 
                {
                    // no font has been set, ignore
                    return;
                }

                printFontText.Font = new FontFamily(m_fontComboLog.SelectedFontFamily.Name);
                // The combo's displayed text, such as "Dive Site", becomes the stored item name.
                // The printing code compares it against names like "Signature" and "Comments".
                printFontText.LogItem = comboBoxLogItem.Text;
                printFontText.FontColor = panelLogItemFontColour.BackColor;
                printFontText.Location = new System.Drawing.Point(x, y);
                // As on the Label tab, nothing is added if no size has been chosen.
                if (comboBoxLogItemFontSize.Text == "") 
                {
                    return;
                }
                // Sizes come from the fixed list of whole point sizes, so the conversion succeeds
                // once a size is chosen.
                printFontText.FontSize = Convert.ToInt32(comboBoxLogItemFontSize.Text);
                printFontText.Bold = checkBoxLogItemFontBold.Checked;
                printFontText.Italic = checkBoxLogItemFontItalic.Checked;

                ListViewItem lvi = null;

                bool newLvi;
                // Same new-row or edit-in-place choice as on the other tabs. Here the type column
                // reads "log item".
                if (selectedLvi == null ) 
                {
                    newLvi = true;
                    lvi = new ListViewItem("log item");
                }
                else 
                {
                    newLvi = false;
                    lvi = selectedLvi;
                    lvi.SubItems.Clear();
                    lvi.Text = "log item";
                }
                
                lvi.Tag = printFontText;
                lvi.SubItems.Add(printFontText.LogItem);
                lvi.SubItems.Add(printFontText.Location.X.ToString());
                lvi.SubItems.Add(printFontText.Location.Y.ToString());

                if (newLvi) 
                {
                    listViewPrintItems.Items.Add(lvi);
                }
            }
        }

        /// <summary>
        /// Method to reset the profile form
        /// </summary>
        private void ResetProfileForm()
        {
            // Returns the Profile tab to blank entry. The reset is not silent: setting the border
            // checkbox raises its CheckedChanged handler, which sets isDirty, so callers clear
            // isDirty afterwards.
            textBoxProfileLocationX.Text = "";
            textBoxProfileLocationY.Text = "";
            textBoxProfileSizeX.Text = "";
            textBoxProfileSizeY.Text = "";
            panelProfileBorderColour.BackColor = Color.Black;
            panelProfileLineColour.BackColor = Color.Black;
            checkBoxProfileBorder.Checked = true;
            // An empty width makes ProcessProfile store nothing until a width is chosen again.
            comboBoxProfileLineWidth.Text = "";
            // Dropping the edited row means the next Add on this tab appends a new row instead of
            // overwriting the last one edited.
            selectedLvi = null;
            // Populate methods switch the button caption to "Edit". Each reset switches it back.
            buttonProfileAdd.Text = "Add";
        }
        
        /// <summary>
        /// Method to reset the log item form
        /// </summary>
        private void ResetLogItemForm()
        {
            // Clears the Log Item tab. Setting the selected index to 0 below raises
            // comboBoxLogItem_SelectedIndexChanged when the index changes, which refills the
            // description and sets isDirty.
            comboBoxLogItem.Text = "";
            labelLogItemDescription.Text = "";
            textBoxLogItemLocationX.Text = "";
            textBoxLogItemLocationY.Text = "";
            checkBoxLogItemFontBold.Checked = false;
            checkBoxLogItemFontItalic.Checked = false;
            comboBoxLogItemFontSize.SelectedText = "";
            comboBoxLogItem.SelectedIndex = 0;
            // With no font family, the picker's SelectedIndex is expected to read -1 again, so
            // ProcessLogItem stores nothing until a font is chosen.
            this.m_fontComboLog.SelectedFontFamily = null;
            this.panelLogItemFontColour.BackColor = Color.Black;
            selectedLvi = null;
            buttonLogItemAdd.Text = "Add";
        }

        /// <summary>
        /// Reloading the image list empties the combo, which clears its selection. A file added to
        /// the images folder since the last load therefore appears after any image add, edit or
        /// cancel.
        /// </summary>
        private void ResetImageForm()
        {
            ReloadImageList();

            textBoxImageLocationX.Text = "";
            textBoxImageLocationY.Text = "";
            textBoxImageSizeX.Text = "";
            textBoxImageSizeY.Text = "";
            // The thumbnail is only shown while an image is selected.
            // comboBoxImageList_SelectedIndexChanged shows it again.
            pictureBoxImage.Hide();
            selectedLvi = null;
            buttonImageAdd.Text = "Add";
        }

        /// <summary>
        /// Unlike the other resets, this one puts back a usable default, width "1" and black, so a
        /// line only needs its four coordinates.
        /// </summary>
        private void ResetLineForm()
        {
            panelLineColour.BackColor = Color.Black;
            comboBoxLineWidth.Text = "1";
            textBoxLineFromX.Text = "";
            textBoxLineFromY.Text = "";
            textBoxLineToX.Text = "";
            textBoxLineToY.Text = "";
            selectedLvi = null;
            buttonLineAdd.Text = "Add";
        }

        /// <summary>
        /// Clears the Label tab. The font picker is cleared too, so ProcessLabelItem stores nothing
        /// until a font is chosen again.
        /// </summary>
        private void ResetLabelForm()
        {
            textBoxLabelText.Text = "";
            this.panelLabelFontColour.BackColor = Color.Black;
            textBoxLabelLocationX.Text = "";
            textBoxLabelLocationY.Text = "";
            checkBoxLabelBold.Checked = false;
            checkBoxLabelItalic.Checked = false;
            comboBoxLabelFontSize.SelectedText = "";
            this.m_fontCombo.SelectedFontFamily = null;
            selectedLvi = null;
            buttonLabelAdd.Text = "Add";
        }

       
        /// <summary>
        /// Add/Edit for the Log Item tab, with the same process-if-dirty, reset and mark-changed
        /// sequence as the other tabs.
        /// </summary>
        private void buttonLogItemAdd_Click(object sender, EventArgs e)
        {
            if (isDirty) 
            {
                ProcessLogItem();
            }

            ResetLogItemForm();

            documentChanged = true;
            isDirty = false;
        }

        /// <summary>
        /// Menu Save. Unlike New and Open, it ignores whether the user cancelled the dialog.
        /// </summary>
        private void saveToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            SaveFile();
        }

        /// <summary>
        /// Method to save the file; returns false when the file dialog was cancelled
        /// </summary>
        private bool SaveFile()
        {
            // Asks for a target file and, on OK, rebuilds the whole XML document from the list:
            // first a page element holding the orientation, then one element per row in list
            // order.
            saveFileDialog1.Filter = "XML Document (*.xml)|*.xml";
            
            // The dialog result decides whether anything is written. The same value is returned,
            // so New and Open can keep the current template when the user cancels.
            bool saved = saveFileDialog1.ShowDialog() == DialogResult.OK;
            if (saved) 
            {
                string filename = saveFileDialog1.FileName;

                System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();

                // create the root element
                System.Xml.XmlElement xmlRoot = xmlDoc.CreateElement("root");
                xmlDoc.AppendChild(xmlRoot);

                // write out the page settings
                System.Xml.XmlElement xmlPage = xmlDoc.CreateElement("page");
                System.Xml.XmlElement xmlOrientation = xmlDoc.CreateElement("orientation");
                
                string orientation;

                // Only the two words "portrait" and "landscape" are written. LoadPage treats every
                // value other than "portrait" as landscape.
                if (radioButtonOrientationPortrait.Checked) 
                {
                    orientation = "portrait";
                }
                else 
                {
                    orientation = "landscape";
                }

                xmlOrientation.InnerText = orientation;

                xmlPage.AppendChild(xmlOrientation);
                
                xmlRoot.AppendChild(xmlPage);

                // create all the print item elements
                foreach (ListViewItem lvi in listViewPrintItems.Items) 
                {
                    object printItem = lvi.Tag;
                    XmlElement element = null;
                    if (printItem is PrintImage) 
                    {
                        // image
                        element = this.SaveImage(xmlDoc, (PrintImage) printItem);
                        
                    }
                    else if (printItem is PrintLine) 
                    {
                        // line
                        element = this.SaveLine(xmlDoc, (PrintLine)printItem);
                    }
                    else if (printItem is PrintLabel) 
                    {
                        // label
                        element = this.SaveLabel(xmlDoc, (PrintLabel)printItem);
                    }
                    else if (printItem is PrintLogItem) 
                    {
                        // log item
                        element = SaveLogItem(xmlDoc, (PrintLogItem) printItem);
                    }
                    else if (printItem is PrintProfile) 
                    {
                        // profile
                        element = SaveProfile(xmlDoc, (PrintProfile) printItem);
                    }

                    xmlRoot.AppendChild(element);
                }

                // XmlDocument.Save replaces any existing file at that path with the new document.
                xmlDoc.Save(filename);

            }
            isDirty = false;
            // A true result means the file was written. New and Open only discard the current list
            // after a Yes answer when this is true.
            return saved;
        }

        #region XML Save methods

        /// <summary>
        /// Save the image as an xml element
        /// </summary>
        /// <param name="xmlDoc">xml document to save to</param>
        /// <param name="image">the print image to save</param>
        /// <returns>xml element with the image</returns>
        private XmlElement SaveImage(System.Xml.XmlDocument xmlDoc, PrintImage image)
        {
            // An image becomes an image element with path, height, width, x and y children.
            // LoadImage looks each child up by name, so their order does not matter.
            System.Xml.XmlElement element = xmlDoc.CreateElement("image");

            // path
            System.Xml.XmlElement elementChild = xmlDoc.CreateElement("path");
            elementChild.InnerText = this.ReplaceSpecialChars(image.ImagePath);
            element.AppendChild(elementChild);

            // height
            elementChild = xmlDoc.CreateElement("height");
            elementChild.InnerText = image.ImageSize.Height.ToString();
            element.AppendChild(elementChild);

            // width
            elementChild = xmlDoc.CreateElement("width");
            elementChild.InnerText = image.ImageSize.Width.ToString();
            element.AppendChild(elementChild);

            // x
            elementChild = xmlDoc.CreateElement("x");
            elementChild.InnerText = image.Location.X.ToString();
            element.AppendChild(elementChild);

            // y
            elementChild = xmlDoc.CreateElement("y");
            elementChild.InnerText = image.Location.Y.ToString();
            element.AppendChild(elementChild);
           
            return element;
        }

        /// <summary>
        /// Method to load an image into the prin item list
        /// </summary>
        /// <param name="xmlImage">the image to load</param>
        private PrintImage LoadImage(XmlElement xmlImage)
        {
            // Rebuilds a PrintImage from its element. A missing child makes the indexer return
            // null, and a non-numeric value makes Convert throw. Either way LoadDocument catches
            // the exception and stops loading.
            XmlElement element;

            PrintImage image = new PrintImage();


            element = xmlImage["path"];
            image.ImagePath = element.InnerText;
            
            // The size is built locally and assigned whole, because ImageSize is set as one value.
            System.Drawing.Size size = new Size();
            element = xmlImage["height"];
            size.Height = System.Convert.ToInt32(element.InnerText);

            element = xmlImage["width"];
            size.Width = System.Convert.ToInt32(element.InnerText);

            image.ImageSize = size;

            System.Drawing.Point point = new System.Drawing.Point();
            element = xmlImage["x"];
            point.X = System.Convert.ToInt32(element.InnerText);
            element = xmlImage["y"];
            point.Y = System.Convert.ToInt32(element.InnerText);

            image.Location = point;

            return image;
        }
       
        /// <summary>
        /// Method to save a line in xml format
        /// </summary>
        /// <param name="xmlDoc">The XML Document to save to</param>
        /// <param name="line">the line item to save</param>
        /// <returns>the xml element containing the line</returns>
        private XmlElement SaveLine(System.Xml.XmlDocument xmlDoc, PrintLine line)
        {
            // A line is stored as its two end points, its colour and its pen width, each in its
            // own child element.
            System.Xml.XmlElement element = xmlDoc.CreateElement("line");

            // start x
            System.Xml.XmlElement elementChild = xmlDoc.CreateElement("startx");
            elementChild.InnerText = line.StartPoint.X.ToString();
            element.AppendChild(elementChild);

            // start y
            elementChild = xmlDoc.CreateElement("starty");
            elementChild.InnerText = line.StartPoint.Y.ToString();
            element.AppendChild(elementChild);

            // end x
            elementChild = xmlDoc.CreateElement("endx");
            elementChild.InnerText = line.EndPoint.X.ToString();
            element.AppendChild(elementChild);

            // end y
            elementChild = xmlDoc.CreateElement("endy");
            elementChild.InnerText = line.EndPoint.Y.ToString();
            element.AppendChild(elementChild);

            // color
            elementChild = xmlDoc.CreateElement("color");
            // The colour is stored as one signed ARGB integer. Opaque black, for example, is
            // written as -16777216, and LoadLine turns it back into the same colour with
            // Color.FromArgb.
            elementChild.InnerText = line.LineColor.ToArgb().ToString();
            element.AppendChild(elementChild);

            // width
            elementChild = xmlDoc.CreateElement("width");
            elementChild.InnerText = line.Width.ToString();
            element.AppendChild(elementChild);
           
            return element;
        }

        /// <summary>
        /// Method to load a line form the xml file
        /// </summary>
        /// <param name="xmlLine">XmlElement representing the line</param>
        private PrintLine LoadLine(XmlElement xmlLine)
        {
            // Reads the start and end points, the colour and the width back by element name. Any
            // missing or non-numeric child throws to LoadDocument.
            XmlElement element;

            PrintLine line = new PrintLine();

            System.Drawing.Point point = new System.Drawing.Point();
            element = xmlLine["startx"];
            point.X = System.Convert.ToInt32(element.InnerText);
            element = xmlLine["starty"];
            point.Y = System.Convert.ToInt32(element.InnerText);

            line.StartPoint = point;

            System.Drawing.Point point2 = new System.Drawing.Point();
            element = xmlLine["endx"];
            point2.X = System.Convert.ToInt32(element.InnerText);
            element = xmlLine["endy"];
            point2.Y = System.Convert.ToInt32(element.InnerText);

            line.EndPoint = point2;

            element = xmlLine["color"];
            // The integer written by SaveLine is turned back into the same colour, including its
            // alpha.
            line.LineColor = System.Drawing.Color.FromArgb(Convert.ToInt32(element.InnerText));
            
            element = xmlLine["width"];
            line.Width = System.Convert.ToInt32(element.InnerText);
            
            return line;
        }

        /// <summary>
        /// Method to save the profile to XML
        /// </summary>
        /// <param name="xmlDoc">XML Document to save to</param>
        /// <param name="profile">Profile to save into xml format</param>
        /// <returns>XML element containing the profile</returns>
        private XmlElement SaveProfile(System.Xml.XmlDocument xmlDoc, PrintProfile profile)
        {
            // A profile stores its location, its size, both colours, the border flag and the line
            // width.
            System.Xml.XmlElement element = xmlDoc.CreateElement("profile");

            // location x
            System.Xml.XmlElement elementChild = xmlDoc.CreateElement("x");
            elementChild.InnerText = profile.Location.X.ToString();
            element.AppendChild(elementChild);

            // location y
            elementChild = xmlDoc.CreateElement("y");
            elementChild.InnerText = profile.Location.Y.ToString();
            element.AppendChild(elementChild);

            // width
            elementChild = xmlDoc.CreateElement("width");
            elementChild.InnerText = profile.ImageSize.Width.ToString();
            element.AppendChild(elementChild);

            // height
            elementChild = xmlDoc.CreateElement("height");
            elementChild.InnerText = profile.ImageSize.Height.ToString();
            element.AppendChild(elementChild);

            // bordercolour
            elementChild = xmlDoc.CreateElement("bordercolour");
            elementChild.InnerText = profile.BorderColour.ToArgb().ToString();
            element.AppendChild(elementChild);

            // profilelinecolour
            elementChild = xmlDoc.CreateElement("profilelinecolour");
            elementChild.InnerText = profile.ProfileLineColour.ToArgb().ToString();
            element.AppendChild(elementChild);

            // showborder
            elementChild = xmlDoc.CreateElement("showborder");
            // The flag is written as "True" or "False". Convert.ToBoolean in LoadProfile accepts
            // those words in any case.
            elementChild.InnerText = profile.ShowBorder.ToString();
            element.AppendChild(elementChild);

            // profilelinewidth
            elementChild = xmlDoc.CreateElement("profilelinewidth");
            elementChild.InnerText = profile.ProfileLineWidth.ToString();
            element.AppendChild(elementChild);

            return element;
        }

        /// <summary>
        /// Method to load a page
        /// </summary>
        /// <param name="xmlPage">Page element to load</param>
        private void LoadPage(XmlElement xmlPage)
        {
            // Sets the orientation radio buttons from the saved page element. Setting Checked from
            // code raises no Click event, so the preview only follows the new orientation when
            // openToolStripMenuItem_Click calls PrintPreview after loading.
            XmlElement element;

            element = xmlPage["orientation"];
            // Any text other than the exact word "portrait" selects landscape, including an empty
            // element.
            if (element.InnerText == "portrait") 
            {
                this.radioButtonOrientationPortrait.Checked = true;
            }
            else 
            {
                this.radioButtonOrientationLandscape.Checked = true;
            }
            element = null;
        }
        
        /// <summary>
        /// Method to load a profile
        /// </summary>
        /// <param name="xmlProfile">XML Profile object</param>
        /// <returns>Profile loaded as a PrintProfile</returns>
        private PrintProfile LoadProfile(XmlElement xmlProfile)
        {
            // Rebuilds a PrintProfile from its element by name. The width and height become
            // ImageSize, and each colour is read back from its ARGB integer.
            XmlElement element;

            PrintProfile profile = new PrintProfile();

            System.Drawing.Point point = new System.Drawing.Point();
            System.Drawing.Size size = new System.Drawing.Size();

            // loaction
            element = xmlProfile["x"];
            point.X = System.Convert.ToInt32(element.InnerText);
            element = xmlProfile["y"];
            point.Y = System.Convert.ToInt32(element.InnerText);

            profile.Location = point;

            // size
            element = xmlProfile["width"];
            size.Width = System.Convert.ToInt32(element.InnerText);
            element = xmlProfile["height"];
            size.Height = System.Convert.ToInt32(element.InnerText);

            profile.ImageSize = size;

            // border colour
            element = xmlProfile["bordercolour"];
            profile.BorderColour = System.Drawing.Color.FromArgb(Convert.ToInt32(element.InnerText));

            // profile line colour
            element = xmlProfile["profilelinecolour"];
            profile.ProfileLineColour = System.Drawing.Color.FromArgb(Convert.ToInt32(element.InnerText));

            // show border
            element = xmlProfile["showborder"];
            // Convert.ToBoolean throws a FormatException for any text other than true or false,
            // and LoadDocument catches it.
            profile.ShowBorder = Convert.ToBoolean(element.InnerText);

            // profile line width
            element = xmlProfile["profilelinewidth"];
            profile.ProfileLineWidth = Convert.ToInt32(element.InnerText);

            return profile;
        }
        /// <summary>
        /// Method to save a label to xml
        /// </summary>
        /// <param name="xmlDoc">XmlDocument to save to</param>
        /// <param name="label">PrintLabel object to save</param>
        /// <returns>Xml elemtn containing the label</returns>
        private XmlElement SaveLabel(System.Xml.XmlDocument xmlDoc, PrintLabel label)
        {
            // A label stores its font family name, ARGB colour, point size, text, bold and italic
            // flags, and location.
            System.Xml.XmlElement element = xmlDoc.CreateElement("label");

            // font
            System.Xml.XmlElement elementChild = xmlDoc.CreateElement("font");
            // Only the family name is saved. Size and style travel in their own elements and are
            // combined again when the label is drawn.
            elementChild.InnerText = label.Font.Name;
            element.AppendChild(elementChild);



            // color
            elementChild = xmlDoc.CreateElement("color");
            elementChild.InnerText = label.FontColor.ToArgb().ToString();
            element.AppendChild(elementChild);

            // size
            elementChild = xmlDoc.CreateElement("size");
            elementChild.InnerText = label.FontSize.ToString();
            element.AppendChild(elementChild);

            // label
            elementChild = xmlDoc.CreateElement("text");
            elementChild.InnerText = label.LabelText;
            element.AppendChild(elementChild);

            // bold
            elementChild = xmlDoc.CreateElement("bold");
            elementChild.InnerText = Convert.ToString(label.Bold);
            element.AppendChild(elementChild);

            // italic
            elementChild = xmlDoc.CreateElement("italic");
            elementChild.InnerText = Convert.ToString(label.Italic);
            element.AppendChild(elementChild);

            // x
            elementChild = xmlDoc.CreateElement("x");
            elementChild.InnerText = label.Location.X.ToString();
            element.AppendChild(elementChild);

            // y
            elementChild = xmlDoc.CreateElement("y");
            elementChild.InnerText = label.Location.Y.ToString();
            element.AppendChild(elementChild);
            
            return element;
        }

        /// <summary>
        /// Load a label from an xml node
        /// </summary>
        /// <param name="xmlLabel">XmLElement containing the label</param>
        private PrintLabel LoadLabel(XmlElement xmlLabel)
        {
            // Rebuilds a PrintLabel. The font family is resolved against the installed fonts,
            // because a template may be opened on a machine without the font it was made with.
            XmlElement element;
            
            PrintLabel label = new PrintLabel();
            element = xmlLabel["text"];
            label.LabelText = element.InnerText;
            element = xmlLabel["bold"];
            label.Bold = Convert.ToBoolean(element.InnerText);
            element = xmlLabel["italic"];
            label.Italic = Convert.ToBoolean(element.InnerText);

            element = xmlLabel["font"];

            String fontName = element.InnerText;
            // Generic serif is the fallback when no installed family has exactly the saved name.
            FontFamily fam = FontFamily.GenericSerif;

            // The loop scans every installed family. An exact, case-sensitive name match replaces
            // the fallback, so a template naming "Arial" gets Arial when it is installed and serif
            // otherwise.
            foreach ( FontFamily item in System.Drawing.FontFamily.Families)
            {
                if(fontName.CompareTo(item.Name) == 0)
                    fam = item;
            }

            label.Font = fam;

            element = xmlLabel["size"];
            label.FontSize = System.Convert.ToInt32(element.InnerText);

            element = xmlLabel["color"];
            label.FontColor = System.Drawing.Color.FromArgb(Convert.ToInt32(element.InnerText));

            System.Drawing.Point point = new System.Drawing.Point();
            element = xmlLabel["x"];
            point.X = System.Convert.ToInt32(element.InnerText);
            element = xmlLabel["y"];
            point.Y = System.Convert.ToInt32(element.InnerText);
            
            label.Location = point;

            return label;
        }

        /// <summary>
        /// Method to save the log item to XML
        /// </summary>
        /// <param name="xmlDoc">XML Document to save to</param>
        /// <param name="logItem">Log Item to save into xml</param>
        /// <returns>XML element cotaining the Log Item</returns>
        private XmlElement SaveLogItem(System.Xml.XmlDocument xmlDoc, PrintLogItem logItem)
        {
            // A log item uses the same layout as a label, except that the chosen log field name
            // goes in an item element instead of text.
            System.Xml.XmlElement element = xmlDoc.CreateElement("logitem");

            // font
            System.Xml.XmlElement elementChild = xmlDoc.CreateElement("font");
            elementChild.InnerText = logItem.Font.Name;
            element.AppendChild(elementChild);


            // color
            elementChild = xmlDoc.CreateElement("color");
            elementChild.InnerText = logItem.FontColor.ToArgb().ToString();
            element.AppendChild(elementChild);

            // size
            elementChild = xmlDoc.CreateElement("size");
            elementChild.InnerText = logItem.FontSize.ToString();
            element.AppendChild(elementChild);

            // label
            elementChild = xmlDoc.CreateElement("item");
            elementChild.InnerText = logItem.LogItem;
            element.AppendChild(elementChild);

            // bold
            elementChild = xmlDoc.CreateElement("bold");
            elementChild.InnerText = Convert.ToString(logItem.Bold);
            element.AppendChild(elementChild);

            // italic
            elementChild = xmlDoc.CreateElement("italic");
            elementChild.InnerText = Convert.ToString(logItem.Italic);
            element.AppendChild(elementChild);

            // x
            elementChild = xmlDoc.CreateElement("x");
            elementChild.InnerText = logItem.Location.X.ToString();
            element.AppendChild(elementChild);

            // y
            elementChild = xmlDoc.CreateElement("y");
            elementChild.InnerText = logItem.Location.Y.ToString();
            element.AppendChild(elementChild);
            
            return element;
        }

        
        /// <summary>
        /// Method to load a log item from an xml element
        /// </summary>
        /// <param name="xmlLogItem">XmlElement containing the log item</param>
        private PrintLogItem LoadLogItem(XmlElement xmlLogItem)
        {
            // Mirrors LoadLabel, with the same fallback to generic serif when the saved font
            // family is not installed.
            XmlElement element;
            
            PrintLogItem logItem = new PrintLogItem();
            element = xmlLogItem["item"];
            logItem.LogItem = element.InnerText;
            element = xmlLogItem["bold"];
            logItem.Bold = Convert.ToBoolean(element.InnerText);
            element = xmlLogItem["italic"];
            logItem.Italic = Convert.ToBoolean(element.InnerText);
            
            element = xmlLogItem["font"];

            String fontName = element.InnerText;
            FontFamily fam = FontFamily.GenericSerif;

            // Exact, case-sensitive match against the installed family names. Without a match the
            // generic serif fallback stays.
            foreach (FontFamily item in System.Drawing.FontFamily.Families)
            {
                if (fontName.CompareTo(item.Name) == 0)
                    fam = item;
            }

            logItem.Font =  fam;

            element = xmlLogItem["size"];
            logItem.FontSize = System.Convert.ToInt32(element.InnerText);

            element = xmlLogItem["color"];
            logItem.FontColor = System.Drawing.Color.FromArgb(Convert.ToInt32(element.InnerText));

            System.Drawing.Point point = new System.Drawing.Point();
            element = xmlLogItem["x"];
            point.X = System.Convert.ToInt32(element.InnerText);
            element = xmlLogItem["y"];
            point.Y = System.Convert.ToInt32(element.InnerText);

            logItem.Location = point;

            return logItem;
        }

        #endregion

        private string ReplaceSpecialChars(string input) 
        {
            // replace special chars with the corresponding escape code
            input.Replace("&", "&amp;");
            input.Replace("<", "&lt;");
            input.Replace(">", "&gt;");
            input.Replace("\"", "&quot;");
            input.Replace("'", "&apos;");

            return input;
        }

        /// <summary>
        /// Asks to save only when items were added, edited or deleted since the last New or Open.
        /// Cancel, or cancelling the save dialog after Yes, leaves everything as it is.
        /// </summary>
        private void openToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // check if the document has been edited
            if (documentChanged) 
            {
                // Yes only continues if the save dialog was accepted, because SaveFile runs only
                // when the answer is Yes and its result is checked. No opens without saving, and
                // Cancel does nothing.
                DialogResult result = MessageBox.Show("Save changes to document", "Save Changes", MessageBoxButtons.YesNoCancel);
                if (result == DialogResult.Yes && SaveFile()) 
                {
                    // The file dialog opens after the save. Cancelling it leaves the list as it
                    // was, but both flags are still cleared below.
                    LoadDocument();
                    PrintPreview();
                    
                    isDirty = false;
                    documentChanged = false;
                }
                else if (result == DialogResult.No) 
                {
                    LoadDocument();
                    PrintPreview();
                    isDirty = false;
                    documentChanged = false;
                }
            }
            else 
            {
                LoadDocument();
                PrintPreview();
                isDirty = false;
                documentChanged = false;
            }
        }

        /// <summary>
        /// Method to loakd a print template
        /// </summary>
        private void LoadDocument()
        {
            // Asks for a template file. Only after the user confirms a file does it replace the
            // list with the file's items and set the orientation.
            openFileDialog1.Filter = "XML Document (*.xml)|*.xml";

            if (openFileDialog1.ShowDialog() == DialogResult.OK) 
            {
                // The current items are removed only once a file has been chosen.
                listViewPrintItems.Items.Clear();
                try 
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.Load(this.openFileDialog1.FileName);
                    // Only children of the root element are read. A file without a root element
                    // makes root null, so the next call throws and the error message is shown.
                    XmlNode root = xmlDoc["root"];
                    XmlNodeList nodes = root.SelectNodes("*");
                
                    // Child elements are dispatched by tag name; unknown names and comments are
                    // skipped.
                    foreach (XmlElement node in nodes) 
                    {
                        // Each branch rebuilds the row exactly as the matching Process method
                        // does, so loaded rows can be edited like new ones.
                        ListViewItem lvi;
                        switch (node.Name) 
                        {
                        
                            case "line":
                                PrintLine line = LoadLine(node);

                                lvi = new ListViewItem("line");
                                lvi.Tag = line;
                                // The details column shows both end points, for example "(10, 20)
                                // to (200, 20)". The X and Y columns show only the start point.
                                lvi.SubItems.Add("(" + line.StartPoint.X + ", " + line.StartPoint.Y + ") to (" + line.EndPoint.X + ", " + line.EndPoint.Y + ")");
                                lvi.SubItems.Add(line.StartPoint.X.ToString());
                                lvi.SubItems.Add(line.StartPoint.Y.ToString());

                                listViewPrintItems.Items.Add(lvi);

                                break;
                            case "image":
                                PrintImage image = LoadImage(node);

                                lvi = new ListViewItem("image");
                                lvi.Tag = image;
                                lvi.SubItems.Add(image.ImagePath);
                                lvi.SubItems.Add(image.Location.X.ToString());
                                lvi.SubItems.Add(image.Location.Y.ToString());

                                listViewPrintItems.Items.Add(lvi);
                                break;
                            case "label":
                                PrintLabel label = LoadLabel(node);

                                lvi = new ListViewItem("label");
                                lvi.Tag = label;
                                lvi.SubItems.Add(label.LabelText);
                                lvi.SubItems.Add(label.Location.X.ToString());
                                lvi.SubItems.Add(label.Location.Y.ToString());

                                listViewPrintItems.Items.Add(lvi);
                                break;
                            case "logitem":
                                PrintLogItem logitem = LoadLogItem(node);

                                lvi = new ListViewItem("logitem");
                                lvi.Tag = logitem;
                                lvi.SubItems.Add(logitem.LogItem);
                                lvi.SubItems.Add(logitem.Location.X.ToString());
                                lvi.SubItems.Add(logitem.Location.Y.ToString());

                                listViewPrintItems.Items.Add(lvi);
                                break;
                            case "profile":
                                PrintProfile profile = LoadProfile(node);

                                lvi = new ListViewItem("profile");
                                lvi.Tag = profile;
                                // Profiles have no detail text, so the details column stays empty.
                                lvi.SubItems.Add("");
                                lvi.SubItems.Add(profile.Location.X.ToString());
                                lvi.SubItems.Add(profile.Location.Y.ToString());

                                listViewPrintItems.Items.Add(lvi);
                                break;
                            // The page element only changes the orientation buttons and adds no
                            // row.
                            case "page":
                                LoadPage(node);
                                break;
                        }
                    }
                    // Any read or parse error stops loading with a message. Items read before the
                    // error stay in the list.
                    isDirty = false;
                }
                catch (Exception ex) 
                {
                    // The exception message is shown to the user. No row is removed, so the items
                    // read before the error stay in the list.
                    MessageBox.Show("An error has occurred while loading the template: " + ex.Message, "Error loading template");
                }
            }
        }

        /// <summary>
        /// Double-clicking a row opens it for editing, exactly like the context menu's Edit entry.
        /// </summary>
        private void listViewPrintItems_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            EditItem();
        }

        /// <summary>
        /// Method to edit a selected item in the printed items list
        /// </summary>
        private void EditItem()
        {
            // Opens the selected row in its tab. If another row is being edited with unsaved
            // changes, the user is first asked whether to store those changes.
            if (listViewPrintItems.SelectedItems.Count != 0) 
            {
                // check if changes have been made to the current print item
                if ((selectedLvi != null) && isDirty) 
                {
                    DialogResult result = MessageBox.Show("The current print item has change. Click Yes to save " +
                        "the current item and load the new item, No to load the new item and Cancel to return to " +
                        "the current item.",
                        "Save Changes", MessageBoxButtons.YesNoCancel);

                    // Yes stores the open row through the Process method that matches its tag
                    // type, then opens the newly selected row. No opens the new row and drops the
                    // edits. Cancel keeps everything as it is.
                    if (result == DialogResult.Yes) 
                    {
                        // save the current item
                        // determine the item type
                        if (selectedLvi.Tag is PrintLogItem) 
                        {
                            this.ProcessLogItem();
                        }
                        else if (selectedLvi.Tag is PrintProfile) 
                        {
                            this.ProcessProfile();
                        }
                        else if (selectedLvi.Tag is PrintImage) 
                        {
                            this.ProcessImage();
                        }
                        else if (selectedLvi.Tag is PrintLine) 
                        {
                            this.ProcessLine();
                        }
                        else if (selectedLvi.Tag is PrintLabel) 
                        {
                            this.ProcessLabelItem();
                        }
                        LoadSelectedItem();
                    }
                    else if (result == DialogResult.No) 
                    {
                        LoadSelectedItem();
                    }
                }
                else 
                {
                    LoadSelectedItem();
                }
            }
        }

        /// <summary>
        /// Method to load the selected item
        /// </summary>
        private void LoadSelectedItem()
        {
            // Callers check that a row is selected, so index 0 exists. MultiSelect is off, so it
            // is the only selected row.
            ListViewItem lvi = listViewPrintItems.SelectedItems[0];
           
            object printItem = lvi.Tag;

            if (printItem is PrintLogItem) 
            {
                // log item
                PrintLogItem logItem = (PrintLogItem) printItem;
                // Switching tabs raises the Selecting handler, which may reset forms and clear
                // selectedLvi, so selectedLvi is set after the tab changes. If Cancel there keeps
                // the current tab and its edits, nothing is loaded.
                tabControlPrintItems.SelectTab(tabPageLogItem);
                if (tabControlPrintItems.SelectedTab != tabPageLogItem) 
                {
                    return;
                }
                PopulateLogItemTab(logItem);
            }
            else if (printItem is PrintProfile) 
            {
                // profile
                PrintProfile profile = (PrintProfile) printItem;
                tabControlPrintItems.SelectTab(tabPageProfile);
                if (tabControlPrintItems.SelectedTab != tabPageProfile) 
                {
                    return;
                }
                PopulateProfileTab(profile);
            }
            else if (printItem is PrintImage) 
            {
                // image
                PrintImage image = (PrintImage) printItem;
                
                tabControlPrintItems.SelectTab(tabPageImage);
                if (tabControlPrintItems.SelectedTab != tabPageImage) 
                {
                    return;
                }
                PopulateImageTab(image);
            }
            else if (printItem is PrintLine) 
            {
                // line
                PrintLine line = (PrintLine) printItem;

                tabControlPrintItems.SelectTab(tabPageLine);
                if (tabControlPrintItems.SelectedTab != tabPageLine) 
                {
                    return;
                }
                PopulateLineTab(line);
            }
            else if (printItem is PrintLabel) 
            {
                PrintLabel label = (PrintLabel) printItem;

                tabControlPrintItems.SelectTab(tabPageLabel);
                if (tabControlPrintItems.SelectedTab != tabPageLabel) 
                {
                    return;
                }
                PopulateLabelTab(label);
            }

            // keep track of current lvi
            selectedLvi = lvi;
        }

        /// <summary>
        /// Handles loading a Print Log Item into the form
        /// </summary>
        /// <param name="pItem">selected print item</param>
        private void PopulateLogItemTab(PrintLogItem pItem)
        {
            // Fills the Log Item tab from a stored item. The control assignments raise change
            // handlers that set isDirty, which the last line clears.
            textBoxLogItemLocationX.Text = pItem.Location.X.ToString();
            textBoxLogItemLocationY.Text = pItem.Location.Y.ToString();
            panelLogItemFontColour.BackColor = pItem.FontColor;
            comboBoxLogItem.Text = pItem.LogItem;
            comboBoxLogItemFontSize.Text = pItem.FontSize.ToString();
            // A new FontFamily is created from the stored name. LoadLogItem only stores installed
            // families, so the name can be resolved.
            this.m_fontComboLog.SelectedFontFamily = new System.Drawing.FontFamily(pItem.Font.Name);
            checkBoxLogItemFontBold.Checked = pItem.Bold;
            checkBoxLogItemFontItalic.Checked = pItem.Italic;
            // The caption "Edit" shows that the next click overwrites selectedLvi instead of
            // appending a row.
            buttonLogItemAdd.Text = "Edit";
            isDirty = false;
        }

        /// <summary>
        /// Method to load a PrintProfile into the form
        /// </summary>
        /// <param name="pItem">selected print item</param>
        private void PopulateProfileTab(PrintProfile pItem)
        {
            // Fills the Profile tab. Setting the width text raises
            // textBoxProfileSizeX_TextChanged, which is why isDirty is cleared at the end.
            textBoxProfileLocationX.Text = pItem.Location.X.ToString();
            textBoxProfileLocationY.Text = pItem.Location.Y.ToString();
            textBoxProfileSizeX.Text = pItem.ImageSize.Width.ToString();
            textBoxProfileSizeY.Text = pItem.ImageSize.Height.ToString();
            checkBoxProfileBorder.Checked = pItem.ShowBorder;
            panelProfileLineColour.BackColor = pItem.ProfileLineColour;
            panelProfileBorderColour.BackColor = pItem.BorderColour;
            comboBoxProfileLineWidth.Text = pItem.ProfileLineWidth.ToString();
            buttonProfileAdd.Text = "Edit";
            isDirty = false;
        }

        /// <summary>
        /// Method to populate the image form with the image
        /// </summary>
        /// <param name="pItem">selected print item</param>
        private void PopulateImageTab(PrintImage pItem)
        {
            // The path is set first. Selecting a file raises
            // comboBoxImageList_SelectedIndexChanged, which fills the size boxes with the file's
            // pixel size. Writing the stored size afterwards keeps the size the user chose.
            comboBoxImageList.Text = pItem.ImagePath;
            textBoxImageLocationX.Text = pItem.Location.X.ToString();
            textBoxImageLocationY.Text = pItem.Location.Y.ToString();
            textBoxImageSizeX.Text = pItem.ImageSize.Width.ToString();
            textBoxImageSizeY.Text = pItem.ImageSize.Height.ToString();
            
            buttonImageAdd.Text = "Edit";
            // The thumbnail load and the text assignments above all set isDirty. Clearing it means
            // only the user's own edits trigger a prompt.
            isDirty = false;
        }

        /// <summary>
        /// Method to load a PrintLine into the form
        /// </summary>
        /// <param name="pItem">the selected print item</param>
        private void PopulateLineTab(PrintLine pItem)
        {
            // Setting the width text selects the matching list entry and raises its change
            // handler, which is why isDirty is cleared at the end.
            comboBoxLineWidth.Text = pItem.Width.ToString();
            panelLineColour.BackColor = pItem.LineColor;
            
            textBoxLineFromX.Text = pItem.StartPoint.X.ToString();
            textBoxLineFromY.Text = pItem.StartPoint.Y.ToString();
            textBoxLineToX.Text = pItem.EndPoint.X.ToString();
            textBoxLineToY.Text = pItem.EndPoint.Y.ToString();
            
            buttonLineAdd.Text = "Edit";
            isDirty = false;
        }

        /// <summary>
        /// Method to populate the label tab with label data
        /// </summary>
        /// <param name="pItem">the selected print item</param>
        private void PopulateLabelTab(PrintLabel pItem)
        {
            // Fills the Label tab. The font picker gets a family built from the stored name, and
            // the last lines switch to Edit mode and clear the flag set by the change handlers.
            textBoxLabelText.Text = pItem.LabelText;
            textBoxLabelLocationX.Text = pItem.Location.X.ToString();
            textBoxLabelLocationY.Text = pItem.Location.Y.ToString();
            this.panelLabelFontColour.BackColor = pItem.FontColor;
            checkBoxLabelBold.Checked = pItem.Bold;
            checkBoxLabelItalic.Checked = pItem.Italic;
            this.m_fontCombo.SelectedFontFamily = new System.Drawing.FontFamily(pItem.Font.Name);
            comboBoxLabelFontSize.Text = pItem.FontSize.ToString();
            buttonLabelAdd.Text = "Edit";
            isDirty = false;
        }

        #endregion

        /// <summary>
        /// Discards the Log Item tab's entries and leaves edit mode without touching the list.
        /// </summary>
        private void buttonLogItemCancel_Click(object sender, System.EventArgs e)
        {
            ResetLogItemForm();
            isDirty = false;
        }

        #region Changed Event Handlers

        /// <summary>
        /// The location boxes use a validate-on-leave rule: text that parses as an integer marks
        /// the form dirty, and anything else, such as "12a", is erased. Leaving an empty box erases
        /// nothing and leaves isDirty unchanged.
        /// </summary>
        private void textBoxLogItemLocationX_Leave(object sender, System.EventArgs e)
        {
            try 
            {
                int i = Convert.ToInt32(textBoxLogItemLocationX.Text);
                this.isDirty = true;
            }
            catch 
            {
                textBoxLogItemLocationX.Text = "";
            }
        }

        private void textBoxLogItemLocationY_Leave(object sender, System.EventArgs e)
        {
            try 
            {
                int i = Convert.ToInt32(textBoxLogItemLocationY.Text);
                isDirty = true;
            }
            catch 
            {
                textBoxLogItemLocationY.Text = "";
            }
        }

        /// <summary>
        /// The tab logic lives in the Selecting handler. This handler does nothing.
        /// </summary>
        private void tabControlPrintItems_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Any change to a log item's font size or style counts as an unsaved edit.
        /// </summary>
        private void comboBoxLogItemFontSize_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            isDirty = true;
        }

        private void checkBoxLogItemFontBold_CheckedChanged(object sender, System.EventArgs e)
        {
            isDirty = true;
        }

        private void checkBoxLogItemFontItalic_CheckedChanged(object sender, System.EventArgs e)
        {
            isDirty = true;
        }

        #endregion

        /// <summary>
        /// Discards the Profile tab's entries and leaves edit mode. isDirty is cleared after the
        /// reset because the reset itself raises change handlers.
        /// </summary>
        private void buttonProfileCancel_Click(object sender, System.EventArgs e)
        {
            ResetProfileForm();
            isDirty = false;
        }

        /// <summary>
        /// Add/Edit for the Profile tab, with the same process-if-dirty, reset and mark-changed
        /// sequence as the other tabs.
        /// </summary>
        private void buttonProfileAdd_Click(object sender, System.EventArgs e)
        {
            if (isDirty) 
            {
                ProcessProfile();
            }

            ResetProfileForm();

            documentChanged = true;
            isDirty = false;
        }

        /// <summary>
        /// Process changed/new data from the profile form
        /// </summary>
        private void ProcessProfile() 
        {
            // get the co-ordinates of the profile
            int x;
            // All four numbers must parse or nothing is stored. The Leave handlers have already
            // raised sizes below 200 by 100 to those minimums.
            try 
            {
                x = System.Convert.ToInt32(textBoxProfileLocationX.Text);
            }
            catch 
            {
                return;
            }

            int y;
            try 
            {
                y = System.Convert.ToInt32(textBoxProfileLocationY.Text);
            }
            catch 
            {
                return;
            }

            // get the size of the profile
            int iWidth;
            try 
            {
                iWidth = System.Convert.ToInt32(textBoxProfileSizeX.Text);
            }
            catch 
            {
                return;
            }

            int iHeight;
            try 
            {
                iHeight = System.Convert.ToInt32(textBoxProfileSizeY.Text);
            }
            catch 
            {
                return;
            }

            // create a printed profile object
            PrintProfile profile = new PrintProfile();
            // The colours come straight from the swatch panels' background colours, which the
            // colour dialog handlers set.
            profile.Location = new System.Drawing.Point(x, y);
            profile.ImageSize = new Size(iWidth, iHeight);
            profile.BorderColour = panelProfileBorderColour.BackColor;
            profile.ProfileLineColour = panelProfileLineColour.BackColor;
            profile.ShowBorder = checkBoxProfileBorder.Checked;
            // Nothing is added if no line width has been chosen, as the reset form leaves the width
            // box empty.
            if (comboBoxProfileLineWidth.Text == "") 
            {
                return;
            }
            // The width list only offers "1" to "3", so the conversion succeeds once the empty
            // case is excluded.
            profile.ProfileLineWidth = Convert.ToInt32(comboBoxProfileLineWidth.Text);

            bool newLvi = false;

            ListViewItem lvi = null;
            
            // Same new-row or edit-in-place choice as on the other tabs. A profile row has no
            // detail text.
            if (selectedLvi == null ) 
            {
                newLvi = true;
                lvi = new ListViewItem("profile");
            }
            else 
            {
                newLvi = false;
                lvi = selectedLvi;
                lvi.SubItems.Clear();
                lvi.Text = "profile";
            }

            lvi.Tag = profile;
            lvi.SubItems.Add("");
            lvi.SubItems.Add(profile.Location.X.ToString());
            lvi.SubItems.Add(profile.Location.Y.ToString());

            if (newLvi) 
            {
                listViewPrintItems.Items.Add(lvi);
            }
        }

        #region Changed Handlers

        /// <summary>
        /// Profile Location X Changed
        /// </summary>
        private void textBoxProfileLocationX_Leave(object sender, EventArgs e)
        {
            // Same validate-on-leave rule as the other coordinate boxes: an integer marks the form
            // dirty, and other text is erased.
            try 
            {
                int i = Convert.ToInt32(textBoxProfileLocationX.Text);
                this.isDirty = true;
            }
            catch 
            {
                textBoxProfileLocationX.Text = "";
            }
        }

        /// <summary>
        /// Profile Location Y Changed
        /// </summary>
        private void textBoxProfileLocationY_Leave(object sender, EventArgs e)
        {
            try 
            {
                int i = Convert.ToInt32(textBoxProfileLocationY.Text);
                this.isDirty = true;
            }
            catch 
            {
                textBoxProfileLocationY.Text = "";
            }
        }

        /// <summary>
        /// Profile Size X Changed
        /// </summary>
        private void textBoxProfileSizeX_Leave(object sender, EventArgs e)
        {
            // Besides the integer check, this enforces a minimum width. Typing 150 and leaving the
            // box turns the text into "200", and the item is still marked dirty.
            try 
            {
                int i = Convert.ToInt32(textBoxProfileSizeX.Text);

                // minimum size is 200
                if (i < 200) 
                {
                    textBoxProfileSizeX.Text = "200";
                }
                this.isDirty = true;
            }
            catch 
            {
                textBoxProfileSizeX.Text = "";
            }
        }

        /// <summary>
        /// Profile Size Y Changed
        /// </summary>
        private void textBoxProfileSizeY_Leave(object sender, EventArgs e)
        {
            // Minimum height rule: any integer below 100, such as 40, becomes "100" when the box
            // loses focus.
            try 
            {
                int i = Convert.ToInt32(textBoxProfileSizeY.Text);
                
                // minimum size is 100
                if (i < 100) 
                {
                    textBoxProfileSizeY.Text = "100";
                }
                this.isDirty = true;
            }
            catch 
            {
                textBoxProfileSizeY.Text = "";
            }
        }

        /// <summary>
        /// Profile Size X Changed
        /// </summary>
        private void textBoxProfileSizeX_TextChanged(object sender, EventArgs e)
        {
            // Runs on every change, including those from reset and populate code. Valid text marks
            // the form dirty. Any non-integer text, even a lone "-" typed at the start of a
            // number, empties the box immediately.
            try 
            {
                int i = Convert.ToInt32(textBoxProfileSizeX.Text);
                this.isDirty = true;
            }
            catch 
            {
                textBoxProfileSizeX.Text = "";
            }
        }

        #endregion

        /// <summary>
        /// Moves the selected row one place earlier, so it is saved and drawn one step sooner. For
        /// example, the row at index 3 is removed and inserted at index 2. The first row does not
        /// move.
        /// </summary>
        private void buttonUp_Click(object sender, System.EventArgs e)
        {
            // move an item up
            if (listViewPrintItems.SelectedItems.Count > 0) 
            {
                // check that its not the first item
                if (listViewPrintItems.SelectedIndices[0] != 0) 
                {
                    // Only one row can be selected, so this loop runs once per click.
                    foreach (int index in listViewPrintItems.SelectedIndices) 
                    {
                        ListViewItem lvi = listViewPrintItems.Items[index];
                        listViewPrintItems.Items.RemoveAt(index);
                        listViewPrintItems.Items.Insert(index-1, lvi);
                    }
                }
            }
        }

        /// <summary>
        /// Discards the Image tab's entries, which also reloads the file list and hides the
        /// thumbnail.
        /// </summary>
        private void buttonImageCancel_Click(object sender, EventArgs e)
        {
            ResetImageForm();
            isDirty = false;
        }

        /// <summary>
        /// Method to reload the image list
        /// </summary>
        private void ReloadImageList() 
        {
            // Rebuilds the image combo from the shared application-data folder. Only bare file
            // names are listed, so the printing code and the thumbnail loader must add the same
            // folder in front of each name.
            comboBoxImageList.Items.Clear();
            
            // load the images from \Templates\Images
            string folder = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            folder += "\\Selmerix\\Dive Assistant\\templates\\images";
            
            try 
            {
                // One search per extension. The results are merged and sorted afterwards, so the
                // combo is alphabetical across all four file types.
                List<string> searchTerms = new List<string>();
                searchTerms.Add("*.gif");
                searchTerms.Add("*.jpg");
                searchTerms.Add("*.png");
                searchTerms.Add("*.bmp");

                List<string> files = new List<string>();

                foreach (string term in searchTerms)
                {

                    // Directory.GetFiles throws if the folder does not exist. The catch block then
                    // shows the folder the user needs to create and leaves the combo empty.
                    string[] newfiles = Directory.GetFiles(folder, term);

                    foreach (string file in newfiles)
                    {
                        // Keeps only the text after the last directory separator, for example
                        // "logo.png" from a full path.
                        int index = file.LastIndexOf(Path.DirectorySeparatorChar);
                        files.Add(file.Substring(index + 1));
                    }
                }

                files.Sort();

                foreach (string file in files)
                {
                    comboBoxImageList.Items.Add(file);
                }
            }
            catch (Exception ex) 
            {
                // The error is both shown and written through the log4net logger named "File". The
                // combo stays empty until Reload succeeds.
                MessageBox.Show("An error has occurred while loading your image files. Please ensure that there is a [ProgramData]\\Selmerix\\Dive Assistant\\templates\\images folder on your pc.", "Error loading files");

                // log the exception
                log4net.LogManager.GetLogger("File").Error("RSSFeedProcessor, LoadHistory, " + ex.Message);
            }
        }

        /// <summary>
        /// Lets the user pick up files copied into the images folder without leaving the tab.
        /// </summary>
        private void buttonImageReload_Click(object sender, EventArgs e)
        {
            ReloadImageList();
        }

        /// <summary>
        /// Shows a thumbnail of the chosen file, fills the size boxes with its real pixel size and
        /// marks the form dirty. An index of -1, which is raised when the list is cleared, is
        /// ignored.
        /// </summary>
        private void comboBoxImageList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxImageList.SelectedIndex == -1) 
            {
                return;
            }

            // load the image from \templates\Images
            string path = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            // The path is built with backslashes and converted to the platform separator when the
            // bitmap is opened.
            path += "\\Selmerix\\Dive Assistant\\templates\\images\\" + this.comboBoxImageList.Text;

            // Loading the full bitmap throws if the file has been removed since the list was
            // built. The exception then goes to the application's thread-exception dialog.
            Bitmap image = new Bitmap(path.Replace('\\', Path.DirectorySeparatorChar));
            Bitmap resized = null;

            Size imageSize = image.Size;
          

            //resize the image
            float ratio = ((float)imageSize.Width / imageSize.Height);


            int x;
            int y;
            
            if (ratio > 1) 
            {
                // landscape
                x = 76;
                // Math.Max keeps very thin images visible. For a 1000 by 5 image, 5 * 76 / 1000
                // rounds down to 0, so the height becomes 1.
                y = Math.Max(1, imageSize.Height * 76 / imageSize.Width);
            }
            else 
            {
                // portrait
                x = Math.Max(1, imageSize.Width * 56 / imageSize.Height);
                
                // portrait
                y = 56;
            }

            // The thumbnail is an independent copy, so the full-size bitmap can be disposed at
            // once and the file is not held open.
            resized = new Bitmap(image, new Size(x,y));
            image.Dispose();

            // The previous thumbnail is disposed before being replaced, so repeated selections do
            // not pile up unreleased bitmaps.
            if (pictureBoxImage.Image != null) 
            {
                pictureBoxImage.Image.Dispose();
            }
            pictureBoxImage.Image = resized;
            pictureBoxImage.Show();

            // The size boxes start at the image's natural pixel size. The user can change them
            // afterwards to scale the printed image.
            this.textBoxImageSizeX.Text = System.Convert.ToString(imageSize.Width);
            this.textBoxImageSizeY.Text = System.Convert.ToString(imageSize.Height);
            isDirty = true;

        }

        #region Image Changed Handlers

        /// <summary>
        /// Image size and location boxes follow the same validate-on-leave rule: integers mark the
        /// form dirty, and other text is erased.
        /// </summary>
        private void textBoxImageSizeX_Leave(object sender, EventArgs e)
        {
            try 
            {
                int i = Convert.ToInt32(textBoxImageSizeX.Text);
                isDirty = true;
            }
            catch 
            {
                this.textBoxImageSizeX.Text = "";
            }
        }

        private void textBoxImageSizeY_Leave(object sender, EventArgs e)
        {
            try 
            {
                int i = Convert.ToInt32(textBoxImageSizeY.Text);
                isDirty = true;
            }
            catch 
            {
                textBoxImageSizeY.Text = "";
            }
        }

        private void textBoxImageLocationX_Leave(object sender, EventArgs e)
        {
            try 
            {
                int i = Convert.ToInt32(textBoxImageLocationX.Text);
                isDirty = true;
            }
            catch 
            {
                textBoxImageLocationX.Text = "";
            }
        }

        private void textBoxImageLocationY_Leave(object sender, EventArgs e)
        {
            try 
            {
                int i = Convert.ToInt32(textBoxImageLocationY.Text);
                isDirty = true;
            }
            catch 
            {
                textBoxImageLocationY.Text = "";
            }
        }

        #endregion

        /// <summary>
        /// Discards the Line tab's entries and puts back the default width of 1 and black.
        /// </summary>
        private void buttonLineCancel_Click(object sender, EventArgs e)
        {
            ResetLineForm();
            isDirty = false;
        }

        /// <summary>
        /// Add/Edit for the Line tab, with the same process-if-dirty, reset and mark-changed
        /// sequence as the other tabs.
        /// </summary>
        private void buttonLineAdd_Click(object sender, EventArgs e)
        {
            if (isDirty) 
            {
                ProcessLine();
            }

            ResetLineForm();

            documentChanged = true;
            isDirty = false;
        }

        private void ProcessLine()
        {
            // Both end points must be complete integers or the method stores nothing. The Leave
            // handlers have already erased invalid text.
            int x1;
            try 
            {
                x1 = System.Convert.ToInt32(textBoxLineFromX.Text);
            }
            catch 
            {
                return;
            }

            int y1;
            try 
            {
                y1 = System.Convert.ToInt32(textBoxLineFromY.Text);
            }
            catch 
            {
                return;
            }

            int x2;
            try 
            {
                x2 = System.Convert.ToInt32(textBoxLineToX.Text);
            }
            catch 
            {
                return;
            }

            int y2;
            try 
            {
                y2 = System.Convert.ToInt32(textBoxLineToY.Text);
            }
            catch 
            {
                return;
            }

            // create a printed line object
            PrintLine line = new PrintLine();
            line.StartPoint = new System.Drawing.Point(x1, y1);
            line.EndPoint = new System.Drawing.Point(x2, y2);
            line.LineColor = panelLineColour.BackColor;
            // The width comes from the fixed list "1" to "10" and defaults to "1" after a reset.
            line.Width = Convert.ToInt32(comboBoxLineWidth.Text);

            bool newLvi = false;

            ListViewItem lvi = null;
            
            if (selectedLvi == null ) 
            {
                newLvi = true;
                lvi = new ListViewItem("line");
            }
            else 
            {
                newLvi = false;
                lvi = selectedLvi;
                lvi.SubItems.Clear();
                lvi.Text = "line";
            }

            lvi.Tag = line;
            // Same row layout as LoadDocument builds for lines: both end points in the details
            // column, the start point in the X and Y columns.
            lvi.SubItems.Add("(" + line.StartPoint.X + ", " + line.StartPoint.Y + ") to (" + line.EndPoint.X + ", " + line.EndPoint.Y + ")");
            lvi.SubItems.Add(line.StartPoint.X.ToString());
            lvi.SubItems.Add(line.StartPoint.Y.ToString());

            if (newLvi) 
            {
                listViewPrintItems.Items.Add(lvi);
            }
        }

        #region Line Changed Methods

        /// <summary>
        /// Line width, colour and coordinates mark the Line tab dirty through these handlers. The
        /// coordinate boxes use the usual validate-on-leave rule.
        /// </summary>
        private void comboBoxLineWidth_SelectedIndexChanged(object sender, EventArgs e)
        {
            isDirty = true;
        }

        private void textBoxLineFromX_Leave(object sender, EventArgs e)
        {
            try 
            {
                int i = Convert.ToInt32(textBoxLineFromX.Text);
                isDirty = true;
            }
            catch 
            {
                textBoxLineFromX.Text = "";
            }
        }

        private void textBoxLineFromY_Leave(object sender, EventArgs e)
        {
            try 
            {
                int i = Convert.ToInt32(textBoxLineFromY.Text);
                isDirty = true;
            }
            catch 
            {
                textBoxLineFromY.Text = "";
            }
        }

        private void textBoxLineToX_Leave(object sender, EventArgs e)
        {
            try 
            {
                int i = Convert.ToInt32(textBoxLineToX.Text);
                isDirty = true;
            }
            catch 
            {
                textBoxLineToX.Text = "";
            }
        }

        private void textBoxLineToY_Leave(object sender, EventArgs e)
        {
            try 
            {
                int i = Convert.ToInt32(textBoxLineToY.Text);
                isDirty = true;
            }
            catch 
            {
                textBoxLineToY.Text = "";
            }
        }

        #endregion

        #region Label Changed Methods
        /// <summary>
        /// Only non-empty text marks the label dirty. Erasing the text alone does not count as an
        /// edit.
        /// </summary>
        private void textBoxLabelText_Leave(object sender, EventArgs e)
        {
            if (textBoxLabelText.Text != "") 
            {
                isDirty = true;
            }
        }

        /// <summary>
        /// Label location boxes use the same validate-on-leave rule as the other tabs.
        /// </summary>
        private void textBoxLabelLocationX_Leave(object sender, EventArgs e)
        {
            try 
            {
                int i = Convert.ToInt32(textBoxLabelLocationX.Text);
                isDirty = true;
            }
            catch 
            {
                textBoxLabelLocationX.Text = "";
            }
        }

        private void textBoxLabelLocationY_Leave(object sender, EventArgs e)
        {
            try 
            {
                int i = Convert.ToInt32(textBoxLabelLocationY.Text);
                isDirty = true;
            }
            catch 
            {
                textBoxLabelLocationY.Text = "";
            }
        }

        /// <summary>
        /// Any change to the label's font size or style counts as an unsaved edit.
        /// </summary>
        private void comboBoxLabelFontSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            isDirty = true;
        }

        private void checkBoxLabelItalic_CheckStateChanged(object sender, EventArgs e)
        {
            isDirty = true;
        }

        private void checkBoxLabelBold_CheckStateChanged(object sender, EventArgs e)
        {
            isDirty = true;
        }
        #endregion

        /// <summary>
        /// Discards the Label tab's entries and leaves edit mode.
        /// </summary>
        private void buttonLabelCancel_Click(object sender, EventArgs e)
        {
            ResetLabelForm();
            isDirty = false;
        }

        /// <summary>
        /// Add/Edit for the Label tab, with the same process-if-dirty, reset and mark-changed
        /// sequence as the other tabs.
        /// </summary>
        private void buttonLabelAdd_Click(object sender, EventArgs e)
        {
            if (isDirty) 
            {
                ProcessLabelItem();
            }

            ResetLabelForm();

            documentChanged = true;
            isDirty = false;
        }

        /// <summary>
        /// Guards tab changes. If the form being left has unsaved edits, the user chooses Yes to
        /// store them, No to drop them, or Cancel to stay. Apart from Cancel, every path ends with
        /// selectedTabPage moved to the new tab and selectedLvi cleared.
        /// </summary>
        private void tabControlPrintItems_Selecting(object sender, TabControlCancelEventArgs e)
        {
            // SelectedTab is treated here as the tab being moved to and compared with the tab
            // recorded as the current one. Calls that do not change the tab do nothing.
            TabPage selecting = tabControlPrintItems.SelectedTab;

            if (selecting != selectedTabPage) 
            {
                if (isDirty) 
                {
                    DialogResult result = MessageBox.Show("The current print item has changed. Click Yes to save " +
                        "the current item and change tabs, No to change tabs with saving and Cancel to return to " +
                        "the current item.",
                        "Save Changes", MessageBoxButtons.YesNoCancel);

                    if (result == DialogResult.Yes) 
                    {
                        // save the current item
                        if (selectedTabPage == tabPageLogItem) 
                        {
                            this.ProcessLogItem();
                            this.ResetLogItemForm();
                        }
                        else if (selectedTabPage == tabPageProfile) 
                        {
                            this.ProcessProfile();
                            this.ResetProfileForm();
                        }
                        else if (selectedTabPage == tabPageImage) 
                        {
                            this.ProcessImage();
                            this.ResetImageForm();
                        }
                        else if (selectedTabPage == tabPageLine) 
                        {
                            this.ProcessLine();
                            this.ResetLineForm();
                        }
                        else if (selectedTabPage == tabPageLabel) 
                        {
                            this.ProcessLabelItem();
                            this.ResetLabelForm();
                        }
                        
                        // change tabs
                        selectedTabPage = selecting;
                        isDirty = false;
                        selectedLvi = null;
                    }
                    else if (result == DialogResult.No) 
                    {
                        // discard changes
                        ResetLogItemForm();
                        ResetProfileForm();
                        ResetImageForm();
                        ResetLineForm();
                        ResetLabelForm();
                        
                        isDirty = false;
                        selectedLvi = null;

                        // move tabs
                        this.selectedTabPage = selecting;
                    }
                    else 
                    {
                        // Cancelling keeps the old tab and its edits. LoadSelectedItem checks
                        // SelectedTab afterwards and loads nothing in that case.
                        e.Cancel = true;
                    }
                }
                else 
                {
                    // discard changes
                    ResetLogItemForm();
                    ResetProfileForm();
                    ResetImageForm();
                    ResetLineForm();
                    ResetLabelForm();
                    
                    // move tabs
                    this.selectedTabPage = selecting;
                    this.selectedLvi = null;
                }
            }
        }

        /// <summary>
        /// Moves the selected row one place later. In a five-row list, the row at index 2 is
        /// removed and, since 2 is below the new last index 3, inserted at 3. The row at index 3
        /// fails that test and is appended, so it becomes last. The last row is appended again and
        /// stays where it is.
        /// </summary>
        private void buttonDown_Click(object sender, System.EventArgs e)
        {
            // move an item down
            if (listViewPrintItems.SelectedItems.Count > 0) 
            {
                // check that the index is within the list
                if (listViewPrintItems.SelectedIndices[0] < listViewPrintItems.Items.Count) 
                {
                    foreach (int index in listViewPrintItems.SelectedIndices) 
                    {
                        ListViewItem lvi = listViewPrintItems.Items[index];
                        listViewPrintItems.Items.RemoveAt(index);

                        if (index < listViewPrintItems.Items.Count - 1) 
                        {
                            listViewPrintItems.Items.Insert(index+1, lvi);
                        }
                        else 
                        {
                            listViewPrintItems.Items.Add(lvi);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clicking a swatch opens the shared colour dialog. Only OK changes the swatch and marks
        /// the form dirty. The swatch's background colour is what the Process method stores.
        /// </summary>
        private void panelLabelFontColour_MouseClick(object sender, MouseEventArgs e)
        {
                // See if user pressed ok.
            if (colorDialog1.ShowDialog(this) == DialogResult.OK)  
            {

                panelLabelFontColour.BackColor = colorDialog1.Color;
                isDirty = true;
            }
        }

        /// <summary>
        /// Line colour swatch, using the same OK-only rule as the other swatches.
        /// </summary>
        private void panelLineColour_MouseClick(object sender, MouseEventArgs e)
        {
                // See if user pressed ok.
            if (colorDialog1.ShowDialog(this) == DialogResult.OK)  
            {

                panelLineColour.BackColor = colorDialog1.Color;
                isDirty = true;
            }
        }

        /// <summary>
        /// Log item font colour swatch, using the same OK-only rule.
        /// </summary>
        private void panelLogItemFontColour_MouseClick(object sender, MouseEventArgs e)
        {
                // See if user pressed ok.
            if (colorDialog1.ShowDialog(this) == DialogResult.OK)  
            {

                panelLogItemFontColour.BackColor = colorDialog1.Color;
                isDirty = true;
            }
        }

        /// <summary>
        /// Method to print the preview
        /// </summary>
        private void PrintPreview() 
        {
            // Binds the preview to the document, reapplies the saved zoom and asks the control to
            // render the pages again. Rendering raises printDocument1_PrintPage, which draws the
            // rows and refreshes the Page tab's size labels.
            this.printPreviewControl2.Document = this.printDocument1;

            printPreviewControl2.Show();
            printPreviewControl2.Zoom = previewZoom;
            printPreviewControl2.UseAntiAlias = true;
            printPreviewControl2.InvalidatePreview();

            // set portrait/landscape
            if (radioButtonOrientationLandscape.Checked)
            {
                printDocument1.DefaultPageSettings.Landscape = true;
            }
            else
            {
                printDocument1.DefaultPageSettings.Landscape = false;
            }
        }
        
        /// <summary>
        /// Redraws the preview so newly added or edited rows appear. Adding a row does not refresh
        /// the preview by itself.
        /// </summary>
        private void buttonPreview_Click(object sender, EventArgs e)
        {
            PrintPreview();
        }

        /// <summary>
        /// Draws one page of the template and, as a side effect, fills the Page tab's size and
        /// margin labels. Because OriginAtMargins is set on the document, an item at (0, 0) is
        /// drawn at the top-left corner of the margins.
        /// </summary>
        private void printDocument1_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            // width and height
            float width = (float) (e.PageSettings.PaperSize.Width) / 100;
            float height = (float) (e.PageSettings.PaperSize.Height) / 100;
            
            // margins
            float bottom = (float) (e.PageSettings.Margins.Bottom) / 100;
            float top = (float) (e.PageSettings.Margins.Top) / 100;
            float left = (float) (e.PageSettings.Margins.Left) / 100;
            float right = (float) (e.PageSettings.Margins.Right) / 100;

            float dpiX = e.Graphics.DpiX ;
            float dpiY = e.Graphics.DpiY ;
            
            // the paper's height and width in device pixels
            int pixelHeight = System.Convert.ToInt32(height * dpiY);
            int pixelWidth = System.Convert.ToInt32(width * dpiX);

            // margin height
            int marginTop = System.Convert.ToInt32(top * dpiY);
            int marginBottom = System.Convert.ToInt32(bottom * dpiY);
            
            // margin width
            int marginLeft = System.Convert.ToInt32(left * dpiX);
            int marginRight = System.Convert.ToInt32(right * dpiX);
            
            // The labels show each value in pixels and in inches, for example "1100px ( 11" )".
            labelPaperType.Text = e.PageSettings.PaperSize.Kind.ToString();
            labelHeight.Text = pixelHeight + "px ( " + height + "\" )";
            labelWidth.Text = pixelWidth + "px ( " + width + "\" )";
            labelPaperMarginBottom.Text = marginBottom + "px ( " + bottom + "\" )";
            labelPaperMarginTop.Text = marginTop + "px ( " + top + "\" )";
            labelPaperMarginLeft.Text = marginLeft + "px ( " + left + "\" )";
            labelPaperMarginRight.Text = marginRight + "px ( " + right + "\" )";

            System.Drawing.Graphics g = e.Graphics;

            // loop on each item in the template
            foreach(ListViewItem lvi in this.listViewPrintItems.Items) 
            {
                object item = lvi.Tag;

                if (item is PrintImage) 
                {
                    // image
                    this.PrintImage((PrintImage) item, g);
                }
                else if (item is PrintLine)
                {
                    // line
                    this.PrintLine((PrintLine)item, g);
                }
                else if (item is PrintLabel) 
                {
                    // label
                    this.PrintLabel((PrintLabel)item, g);
                }
                else if (item is PrintLogItem)
                {
                    // log item
                    this.PrintLogItem((PrintLogItem)item, g);
                }
                else if (item is PrintProfile) 
                {
                    PrintProfile((PrintProfile)item, g);
                }
            }
        }

        /// <summary>
        /// Method to print the image
        /// </summary>
        /// <param name="image">Image to print.</param>
        /// <param name="printGraphics">Graphics to draw on.</param>
        private void PrintImage(PrintImage image, System.Drawing.Graphics printGraphics) 
        {
            // Opens the image file from the shared images folder and draws it scaled to the stored
            // size at the stored location.
            string folder = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            folder += "\\Selmerix\\Dive Assistant\\templates\\images\\";
            // Any load or draw error, such as a missing file, is swallowed, so the item is simply
            // left out of the page.
            try 
            {
                printGraphics.DrawImage(Image.FromFile((folder + image.ImagePath).Replace('\\', Path.DirectorySeparatorChar)), image.Location.X, image.Location.Y, image.ImageSize.Width, image.ImageSize.Height);
            }
            catch (Exception) 
            {
            }
        }

        /// <summary>
        /// Method to print a line
        /// </summary>
        /// <param name="line">Line to print.</param>
        /// <param name="printGraphics">Graphics to draw on.</param>
        private void PrintLine(PrintLine line, System.Drawing.Graphics printGraphics) 
        {
            // Create pen.
            System.Drawing.SolidBrush myBrush = new SolidBrush(line.LineColor);
            // The pen width is the stored whole-number width converted to float. Brush and pen are
            // disposed after the single DrawLine call.
            System.Drawing.Pen pen = new Pen(myBrush, (float)line.Width);

            // Draw line to screen.
            printGraphics.DrawLine(pen, line.StartPoint, line.EndPoint);
            myBrush.Dispose();
            pen.Dispose();
        }
        /// <summary>
        /// Method to print a label
        /// </summary>
        /// <param name="label">Label to print.</param>
        /// <param name="printGraphics">Graphics to draw on.</param>
        private void PrintLabel(PrintLabel label, System.Drawing.Graphics printGraphics) 
        {
            // Create solid brush.
            SolidBrush brush = new SolidBrush(label.FontColor);

            // Create font and brush.
            Font drawFont = new Font(label.Font, label.FontSize, (label.Bold ? FontStyle.Bold : FontStyle.Regular) | (label.Italic ? FontStyle.Italic : FontStyle.Regular));
            

            // Draw string to screen.
            printGraphics.DrawString(label.LabelText, drawFont, brush, label.Location.X, label.Location.Y, new StringFormat());
            // Brush and font are created for each label and disposed after drawing.
            brush.Dispose();
            drawFont.Dispose();
        }

        /// <summary>
        /// Method to print a text item such as dive site etc
        /// </summary>
        /// <param name="logItem">Log item to print.</param>
        /// <param name="printGraphics">Graphics to draw on.</param>
        private void PrintLogItem(PrintLogItem logItem, System.Drawing.Graphics printGraphics) 
        {
            // Create solid brush.
            SolidBrush brush = new SolidBrush(logItem.FontColor);

            // Create font and brush.
            Font drawFont = new Font(logItem.Font, logItem.FontSize, (logItem.Bold ? FontStyle.Bold : FontStyle.Regular) | (logItem.Italic ? FontStyle.Italic : FontStyle.Regular));
            
            // The 2-wide pen draws the fixed-size boxes of the signature and comments
            // placeholders.
            Pen pen = new Pen(brush, 2);

            float x = logItem.Location.X;
            float y = logItem.Location.Y;

            
            // The fixed box sizes match the sizes quoted in the log item descriptions: 345 by 100
            // for Signature and 465 by 250 for Comments. The caption is placed inside each box.
            if (logItem.LogItem == "Signature") 
            {
                // signature size is 345x100
                printGraphics.DrawRectangle(pen, x, y, 345, 100);
                printGraphics.DrawString("SIGNATURE", drawFont, brush, x + 100, y + 40);
            }
            else if (logItem.LogItem == "Comments") 
            {
                // comment size is (465x250)
                printGraphics.DrawRectangle(pen, x, y, 465, 250);
                printGraphics.DrawString("COMMENTS", drawFont, brush, x + 5, y + 5);
            }
            else if (logItem.LogItem.Contains("Conditions") || logItem.LogItem.Contains("Exposure")) 
            {
                // Any log item whose name contains "Conditions" or "Exposure" is drawn as a ticked
                // 15 by 15 checkbox together with its name.
                System.Windows.Forms.ControlPaint.DrawCheckBox(printGraphics, (int)x+20, (int)y, 15,15, ButtonState.Checked);
                printGraphics.DrawString(logItem.LogItem, drawFont, brush, x+20, y, new StringFormat());
            }
            else 
            {
                // Draw string to screen.
                printGraphics.DrawString(logItem.LogItem, drawFont, brush, x, y, new StringFormat());
            }

            brush.Dispose();
            drawFont.Dispose();
            pen.Dispose();
        }

        /// <summary>
        /// Method to print a dive profile placeholder
        /// </summary>
        /// <param name="profile">Profile to print.</param>
        /// <param name="printGraphics">Graphics to draw on.</param>
        private void PrintProfile(PrintProfile profile, System.Drawing.Graphics printGraphics) 
        {
            // Create solid brush.
            SolidBrush blackBrush = new SolidBrush(System.Drawing.Color.Black);

            // Create font and brush.
            Font drawFont = new Font(System.Drawing.FontFamily.GenericSansSerif, 14);

            // The profile is always drawn as a black, 2-wide frame captioned "PROFILE". Only the
            // stored location and size are used.
            Pen pen = new Pen(blackBrush, 2);

            int x = profile.Location.X;
            int y = profile.Location.Y;
            int x2 = profile.ImageSize.Width;
            int y2 = profile.ImageSize.Height;

            // DrawRectangle takes a width and height, so x2 and y2 here are the profile's width
            // and height, not a far corner.
            printGraphics.DrawRectangle(pen, x, y, x2, y2);
            printGraphics.DrawString("PROFILE", drawFont, blackBrush, x+2, y+2);
            blackBrush.Dispose();
            drawFont.Dispose();
            pen.Dispose();
        }

        /// <summary>
        /// Clicking the preview does nothing. Refresh and zoom are reached through its context
        /// menu.
        /// </summary>
        private void printPreviewControl2_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Removes the first selected row from the template and marks the document changed. The
        /// preview updates only on the next refresh.
        /// </summary>
        private void deleteToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            if (listViewPrintItems.SelectedItems.Count > 0) 
            {
                listViewPrintItems.Items.Remove(listViewPrintItems.SelectedItems[0]);
                this.documentChanged = true;
            }
        }

        /// <summary>
        /// Context-menu Edit. It behaves exactly like a double-click on the row.
        /// </summary>
        private void editToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            EditItem();
        }

        /// <summary>
        /// Asks to save only when the document changed. Cancel, or cancelling the save dialog after
        /// Yes, leaves everything as it is.
        /// </summary>
        private void newToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // check if the document has been edited
            if (documentChanged) 
            {
                // Same three-way prompt as Open. The list is only cleared after Yes when SaveFile
                // reports a written file, or after No. Cancel leaves everything as it is.
                DialogResult r = MessageBox.Show("Save changes to document", "Save Changes", MessageBoxButtons.YesNoCancel);

                if (r == DialogResult.Yes && SaveFile()) 
                {
                    listViewPrintItems.Items.Clear();
                    isDirty = false;
                    documentChanged = false;
                    this.PrintPreview();
                }
                else if (r == DialogResult.No) 
                {
                    listViewPrintItems.Items.Clear();
                    isDirty = false;
                    documentChanged = false;
                    this.PrintPreview();
                }
            }
            else 
            {
                // With no unsaved list changes, the list and all five forms are cleared. This
                // branch does not refresh the preview.
                listViewPrintItems.Items.Clear();
                this.ResetImageForm();
                this.ResetLabelForm();
                this.ResetLineForm();
                this.ResetLogItemForm();
                this.ResetProfileForm();

                isDirty = false;
                documentChanged = false;
            }
        }

        /// <summary>
        /// Exits at once without checking documentChanged, so unsaved rows are lost.
        /// </summary>
        private void exitToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            Application.Exit();
        }

        /// <summary>
        /// Each zoom entry stores its factor before applying it, so later PrintPreview calls keep
        /// the same zoom.
        /// </summary>
        private void toolStripMenuItemZoom25_Click(object sender, EventArgs e)
        {
            previewZoom = 0.25;
            this.printPreviewControl2.Zoom = previewZoom;
        }

        private void toolStripMenuItemZoom50_Click(object sender, EventArgs e)
        {
            previewZoom = 0.5;
            this.printPreviewControl2.Zoom = previewZoom;
        }

        private void toolStripMenuItemZoom100_Click(object sender, EventArgs e)
        {
            previewZoom = 1;
            this.printPreviewControl2.Zoom = previewZoom;
        }

        private void toolStripMenuItemZoom200_Click(object sender, EventArgs e)
        {
            previewZoom = 2;
            this.printPreviewControl2.Zoom = previewZoom;
        }

        /// <summary>
        /// Context-menu Refresh. It runs the same preview rebuild as the Preview button.
        /// </summary>
        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.PrintPreview();
        }

        /// <summary>
        /// Shows the About box modally over the editor.
        /// </summary>
        private void aboutToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            new FormAboutBox().ShowDialog();
        }

        /// <summary>
        /// Click is raised after the radio button is checked, so PrintPreview sees the new
        /// orientation and redraws the page in portrait.
        /// </summary>
        private void radioButtonOrientationPortrait_Click(object sender, System.EventArgs e)
        {
            PrintPreview();
            
        }

        /// <summary>
        /// Same as for portrait: the preview is rebuilt with the landscape setting.
        /// </summary>
        private void radioButtonOrientationLandscape_Click(object sender, System.EventArgs e)
        {
            
            PrintPreview();
        }

        /// <summary>
        /// Profile border colour swatch, using the same OK-only rule as the other swatches.
        /// </summary>
        private void panelProfileBorderColour_MouseClick(object sender, MouseEventArgs e)
        {
                // See if user pressed ok.
            if (colorDialog1.ShowDialog(this) == DialogResult.OK)  
            {

                panelProfileBorderColour.BackColor = colorDialog1.Color;
                isDirty = true;
            }
        }

        /// <summary>
        /// Profile line colour swatch, using the same OK-only rule.
        /// </summary>
        private void panelProfileLineColour_MouseClick(object sender, MouseEventArgs e)
        {
                // See if user pressed ok.
            if (colorDialog1.ShowDialog(this) == DialogResult.OK)  
            {

                panelProfileLineColour.BackColor = colorDialog1.Color;
                isDirty = true;
            }
        }

        /// <summary>
        /// Toggling the border or choosing a line width counts as an unsaved profile edit.
        /// </summary>
        private void checkBoxProfileBorder_CheckedChanged(object sender, EventArgs e)
        {
            isDirty = true;
        }

        private void comboBoxProfileLineWidth_SelectedIndexChanged(object sender, EventArgs e)
        {
            isDirty = true;
        }
    }
}
