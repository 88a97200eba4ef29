/*
 * Runs a desktop-to-Pocket PC synchronization over RAPI, using values under the device's Dive
 * Assistant registry key as a handshake between the two sides. On load the form connects and opens
 * that key, then starts a one-second timer. Each tick reads "PocketPC Status" and "Desktop Status"
 * and moves the run forward. When the device reports 2, the desktop copies pocketpc.xml down,
 * merges it through DesktopSync, sends desktop.xml back and sets desktopReset. A later 0 from the
 * device completes the run, while device statuses -1, -2 and -4 end it as failed; on closing, the
 * device is told how the run ended.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using OpenNETCF.Desktop.Communication;
using Microsoft.Win32;

namespace Selmerix.DiveAssistant
{
	/// <summary>
	/// Summary description for formSync.
	/// </summary>
	public class formSync : System.Windows.Forms.Form
	{
		#region Windows Form Designer generated code
		private System.Windows.Forms.Timer timerSync;
		private System.Windows.Forms.ProgressBar progressBarSync;
		private System.Windows.Forms.Label labelSyncDescription;
		private System.Windows.Forms.Button buttonSyncCancel;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label7;

		/// <summary>
		/// ConnectPPC fills rk and rkDA, and every tick reads and writes through rkDA, so a tick
		/// only works after a successful connect.
		/// </summary>
		private OpenNETCF.Desktop.Communication.CERegistryKey rk = null;
		private OpenNETCF.Desktop.Communication.CERegistryKey rkDA = null;
		/// <summary>
		/// oPath holds the device's "App Path" value as read in ConnectPPC, and the tick builds
		/// both sync file paths from it.
		/// </summary>
		private object oPath, oSync;
		private Microsoft.Win32.RegistryKey rkDDA;
		/// <summary>
		/// Set once the desktop has finished its half of the file exchange. It stops states 1 and 2
		/// from redoing that work and lets state 0 count as completion.
		/// </summary>
		private bool desktopReset = false;
		/// <summary>
		/// Desktop registry root, used only to record LastSynchronized after a completed run.
		/// </summary>
		private Microsoft.Win32.RegistryKey rkD = Microsoft.Win32.Registry.LocalMachine;
		/// <summary>
		/// completed and failed decide what Closing writes to the device and what the Cancel button
		/// does.
		/// </summary>
		private bool completed = false;
		private formMain mParent;
		private bool failed;
		private bool cancelled;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button buttonSummary;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPageSummary;
		private System.Windows.Forms.TabPage tabPageDetails;
		private System.Windows.Forms.ListView listViewSummary;
		private System.Windows.Forms.ColumnHeader columnHeaderSummaryType;
		private System.Windows.Forms.ColumnHeader columnHeaderSummarySuccess;
		private System.Windows.Forms.ColumnHeader columnHeaderSummaryFailed;
		private System.Windows.Forms.ListView listViewDetails;
		private System.Windows.Forms.ColumnHeader columnHeaderDetailType;
		private System.Windows.Forms.ColumnHeader columnHeaderDetailsID;
		private System.Windows.Forms.ColumnHeader columnHeaderDetailsStatus;
		private System.Windows.Forms.ColumnHeader columnHeaderAction;
		private OpenNETCF.Desktop.Communication.RAPI m_rapi = null;
		private DesktopSync dSync = new DesktopSync();

		public formSync(OpenNETCF.Desktop.Communication.RAPI rapi, formMain parent)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			cancelled = false;
			completed = false;
			failed = false;

			m_rapi = rapi;
			mParent = parent;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(formSync));
			this.timerSync = new System.Windows.Forms.Timer(this.components);
			this.progressBarSync = new System.Windows.Forms.ProgressBar();
			this.labelSyncDescription = new System.Windows.Forms.Label();
			this.buttonSyncCancel = new System.Windows.Forms.Button();
			this.label7 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.buttonSummary = new System.Windows.Forms.Button();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPageSummary = new System.Windows.Forms.TabPage();
			this.tabPageDetails = new System.Windows.Forms.TabPage();
			this.listViewSummary = new System.Windows.Forms.ListView();
			this.columnHeaderSummaryType = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderSummarySuccess = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderSummaryFailed = new System.Windows.Forms.ColumnHeader();
			this.listViewDetails = new System.Windows.Forms.ListView();
			this.columnHeaderDetailType = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderDetailsID = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderDetailsStatus = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderAction = new System.Windows.Forms.ColumnHeader();
			this.groupBox1.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tabPageSummary.SuspendLayout();
			this.tabPageDetails.SuspendLayout();
			this.SuspendLayout();
			// 
			// timerSync
			// 
			this.timerSync.Interval = 1000;
			this.timerSync.Tick += new System.EventHandler(this.timerSync_Tick);
			// 
			// progressBarSync
			// 
			this.progressBarSync.Location = new System.Drawing.Point(8, 48);
			this.progressBarSync.Maximum = 5;
			this.progressBarSync.Name = "progressBarSync";
			this.progressBarSync.Size = new System.Drawing.Size(360, 16);
			this.progressBarSync.TabIndex = 4;
			// 
			// labelSyncDescription
			// 
			this.labelSyncDescription.Location = new System.Drawing.Point(8, 72);
			this.labelSyncDescription.Name = "labelSyncDescription";
			this.labelSyncDescription.Size = new System.Drawing.Size(368, 32);
			this.labelSyncDescription.TabIndex = 5;
			this.labelSyncDescription.Click += new System.EventHandler(this.labelSyncDescription_Click);
			// 
			// buttonSyncCancel
			// 
			this.buttonSyncCancel.Location = new System.Drawing.Point(312, 112);
			this.buttonSyncCancel.Name = "buttonSyncCancel";
			this.buttonSyncCancel.Size = new System.Drawing.Size(64, 24);
			this.buttonSyncCancel.TabIndex = 7;
			this.buttonSyncCancel.Text = "Cancel";
			this.buttonSyncCancel.Click += new System.EventHandler(this.buttonSyncCancel_Click);
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(8, 8);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(368, 32);
			this.label7.TabIndex = 6;
			this.label7.Text = "Synchronizes your Pocket PC Dive Assistant data with your Desktop Dive Assistant " +
				"data.";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.tabControl1);
			this.groupBox1.Location = new System.Drawing.Point(8, 144);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(368, 200);
			this.groupBox1.TabIndex = 8;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Synchronization Summary";
			this.groupBox1.Enter += new System.EventHandler(this.groupBox1_Enter);
			// 
			// buttonSummary
			// 
			this.buttonSummary.Location = new System.Drawing.Point(232, 112);
			this.buttonSummary.Name = "buttonSummary";
			this.buttonSummary.TabIndex = 9;
			this.buttonSummary.Text = "Summary...";
			this.buttonSummary.Visible = false;
			this.buttonSummary.Click += new System.EventHandler(this.buttonSummary_Click);
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPageSummary);
			this.tabControl1.Controls.Add(this.tabPageDetails);
			this.tabControl1.Location = new System.Drawing.Point(8, 16);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(352, 176);
			this.tabControl1.TabIndex = 0;
			// 
			// tabPageSummary
			// 
			this.tabPageSummary.Controls.Add(this.listViewSummary);
			this.tabPageSummary.Location = new System.Drawing.Point(4, 22);
			this.tabPageSummary.Name = "tabPageSummary";
			this.tabPageSummary.Size = new System.Drawing.Size(344, 150);
			this.tabPageSummary.TabIndex = 0;
			this.tabPageSummary.Text = "Summary";
			// 
			// tabPageDetails
			// 
			this.tabPageDetails.Controls.Add(this.listViewDetails);
			this.tabPageDetails.Location = new System.Drawing.Point(4, 22);
			this.tabPageDetails.Name = "tabPageDetails";
			this.tabPageDetails.Size = new System.Drawing.Size(344, 150);
			this.tabPageDetails.TabIndex = 1;
			this.tabPageDetails.Text = "Details";
			// 
			// listViewSummary
			// 
			this.listViewSummary.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							   this.columnHeaderSummaryType,
																							   this.columnHeaderSummarySuccess,
																							   this.columnHeaderSummaryFailed});
			this.listViewSummary.FullRowSelect = true;
			this.listViewSummary.Location = new System.Drawing.Point(8, 8);
			this.listViewSummary.Name = "listViewSummary";
			this.listViewSummary.Size = new System.Drawing.Size(320, 136);
			this.listViewSummary.TabIndex = 1;
			this.listViewSummary.View = System.Windows.Forms.View.Details;
			// 
			// columnHeaderSummaryType
			// 
			this.columnHeaderSummaryType.Text = "Type";
			this.columnHeaderSummaryType.Width = 108;
			// 
			// columnHeaderSummarySuccess
			// 
			this.columnHeaderSummarySuccess.Text = "Success";
			this.columnHeaderSummarySuccess.Width = 73;
			// 
			// columnHeaderSummaryFailed
			// 
			this.columnHeaderSummaryFailed.Text = "Failed";
			this.columnHeaderSummaryFailed.Width = 84;
			// 
			// listViewDetails
			// 
			this.listViewDetails.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						   this.columnHeaderDetailType,
																						   this.columnHeaderDetailsID,
																						   this.columnHeaderAction,
																						   this.columnHeaderDetailsStatus});
			this.listViewDetails.FullRowSelect = true;
			this.listViewDetails.Location = new System.Drawing.Point(8, 8);
			this.listViewDetails.Name = "listViewDetails";
			this.listViewDetails.Size = new System.Drawing.Size(328, 136);
			this.listViewDetails.TabIndex = 1;
			this.listViewDetails.View = System.Windows.Forms.View.Details;
			// 
			// columnHeaderDetailType
			// 
			this.columnHeaderDetailType.Text = "Type";
			this.columnHeaderDetailType.Width = 90;
			// 
			// columnHeaderDetailsID
			// 
			this.columnHeaderDetailsID.Text = "ID";
			this.columnHeaderDetailsID.Width = 40;
			// 
			// columnHeaderDetailsStatus
			// 
			this.columnHeaderDetailsStatus.Text = "Success";
			// 
			// columnHeaderAction
			// 
			this.columnHeaderAction.Text = "Action";
			this.columnHeaderAction.Width = 116;
			// 
			// formSync
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(386, 144);
			this.Controls.Add(this.buttonSummary);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.progressBarSync);
			this.Controls.Add(this.labelSyncDescription);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.buttonSyncCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "formSync";
			this.ShowInTaskbar = false;
			this.Text = "Pocket PC Synchronization";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.formSync_Closing);
			this.Load += new System.EventHandler(this.formSync_Load);
			this.groupBox1.ResumeLayout(false);
			this.tabControl1.ResumeLayout(false);
			this.tabPageSummary.ResumeLayout(false);
			this.tabPageDetails.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// If the device is absent or the connect fails, the dialog opens already finished, with a
		/// full bar and a Close button. Otherwise the timer is enabled and one tick runs straight
		/// away, so the first status check does not wait a second.
		/// </summary>
		private void formSync_Load(object sender, System.EventArgs e)
		{
			if(  m_rapi != null )
			{
				if( m_rapi.DevicePresent == false )
				{ 
					buttonSyncCancel.Text = "Close";
					progressBarSync.Value = 5;
					labelSyncDescription.Text = "Pocket PC not present. Click Close to exit.";
					timerSync.Enabled = false;
				}
				else
				{
					try
					{
						if( ConnectPPC() == false )
						{
							buttonSyncCancel.Text = "Close";
							progressBarSync.Value = 5;
							labelSyncDescription.Text = "Could not connect to the Pocket PC. Click Close to exit.";
						}
						else
						{
							timerSync.Enabled = true;
							timerSync_Tick(sender,e);
						}
					}
					catch
					{
					}
				} 
			}
		}

		private void timerSync_Tick(object sender, System.EventArgs e)
		{
			try
			{ 
				if(  m_rapi == null )
					return;

				// A dropped connection is reopened on each tick, and ConnectPPC also reopens rkDA.
				if(  m_rapi.Connected == false )
					ConnectPPC();

				object o;
				int status, pocketPCStatus;
				bool syncProfiles = true;

				// A missing or non-numeric value becomes -1. For the device status this selects
				// the failure branch, so a value of "abc" shows "Synchronization failed on the
				// Pocket PC".
				o = rkDA.GetValue("PocketPC Status");
				if(  o != null )
				{
					try
					{
						pocketPCStatus = int.Parse(o.ToString() );
					}
					catch
					{
						pocketPCStatus = -1;
					}
				}
				else
					pocketPCStatus = -1;
 
				o = rkDA.GetValue("Desktop Status");
				if(  o != null )
				{
					try
					{
						status = int.Parse( o.ToString() );
					}
					catch
					{
						status = -1;
					}
				}
				else
					status = -1;
				 
				// Statuses outside the handled cases leave the dialog as it is until the next
				// tick.
				switch( pocketPCStatus )
				{
					// Every failure branch resets the device's Desktop Status to 0 and stops
					// polling, so Closing writes 0 rather than -2.
					case -4:
						buttonSyncCancel.Text = "Close";
						failed = true;
						progressBarSync.Value = 5;
						timerSync.Enabled  = false;
						labelSyncDescription.Text = "Connection lost with Pocket PC";
						rkDA.SetValue("Desktop Status","0");
						break;
					case -2:
						buttonSyncCancel.Text = "Close";
						failed = true;
						progressBarSync.Value = 5;
						timerSync.Enabled  = false;
						labelSyncDescription.Text = "Synchronization cancelled on the Pocket PC";
						rkDA.SetValue("Desktop Status","0");
						break;
					case -1:
						buttonSyncCancel.Text = "Close";
						failed = true;
						progressBarSync.Value = 5;
						timerSync.Enabled  = false;
						labelSyncDescription.Text = "Synchronization failed on the Pocket PC";
						rkDA.SetValue("Desktop Status","0");
						break;
					case 1:
						// Once desktopReset is set, the device is processing desktop.xml and the
						// label already says so, so nothing changes here.
						if(  desktopReset == false )
						{
							labelSyncDescription.Text = "Pocket PC is processing data";
							this.Refresh();
							progressBarSync.Value = 1;
						}
						break;
					case 2:
						// A Desktop Status of 4 means the desktop half is already done, so the
						// exchange is not repeated.
						if(  ( status != 4  )  &&  ( desktopReset == false ) )
						{
							string remoteFile, localFile;
							// Desktop Status steps 1 to 4 tell the device how far the desktop has
							// got: 1 copying down, 2 processing, 3 copying up, 4 done. The
							// progress bar follows the same steps out of a maximum of 5, and the
							// timer stays off until step 4 is written.
							timerSync.Enabled = false;
							rkDA.SetValue("Desktop Status","1");
							labelSyncDescription.Text = "Transferring file from Pocket PC";
							this.Refresh();

							// NUL characters in the registry string are stripped first. The path
							// is joined directly to "sync\\", so the stored App Path has to end in
							// a separator.
							string path = oPath.ToString().Replace("\0","");
							remoteFile = path + "sync\\pocketpc.xml";
							localFile = formMain.DataDirectory + "\\sync\\pocketpc.xml";
						
							m_rapi.CopyFileFromDevice( localFile, remoteFile, true);
							rkDA.SetValue("Desktop Status","2");
							
							progressBarSync.Value = 2;							
							labelSyncDescription.Text = "Processing data";
							this.Refresh();

							// syncProfiles stays true when the value is missing, but becomes false
							// when it is present and cannot be parsed as a bool.
							o = rkDA.GetValue("Sync Profiles");
							if(  o != null )
							{
								try
								{
									syncProfiles = bool.Parse( o.ToString() );
								}
								catch
								{
									syncProfiles = false;
								}
							}
							// The downloaded file is passed first to ProcessPocketPC and then to
							// SyncData, both with the same profile flag.
							dSync.ProcessPocketPC( localFile, syncProfiles );
							dSync.SyncData( localFile, syncProfiles );
							rkDA.SetValue("Desktop Status","3");

							progressBarSync.Value = 3;
							labelSyncDescription.Text  = "Transferring file to Pocket PC";
							this.Refresh();
						
							localFile = formMain.DataDirectory + "\\sync\\desktop.xml";
							remoteFile = path + "sync\\desktop.xml";
							m_rapi.CopyFileToDevice(localFile,remoteFile,true );
							progressBarSync.Value = 4;
							rkDA.SetValue("Desktop Status","4");
							labelSyncDescription.Text = "Pocket PC is processing data";
							this.Refresh();
							timerSync.Enabled = true;
							desktopReset = true;
						}
						break;
					case 0:
						// A 0 seen before the desktop exchange, such as an idle device, is
						// ignored; only a 0 after desktopReset means the device finished.
						if(  desktopReset == true )
						{
							buttonSyncCancel.Text = "Close";
							progressBarSync.Value = 5;
							timerSync.Enabled  = false;
							dSync.ClearDelete();
							labelSyncDescription.Text  = "Synchronization complete";
							this.buttonSummary.Visible = true;
							this.Refresh();
							// The device status is cleared and LastSynchronized written only after
							// these reloads succeed. An exception in them falls to the catch,
							// which marks the run failed.
							ReloadMaxIds();
							// The divers, dives and locations held in memory are read again, so
							// the windows refreshed on Close show what came from the Pocket PC.
							formMain.LoadData();
							rkDA.SetValue("Desktop Status","0");
							// If the desktop key does not exist, OpenSubKey returns null, the next
							// call throws, and the catch handles it.
							rkDDA = rkD.OpenSubKey("SOFTWARE\\Selmerix\\Dive Assistant", true);
							rkDDA.SetValue("LastSynchronized", Connection.DateString( DateTime.Now ) );
							rkDDA.Close();
							this.completed = true;

						}
						break;
				}

			}
			catch( Exception ex )
			{
				// Both device statuses are set to -1 through SetDeviceValue, which swallows
				// errors, since the failure may be the connection itself.
				Log.LogEntry(ex.Message,"formSync", "timerSync_Tick");
				SetDeviceValue("Desktop Status","-1");
				SetDeviceValue("PocketPC Status","-1");
				buttonSyncCancel.Text = "Close";
				failed  = true;
				progressBarSync.Value = 5;
				timerSync.Enabled  = false;
			}
		}

		/// <summary>
		/// Calls LoadMaxId on each record type in turn, after synchronized data has been loaded.
		/// </summary>
		private void ReloadMaxIds()
		{
			Dives.LoadMaxId();
			DiveQualifications.LoadMaxId();
			Buddies.LoadMaxId();
			Locations.LoadMaxId();
			DiveSites.LoadMaxId();
			DiveKits.LoadMaxId();
			KitServiceHistories.LoadMaxId();
			DiveTables.LoadMaxId();
			DecoStops.LoadMaxId();
			Tanks.LoadMaxId();
			Photos.LoadMaxId();
			Weightings.LoadMaxId();
			GPS.LoadMaxId();
			Operators.LoadMaxId();
		}
		/// <summary>
		/// Before completion, the button asks for confirmation and writes -1 to the device on Yes.
		/// The form closes whatever the answer, and Closing then writes its own Desktop Status.
		/// </summary>
		private void buttonSyncCancel_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.Form frmTemp;

			if( completed == false )
			{
				DialogResult dr = MessageBox.Show("Do you want to cancel and exit?","Cancel Sync",MessageBoxButtons.YesNo,MessageBoxIcon.None,MessageBoxDefaultButton.Button1);
				if( dr == DialogResult.Yes )
					SetDeviceValue("Desktop Status", "-1" ); 
			}
			else
			{
				try
				{
					// After completion, open MDI children that show locations, buddies or dives
					// are refreshed so they reflect the imported data.
					System.Windows.Forms.Form[] frmChildren = MdiParent.MdiChildren;
					for( int i = 0; i < frmChildren.Length; i++ )
					{
						frmTemp = frmChildren[i];
						if( frmTemp is FormDiveSites )
						{
							FormDiveSites fTemp = (FormDiveSites)frmTemp;
							fTemp.LoadLocations();
						}

						if( frmTemp is FormDiveSite )
						{
							FormDiveSite fTemp = (FormDiveSite)frmTemp;
							fTemp.LoadLocations();
						}
						else if( frmTemp is frmDiveLogEntry )
						{
							frmDiveLogEntry fTemp = (frmDiveLogEntry)frmTemp;
							fTemp.LoadLocations();
							fTemp.LoadBuddyList();
						}
						else if( frmTemp is formDiveLogs )
						{
							formDiveLogs fTemp = (formDiveLogs)frmTemp;
							fTemp.LoadDives();						
						}
					}
				}
				catch( Exception ex )
				{
					Log.LogEntry(ex.Message,"formSync","buttonSyncCancel_Click");
				}
			}

			
			this.Close();
		}

		/// <summary>
		/// Returns false when there is no RAPI object or when any step throws, including reading
		/// the device key. The values read here are kept for the whole run.
		/// </summary>
		private bool ConnectPPC()
		{
			try
			{
				if(  m_rapi != null )
				{
					m_rapi.Connect( true );
					rk = OpenNETCF.Desktop.Communication.CERegistry.LocalMachine;
					rkDA = rk.OpenSubKey("SOFTWARE\\Selmerix\\Dive Assistant");
					oSync = rkDA.GetValue("PPC Sync");
					oPath = rkDA.GetValue("App Path");
					return true;
				}

				return false;
			}
			catch
			{
				return false;
			}
		}
 
		/// <summary>
		/// Writes a value to the device registry key; a device that can no longer be reached, or
		/// whose key could not be opened, is left as it is.
		/// </summary>
		private void SetDeviceValue(string name, string value)
		{
			try
			{
				rkDA.SetValue(name, value);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Writes -2 to tell the device the desktop cancelled, reconnecting first when the
		/// connection had dropped.
		/// </summary>
		private void CancelSync()
		{
			if(  m_rapi != null )
			{
				try
				{
					// A live connection is used as it is; otherwise one reconnect is tried before
					// -2 is written.
					if( m_rapi.Connected == true || ConnectPPC() == true )
					{
						rkDA.SetValue("Desktop Status", "-2" );
					}
				}
				catch
				{
				}
			}
		}

		private void formSync_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Statistics on the parent are reloaded on every close, whether the run succeeded or
			// not.
			if(  mParent != null )
				mParent.fStatistics.LoadStatistics();

			// A run that neither completed nor failed is reported to the device as cancelled (-2);
			// otherwise its Desktop Status is reset to 0.
			if( ( completed == false ) && ( failed == false ) )
				CancelSync();
			else
				SetDeviceValue("Desktop Status", "0" );

			timerSync.Enabled = false;			
		}

		private void labelSyncDescription_Click(object sender, System.EventArgs e)
		{
		
		}

		private void groupBox1_Enter(object sender, System.EventArgs e)
		{
		
		}

		private void buttonSummary_Click(object sender, System.EventArgs e)
		{
			// The form starts with a client height of 144, which hides the results group box at y
			// 144; 384 brings it into view.
			this.Height = 384;
			LoadResults();
		}

		private void LoadResults()
		{
			SyncResult sr;
			ListViewItem i;
			ArrayList summary = dSync.Results.Summary;

			listViewSummary.Items.Clear();
			// Each summary row shows counts as upload/download, so 3 uploaded and 2 downloaded
			// successes read "3/2".
			foreach( SyncResultSummary srs in summary )
			{
				 i = new ListViewItem( srs.Type );
				i.SubItems.Add( srs.UploadSuccess.ToString() + "/"
					+ srs.DownloadSuccess.ToString() );
				i.SubItems.Add( srs.UploadFail.ToString() + "/"
					+ srs.DownloadFail.ToString() );
				listViewSummary.Items.Add( i );

			}


			listViewDetails.Items.Clear();
			if(  dSync.Results != null )
			{
				for( int x = 0; x < dSync.Results.Count; x++ )
				{
					sr = (SyncResult)dSync.Results[x];
					// Any Direction other than "Upload" is labelled as a download.
					if( sr.Direction == "Upload" )
					{
						i = new ListViewItem( sr.Type + "(Upload)" );
					}
					else
					{
						i = new ListViewItem( sr.Type + "(Download)" );
					}
					i.SubItems.Add( sr.ID.ToString() );
					i.SubItems.Add( sr.Action.ToString() );
					i.SubItems.Add( sr.Success.ToString() );
					listViewDetails.Items.Add( i );
				}
			}


		}
	}
}
