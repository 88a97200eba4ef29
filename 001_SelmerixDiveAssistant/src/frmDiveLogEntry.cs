/*
 * Builds the dive log entry form for one Dive and sets up what the designer alone does not cover.
 * The constructor creates the designer controls first. It then attaches a numeric time sorter to
 * the profile list and stores the owning log list, the edit flag and the dive. It looks up the
 * previous dive and the current Diver through static members of formMain. A signature control is
 * laid over a placeholder panel, and the depth chart is set up with an eight-point line and axis
 * labels chosen by the dive's Unit. Dispose releases the designer's component container before the
 * base Form cleans up.
 */
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Selmerix.DiveAssistant
{
    public partial class frmDiveLogEntry : Form
    {
        /// <summary>
        /// This orders listViewProfile's rows by time, as numbers; InitializeListView attaches it.
        /// </summary>
        private ListViewColumnIntSorter lvwColumnSorter = new ListViewColumnIntSorter();
        /// <summary>
        /// The NPlot chart on the profile tab. The constructor anchors it to all four sides, gives
        /// it NPlot's default right-click menu and adds the only line plot it draws here.
        /// </summary>
        private NPlot.Windows.PlotSurface2D plotSurface;
        private TabControl tabControl;
        private TabPage tabMain;
        private TabPage tabBuddy;
        private TabPage tabNotes;
        private TabPage tabExtra;
        private Button buttonOK;
        private Button buttonCancel;
        private Label label1;
        private GroupBox groupBox1;
        private TextBox textNotes;
        private Label labelDiveRating;
        private ComboBox comboDiveRating;
        private GroupBox groupBoxBuddy;
        private GroupBox groupBoxDiveOperator;
        private Label labelOperator;
        private Label labelRating;
        private ComboBox comboBoxBuddy;
        private Label labelDate;
        private DateTimePicker dateTimePicker1;
        private Label labelLocation;
        private ComboBox comboBoxLocation;
        private Button buttonLocations;
        private Label labelSite;
        private TextBox textDiveNo;
        private Label labelsep;
        private GroupBox groupBox4;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label9;
        private TextBox textTimeInMinutes;
        private TextBox textTimeInHours;
        private TextBox textTimeOutHours;
        private GroupBox groupBoxProtection;
        private GroupBox groupBox5;
        private CheckBox checkProtectionNone;
        private CheckBox checkProtectionShorty;
        private CheckBox checkProtectionWetsuit;
        private CheckBox checkProtectionSemiDry;
        private CheckBox checkProtectionHood;
        private CheckBox checkProtectionGloves;
        private CheckBox checkProtectionBoots;
        private CheckBox checkProtectionDrySuit;
        private CheckBox checkConditionFresh;
        private CheckBox checkConditionSalt;
        private CheckBox checkConditionShore;
        private CheckBox checkConditionBoat;
        private CheckBox checkConditionSurge;
        private CheckBox checkConditionCurrent;
        private CheckBox checkConditionWaves;
        private CheckBox checkConditionSurf;
        private Label labelAir;
        private Label label10;
        private ComboBox comboOperatorRating;
        private GroupBox groupBoxTemperature;
        private TextBox textTemperatureAir;
        private TextBox textTemperatureBottom;
        private PictureBox pictureBox2;
        private Label label11;
        private TextBox textTemperatureSurface;
        private GroupBox groupBoxVisibility;
        private TextBox textVisibility;
        private GroupBox groupBoxWeights;
        private TextBox textWeights;
        private GroupBox groupBox6;
        private TextBox textAirEnd;
        private TextBox textAirTankSize;
        private TextBox textAirStart;
        private RadioButton radioVerifierBuddy;
        private RadioButton radioVerifierDiveMaster;
        private RadioButton radioVerifierInstructor;
        private TextBox textTimeOutMinutes;
        private PictureBox pictureBox3;
        private PictureBox pictureBox5;
        private PictureBox pictureBox6;
        private GroupBox groupBox3;
        private Label label19;
        private Label label18;
        private Label label17;
        private TextBox textDepth;
        private Label labelDepth;
        private Label label6;
        private Label labelPG;
        private ComboBox comboEndPG;
        private ComboBox comboStartPG;
        private CheckBox checkSafetyStop;
        private TextBox textSIMinutes;
        private TextBox textSIHours;
        private Label label2;
        private Label label7;
        private TextBox textBottomMinutes;
        private TextBox textBottomHours;
        private Label label8;
		/// <summary>
		/// The log list form passed to the constructor; it is stored here and not used again in the
		/// code shown.
		/// </summary>
		private formDiveLogs fLogs;
		/// <summary>
		/// The dive this form shows. The constructor reads its Unit for the chart label and uses it
		/// to look up prevDive, so it must be set before either step.
		/// </summary>
		private Dive aDive;
        /// <summary>
        /// The dive before aDive in formMain's dive collection, as PreviousDive returns it; whether
        /// that can be null is decided by that method.
        /// </summary>
        private Dive prevDive;

		/// <summary>
		/// The Diver object for the current diver. getCurrentDiver gives a key that getIdDiver
		/// resolves to the object.
		/// </summary>
		private Diver aDiver;

        private DecoStop pDecoStop;
		private Tank pTank;
		private ProfilePoint pProfilePoint;

        /// <summary>
        /// Must run after InitializeComponent, because listViewProfile is created there and would
        /// still be null before it. From then on the list orders its rows with lvwColumnSorter.
        /// </summary>
        private void InitializeListView()
        {
            listViewProfile.ListViewItemSorter = lvwColumnSorter;

        }
        NPlot.LinePlot profileLine = new NPlot.LinePlot();
        private bool buttonExit = false;
        /// <summary>
        /// Created when the form object is built, but shown only after the constructor copies
        /// areaSignature's bounds onto it and adds it to groupBoxVerification.
        /// </summary>
        private SignatureControl _signature = new SignatureControl();
        private bool isEdit;
        public int tableId;
        private GPSCoordinate pCoordinate;
        private Photo currentPhoto;
        /// <summary>
        /// The designer's container for non-control components. Dispose frees it, and it may be
        /// null if the designer added none.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private TabPage tabpageMultimedia;
        private Button buttonBuddies;
        private Button buttonPlan;
        private Label labelABT;
        private Label labelRNT;
        private Label labelTBT;
        private Button buttonNext;
        private Button buttonLast;
        private PictureBox pictureBoxPhoto;
        private TextBox textPhotoDescription;
        /// <summary>
        /// Holds the editMode argument exactly as the caller passed it.
        /// </summary>
        private bool bModeEdit;
        private Button buttonMaintain;
        private int photoIndex;
        private Button buttonPrint;
        private PrintDialog printDialog1;
        private ImageList imageList1;
        private Panel areaSignature;
        private GroupBox groupBoxVerification;
        private TabPage tabPageProfile;
        private Panel panelDecoStop;
        private VScrollBar vScrollBarDecoStop;
        private Label labelDecoTime;
        private Label labelDecoDepth;
        private Label label44;
        private Label label43;
        private VScrollBar vScrollBarGas;
        private Panel panelDecoStops;
        private Button buttonDecoStopsClose;
        private Label label40;
        private ListView listViewDecoStop;
        private ColumnHeader columnHeaderDecoID;
        private ColumnHeader columnHeaderDepth;
        private ColumnHeader columnHeaderTime;
        private Panel panelDecoStopEntry;
        private Label label41;
        private TextBox textBoxDecoStopTime;
        private Label label42;
        private Button buttonDecoStopsOK;
        private Button buttonDecoStopsCancel;
        private TextBox textBoxDecoStopDepth;
        private Panel panelCylinders;
        private Button buttonClose;
        private Label label33;
        private ListView listViewAir;
        private ColumnHeader columnHeaderID;
        private ColumnHeader columnHeaderSize;
        private ColumnHeader columnHeaderIn;
        private ColumnHeader columnHeaderOut;
        private ColumnHeader columnHeaderO2;
        private ColumnHeader columnHeaderN2;
        private ColumnHeader columnHeaderHe2;
        private Panel panelCylinder;
        private Label label37;
        private TextBox textBoxTanksHe;
        private Label label38;
        private TextBox textBoxTanksN2;
        private Label label39;
        private TextBox textBoxTanksO2;
        private Label label36;
        private TextBox textBoxTanksSize;
        private Label label35;
        private TextBox textBoxTanksEnd;
        private Label label34;
        private Button buttonCylinderOK;
        private Button button1;
        private TextBox textBoxTanksStart;
        private ContextMenu contextMenuDecoStopShow;
        private MenuItem menuItemShowDeco;
        private ContextMenu contextMenuDecoStop;
        private MenuItem menuItemDecoStopNew;
        private MenuItem menuItemDecoStopUpdate;
        private MenuItem menuItemDecoStopDelete;
        private ContextMenu contextMenuTanks;
        private MenuItem menuItemTanksNew;
        private MenuItem menuItemTanksDelete;
        private ContextMenu contextMenuTanksShow;
        private MenuItem menuItemTanksShow;
        private Label labelTankSizeLabel;
        private Label labelEndLabel;
        private Label labelStartLabel;
        private ContextMenu contextMenuPopup;
        private MenuItem menuItem2;
        private Panel panelProfile;
        private Button buttonProfileClose;
        private ColumnHeader columnHeaderProfileTime;
        private ColumnHeader columnHeaderProfileDepth;
        private ListView listViewProfile;
        private Panel panelProfilePoint;
        private Label label13;
        private Button button3;
        private ContextMenu contextMenuProfile;
        private MenuItem menuItem3;
        private MenuItem menuItemUpdate;
        private MenuItem menuItemDelete;
        private Button buttonProfileOK;
        private TextBox textBoxProfileDepth;
        private Label label12;
        private TextBox textBoxProfileTime;
        private ImageList imageListWeather;
        private Panel panelWeather;
        private ComboBox comboBoxWeather;
        private Label label14;
        private Button buttonWeatherOK;
        private Button buttonWeatherCancel;
        private PictureBox pictureBoxWeather;
        private Button buttonWeight;
        private CheckBox checkBoxLock;
        private Label label15;
        private ComboBox comboBoxDiveType;
        private TabPage tabPageSettings;
        private GroupBox groupBox2;
        private RadioButton radioButtonUnitMetric;
        private RadioButton radioButtonUnitImperial;
        private TabPage tabPageGPS;
        private GroupBox groupBox8;
        private ListView listViewGPS;
        private ColumnHeader columnHeaderLatitude;
        private ColumnHeader columnHeaderLongitude;
        private ColumnHeader columnHeaderComment;
        private Button buttonGPSPointOK;
        private Button buttonGPSPointCancel;
        private Label label21;
        private Label label22;
        private Label label23;
        private TextBox textBoxComment;
        private Button buttonGetCoordinate;
        private TextBox textBoxLatitude;
        private TextBox textBoxLongitude;
        private Label label24;
        private bool isKitLoading = false;
        private ContextMenu contextMenuGPS;
        private MenuItem menuItemGPSNew;
        private MenuItem menuItemGPSUpdate;
        private MenuItem menuItemGPSDelete;
        private Panel panelGPSPoint;
        private ComboBox comboBoxDiveSites;
        private Button buttonDiveSites;
        private MenuItem menuItemTanksUpdate;
        private MenuItem menuItem1;
        private MenuItem menuItem4;
        private MenuItem menuItem5;
        private Button buttonOperators;
        private ComboBox comboBoxOperator;
        private TabPage tabPageKit;
        private CheckBox checkBoxKitShow;
        private ListView listViewKit;
        private ColumnHeader columnHeaderBrand;
        private ColumnHeader columnHeaderModel;
        private ColumnHeader columnHeaderType;
        private ColumnHeader columnHeaderCheckBox;

        /// <summary>
        /// formLog is the log list that owns this entry form. dive is the dive shown and edited,
        /// and it must not be null because Unit is read from it below. The editMode flag is stored in
        /// bModeEdit.
        /// </summary>
        public frmDiveLogEntry(formDiveLogs formLog, bool editMode, Dive dive)
        {
            // Every later step touches designer-made controls such as areaSignature,
            // groupBoxVerification, plotSurface and listViewProfile, so this call has to come
            // first or those fields are null.
            InitializeComponent();
            // Attaches the sorter only after the list view exists. Calling it earlier would throw
            // a NullReferenceException.
            InitializeListView();

            fLogs = formLog;
            bModeEdit = editMode;
            aDive = dive;
            // Depends on aDive being set on the line above, since the lookup is done relative to
            // that dive.
            prevDive = formMain.dives.PreviousDive(aDive);
            // Two steps: get the current diver's key from the list, then resolve it to the Diver
            // object kept in aDiver.
            aDiver = formMain.DiverList.getIdDiver(formMain.DiverList.getCurrentDiver());

            // Location is read relative to the control's parent, and the signature goes into
            // groupBoxVerification. It lines up with areaSignature only when that panel sits
            // directly in the same group box.
            _signature.Location = areaSignature.Location;
            _signature.Size = areaSignature.Size;
            // Adding it to the group box gives the group box ownership, so the signature is
            // disposed along with the form's control tree.
            groupBoxVerification.Controls.Add(_signature);
            // Hooked after the control is placed so that pen strokes ending on it reach
            // signature_MouseUp.
            _signature.MouseUp += new MouseEventHandler(signature_MouseUp);
            // The placeholder is hidden rather than removed, so it keeps its layout slot and the
            // signature control shows in its place.
            areaSignature.Hide();

            // With all four edges anchored, the chart grows and shrinks with its container instead
            // of keeping its designer size.
            plotSurface.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            plotSurface.RightMenu = NPlot.Windows.PlotSurface2D.DefaultContextMenu;

            // A new local plot is used here, not the profileLine field. Only the OrdinateData
            // array is given, eight values from 1 to 5, with no abscissa array.
            NPlot.LinePlot linePlot = new NPlot.LinePlot();
            linePlot.OrdinateData = new int[] { 1, 5, 4, 3, 2, 5, 4, 3 };
            plotSurface.Add(linePlot);
            // The time axis label is fixed and does not depend on the unit setting.
            plotSurface.XAxis1.Label = "Time (seconds)";
            // An exact, case-sensitive string comparison. "metric" labels the depth axis in
            // metres, while "Metric", "imperial", an empty string or null all fall through to
            // feet. A null Unit does not throw here, because string == with null on one side is
            // simply false.
            if (aDive.Unit == "metric")
            {
                plotSurface.YAxis1.Label = "Depth (metres)";
            }
            else
            {
                plotSurface.YAxis1.Label = "Depth (feet)";
            }
            // Redraws the chart once, after the plot and both labels are set, so the first paint
            // shows them together.
            plotSurface.Refresh();
        }

        /// <summary>
        /// The usual designer dispose pattern. When disposing is true the call came from Dispose()
        /// and the managed components are freed. When it is false, coming from a finalizer, only
        /// the base class work runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The null check is needed because the designer creates components only when the
                // form has non-control components.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // Always runs, whatever the value of disposing, so the Form frees its window handle
            // and child controls, including the added signature control.
            base.Dispose(disposing);
        }
    }
}
