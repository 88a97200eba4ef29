using System;
using System.Windows.Forms;

namespace Selmerix.DiveAssistant
{
	public partial class frmDiveLogEntry
	{
		private void LoadProfileChart()
		{
		}

		private void ReloadProfileChart()
		{
		}

		private void LoadGPS()
		{
		}

		private void LoadDiveKitUsed()
		{
		}

		private void plotSurface_DoubleClick(object sender, System.EventArgs e)
		{
		}

		private void textAirEnd_Leave(object sender, System.EventArgs e)
		{
		}

		private void textAirTankSize_Leave(object sender, System.EventArgs e)
		{
		}

		private void buttonDecoStopsOK_Click(object sender, System.EventArgs e)
		{
		}

		private void buttonDecoStopsCancel_Click(object sender, System.EventArgs e)
		{
		}

		private void buttonDecoStopsClose_Click(object sender, System.EventArgs e)
		{
		}

		private void listViewDecoStop_DoubleClick(object sender, System.EventArgs e)
		{
		}

		private void listViewDecoStop_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		private void contextMenuDecoStop_Popup(object sender, System.EventArgs e)
		{
		}

		private void menuItemDecoStopNew_Click(object sender, System.EventArgs e)
		{
		}

		private void menuItemDecoStopUpdate_Click(object sender, System.EventArgs e)
		{
		}

		private void menuItemDecoStopDelete_Click(object sender, System.EventArgs e)
		{
		}

		private void contextMenuDecoStopShow_Popup(object sender, System.EventArgs e)
		{
		}

		private void menuItemShowDeco_Click(object sender, System.EventArgs e)
		{
		}

		private void vScrollBarDecoStop_ValueChanged(object sender, System.EventArgs e)
		{
		}

		private void buttonCylinderOK_Click(object sender, System.EventArgs e)
		{
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
		}

		private void buttonClose_Click(object sender, System.EventArgs e)
		{
		}

		private void listViewAir_DoubleClick(object sender, System.EventArgs e)
		{
		}

		private void contextMenuTanks_Popup(object sender, System.EventArgs e)
		{
		}

		private void menuItemTanksNew_Click(object sender, System.EventArgs e)
		{
		}

		private void menuItemTanksUpdate_Click(object sender, System.EventArgs e)
		{
		}

		private void menuItemTanksDelete_Click(object sender, System.EventArgs e)
		{
		}

		private void contextMenuTanksShow_Popup(object sender, System.EventArgs e)
		{
		}

		private void menuItemTanksShow_Click(object sender, System.EventArgs e)
		{
		}

		private void vScrollBarGas_ValueChanged(object sender, System.EventArgs e)
		{
		}

		private void checkBoxKitShow_CheckedChanged(object sender, System.EventArgs e)
		{
		}

		private void listViewKit_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
		}

		private void listViewKit_ColumnClick(object sender, ColumnClickEventArgs e)
		{
		}

		private void buttonProfileOK_Click(object sender, System.EventArgs e)
		{
		}

		private void button3_Click(object sender, System.EventArgs e)
		{
		}

		private void listViewProfile_DoubleClick(object sender, System.EventArgs e)
		{
		}

		private void contextMenuProfile_Popup(object sender, System.EventArgs e)
		{
		}

		private void menuItem3_Click(object sender, System.EventArgs e)
		{
		}

		private void menuItemUpdate_Click(object sender, System.EventArgs e)
		{
		}

		private void menuItemDelete_Click(object sender, System.EventArgs e)
		{
		}

		private void buttonProfileClose_Click(object sender, System.EventArgs e)
		{
		}

		private void buttonOrganisationOK_Click(object sender, System.EventArgs e)
		{
		}

		private void buttonOrganisationCancel_Click(object sender, System.EventArgs e)
		{
		}

		private void buttonGetCoordinate_Click(object sender, System.EventArgs e)
		{
		}

		private void listViewGPS_DoubleClick(object sender, System.EventArgs e)
		{
		}

		private void contextMenuGPS_Popup(object sender, System.EventArgs e)
		{
		}

		private void menuItemGPSNew_Click(object sender, System.EventArgs e)
		{
		}

		private void menuItemGPSUpdate_Click(object sender, System.EventArgs e)
		{
		}

		private void menuItemGPSDelete_Click(object sender, System.EventArgs e)
		{
		}

		private void buttonMaintain_Click(object sender, System.EventArgs e)
		{
		}

		private void buttonLast_Click(object sender, System.EventArgs e)
		{
		}

		private void buttonNext_Click(object sender, System.EventArgs e)
		{
		}

		private void pictureBoxPhoto_DoubleClick(object sender, System.EventArgs e)
		{
		}
	}
}
