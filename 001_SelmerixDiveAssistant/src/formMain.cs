/*
 * Program entry and MDI container. Main sets the data folder under the common application data
 * directory unless one is already set, hooks UI-thread exceptions and runs the window. The
 * constructor loads the shared data before creating the Registration object. Load opens the
 * statistics pane, and the menu items open child windows parented to this form.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace Selmerix.DiveAssistant
{
	/// <summary>
	/// The MDI main window. It owns what every window shares: the data folder, the divers, the
	/// current diver's dives, the licence object and the statistics pane.
	/// </summary>
	public class formMain : Form
	{
		/// <summary>
		/// Main assigns this only when it is still null, so a value set beforehand is kept.
		/// </summary>
		public static string DataDirectory;
		public static Divers DiverList;
		public static Dives dives;
		public static Registration registration;
		public static Locations locations;
		public static DiveTables Tables;

		public formStatistics fStatistics;

		private MainMenu mainMenu;
		private MenuItem menuItemFile;
		private MenuItem menuItemExit;
		private MenuItem menuItemLog;
		private MenuItem menuItemWindow;

		/// <summary>
		/// Windows Forms needs a single-threaded apartment on the UI thread.
		/// </summary>
		[STAThread]
		public static void Main()
		{
			if (DataDirectory == null)
				DataDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Selmerix\\Dive Assistant");
			// The handler must be attached before Application.Run, or exceptions on the UI thread
			// would not reach it.
			Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
			Application.Run(new formMain());
		}

		private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
		{
			// Only the Abort result ends the application. Any other choice lets it carry on after
			// the exception.
			if (new ThreadExceptionDialog(e.Exception).ShowDialog() == DialogResult.Abort)
				Application.Exit();
		}

		public formMain()
		{
			InitializeComponent();
			// LoadData runs before Registration is created, so the shared lists exist by the time
			// it is built.
			LoadData();
			registration = new Registration();
		}

		private void InitializeComponent()
		{
			this.mainMenu = new MainMenu();
			this.menuItemFile = new MenuItem("&File");
			this.menuItemExit = new MenuItem("E&xit", new EventHandler(this.menuItemExit_Click));
			this.menuItemLog = new MenuItem("&Log");
			this.menuItemWindow = new MenuItem("&Window");
			this.menuItemWindow.MdiList = true;
			this.menuItemFile.MenuItems.Add(this.menuItemExit);
			this.menuItemLog.MenuItems.Add(new MenuItem("&Dive Log", new EventHandler(this.menuItemDiveLog_Click)));
			this.menuItemLog.MenuItems.Add(new MenuItem("L&ocations", new EventHandler(this.menuItemLocations_Click)));
			this.menuItemLog.MenuItems.Add(new MenuItem("Dive &Sites", new EventHandler(this.menuItemDiveSites_Click)));
			this.menuItemLog.MenuItems.Add(new MenuItem("Dive &Tables", new EventHandler(this.menuItemDiveTables_Click)));
			this.menuItemFile.MenuItems.Add(0, new MenuItem("&Synchronize Pocket PC...", new EventHandler(this.menuItemSync_Click)));
			this.mainMenu.MenuItems.AddRange(new MenuItem[] { this.menuItemFile, this.menuItemLog, this.menuItemWindow });

			this.ClientSize = new Size(800, 560);
			this.IsMdiContainer = true;
			this.Menu = this.mainMenu;
			this.Name = "formMain";
			this.Text = "Dive Assistant";
			this.Load += new EventHandler(this.formMain_Load);
		}

		/// <summary>
		/// Loads the divers and the current diver's dives, and primes the id counters.
		/// </summary>
		public static void LoadData()
		{
			// The divers are loaded first because the dives and locations are limited to
			// getCurrentDiver. Each LoadMaxId primes the static counter that its getNextId
			// increments; without it, ids would start again from 1.
			DiverList = new Divers();
			dives = new Dives(DiverList.getCurrentDiver());
			Dives.LoadMaxId();
			DecoStops.LoadMaxId();

			// the dive's tanks, photos and GPS points
			Tanks.LoadMaxId();
			Photos.LoadMaxId();
			GPS.LoadMaxId();

			// buddies, operators and weightings
			Buddies.LoadMaxId();
			Operators.LoadMaxId();
			Weightings.LoadMaxId();

			// dive tables
			Tables = new DiveTables();
			DiveTables.LoadMaxId();

			// locations
			locations = new Locations(DiverList.getCurrentDiver());
			Locations.LoadMaxId();
			DiveSites.LoadMaxId();
		}

		private void formMain_Load(object sender, EventArgs e)
		{
			// The pane is created on Load, so fStatistics is null and loadStatistics cannot be
			// used until Load has run.
			fStatistics = new formStatistics();
			fStatistics.MdiParent = this;
			fStatistics.Show();
			loadStatistics();
		}

		public void loadStatistics()
		{
			fStatistics.LoadStatistics();
		}

		// Dive log window
		private void menuItemDiveLog_Click(object sender, EventArgs e)
		{
			// The window opens only when formDiveLogs.formUse returns true.
			if (formDiveLogs.formUse())
			{
				formDiveLogs form = new formDiveLogs(this);
				form.MdiParent = this;
				form.Show();
			}
		}

		// Locations and dive sites windows
		private void menuItemLocations_Click(object sender, EventArgs e)
		{
			formLocations form = new formLocations();
			form.MdiParent = this;
			form.Show();
		}

		private void menuItemDiveSites_Click(object sender, EventArgs e)
		{
			// Passing null opens the dive sites window with no location given.
			FormDiveSites form = new FormDiveSites(null);
			form.MdiParent = this;
			form.Show();
		}

		// Dive tables window
		private void menuItemDiveTables_Click(object sender, EventArgs e)
		{
			if (formDiveTables.formUse())
			{
				formDiveTables form = new formDiveTables();
				form.MdiParent = this;
				form.Show();
			}
		}

		// Handheld exchange
		private OpenNETCF.Desktop.Communication.RAPI rapi = new OpenNETCF.Desktop.Communication.RAPI();

		private void menuItemSync_Click(object sender, EventArgs e)
		{
			// Every sync window opened gets the same RAPI instance owned by this form.
			formSync fSync = new formSync(rapi, this);
			fSync.MdiParent = this;
			fSync.Show();
		}

		private void menuItemExit_Click(object sender, EventArgs e)
		{
			Close();
		}
	}
}
