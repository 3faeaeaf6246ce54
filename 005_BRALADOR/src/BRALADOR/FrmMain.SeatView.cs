/*
 * Drives the main form's seat-layout and bottom info areas. It fills the program-usage and
 * hardware grids with one placeholder row per PC and packs the enabled zones onto buttons btnZone1
 * to btnZone6. Zone clicks, saves and closing are forwarded to mainTableView, whose null value
 * means the layout editor is closed. Click handlers write "T"/"F" into tab label Tags, which the
 * paint handlers read to place the orange indicator. The bottom panel's visibility and height are
 * persisted to settingIni.
 */
using App.Services;
using DevExpress.XtraGrid.Views.Grid;
using BRALADOR.Class;
using static BRALADOR.Core.Win32Api;
using BRALADOR.CustomControl;
using NPL.Popup;
using NPL.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
namespace BRALADOR;

public partial class FrmMain : Form
{
	/// <summary>
	/// Binds the native CAT_Print export of KisCatDll.dll under the managed name CAT_Print3 with
	/// the cdecl convention; the byte buffer and its length are passed as separate arguments.
	/// </summary>
	[DllImport("KisCatDll.dll", EntryPoint = "CAT_Print", CallingConvention = CallingConvention.Cdecl)]
	private static extern int CAT_Print3(int nType, int nQty, byte[] pData, int iLen);

	/// <summary>
	/// Resets the program-usage grid to one row per PC. Row index i holds PC number i+1, with every
	/// field "-" except ClassName, which is empty.
	/// </summary>
	private void UpdateProgramUsageRows()
	{
		try
		{
			DataTable dataTable;
			// The schema is built only on the first call; later calls reuse the bound DataTable,
			// so the columns and the grid binding stay in place.
			if (programListGrid.DataSource == null)
			{
				dataTable = new DataTable();
				dataTable.Columns.Add("PcNo", typeof(string));
				dataTable.Columns.Add("MemberName", typeof(string));
				dataTable.Columns.Add("MemberID", typeof(string));
				dataTable.Columns.Add("Caption", typeof(string));
				dataTable.Columns.Add("ProcessName", typeof(string));
				dataTable.Columns.Add("ClassName", typeof(string));
				programListGrid.DataSource = dataTable;
			}
			else
			{
				dataTable = (DataTable)programListGrid.DataSource;
			}
			// Clearing before refilling makes the row count follow TotalPcCount exactly: if it
			// drops from 40 to 30, the grid ends with 30 rows, not 70.
			dataTable.Rows.Clear();
			for (int i = 0; i < AppSettings.getInstance.TotalPcCount; i++)
			{
				DataRow dataRow = dataTable.NewRow();
				// PC numbers are 1-based strings, so i = 0 gives "1".
				dataRow["PcNo"] = (i + 1).ToString();
				dataRow["MemberName"] = "-";
				dataRow["MemberID"] = "-";
				dataRow["Caption"] = "-";
				dataRow["ProcessName"] = "-";
				dataRow["ClassName"] = "";
				dataTable.Rows.Add(dataRow);
			}
			// The rows were changed in place on the already-bound table, so the DevExpress grid is
			// told to reload them.
			programListGrid.RefreshDataSource();
		}
		catch (Exception ex)
		{
			// Exceptions are logged and not rethrown, so a failure midway leaves only the rows
			// added before it.
			Logger.Write(ex, LogLevel.Error, "D:\\MyProject\\New_NPL\\NPL\\NPL\\FrmMain.cs", "UpdateUseProgramRowCount", 5891);
		}
	}

	/// <summary>
	/// Same reset pattern as the program-usage grid, applied to the hardware grid; the Old* columns
	/// sit beside the current RAM, CPU and VGA values and start as "-" too.
	/// </summary>
	private void UpdateHardwareRows()
	{
		try
		{
			DataTable dataTable;
			if (pcStatusGrid.DataSource == null)
			{
				dataTable = new DataTable();
				dataTable.Columns.Add("PcNo", typeof(string));
				dataTable.Columns.Add("OS", typeof(string));
				dataTable.Columns.Add("HDD", typeof(string));
				dataTable.Columns.Add("RAM", typeof(string));
				dataTable.Columns.Add("CPU", typeof(string));
				dataTable.Columns.Add("VGA", typeof(string));
				dataTable.Columns.Add("BootTime", typeof(string));
				dataTable.Columns.Add("ClientVer", typeof(string));
				dataTable.Columns.Add("OldRAM", typeof(string));
				dataTable.Columns.Add("OldCPU", typeof(string));
				dataTable.Columns.Add("OldVGA", typeof(string));
				pcStatusGrid.DataSource = dataTable;
			}
			else
			{
				dataTable = (DataTable)pcStatusGrid.DataSource;
			}
			// Clears existing rows so a repeated call replaces them rather than appending a second
			// set.
			dataTable.Rows.Clear();
			for (int i = 0; i < AppSettings.getInstance.TotalPcCount; i++)
			{
				DataRow dataRow = dataTable.NewRow();
				dataRow["PcNo"] = (i + 1).ToString();
				dataRow["OS"] = "-";
				dataRow["HDD"] = "-";
				dataRow["RAM"] = "-";
				dataRow["CPU"] = "-";
				dataRow["VGA"] = "-";
				dataRow["BootTime"] = "-";
				dataRow["ClientVer"] = "-";
				dataRow["OldRAM"] = "-";
				dataRow["OldCPU"] = "-";
				dataRow["OldVGA"] = "-";
				dataTable.Rows.Add(dataRow);
			}
			pcStatusGrid.RefreshDataSource();
		}
		catch (Exception ex)
		{
			Logger.Write(ex, LogLevel.Error, "D:\\MyProject\\New_NPL\\NPL\\NPL\\FrmMain.cs", "UpdateUseHardwareRowCount", 5949);
		}
	}

	/// <summary>
	/// Packs enabled zones onto buttons btnZone1 to btnZone6 in list order; a disabled zone uses no
	/// button number. With isLoad true the zones come from pcZoneInfoList, otherwise from
	/// AppSettings.ZoneInfoList. Example: zones 0 and 2 enabled and zone 1 disabled gives btnZone1
	/// for zone 0, btnZone2 for zone 2, and btnZone3 to btnZone6 hidden.
	/// </summary>
	private void SetZoneButtons(bool isLoad)
	{
		int buttonNo = 1;
		Control control = null;
		// Both lists are indexed 0 to 5, so each must hold at least six entries.
		for (int i = 0; i < 6; i++)
		{
			if (isLoad)
			{
				if (pcZoneInfoList[i].IsUse != 1)
				{
					continue;
				}
				control = Enumerable.FirstOrDefault(seatLayoutPanel.Controls.Find("btnZone" + buttonNo, true));
				if (control != null)
				{
					control.Text = pcZoneInfoList[i].ZoneName;
					// Tag keeps the zone's own ZoneNo as text. SelectZone parses it later, so a
					// button's number and its zone number can differ.
					control.Tag = pcZoneInfoList[i].ZoneNo.ToString();
					control.Visible = pcZoneInfoList[i].IsUse == 1;
					// The button counter moves on only after a button has been filled.
					buttonNo++;
				}
			}
			else
			{
				if (AppSettings.getInstance.ZoneInfoList[i].IsUse != 1)
				{
					continue;
				}
				control = Enumerable.FirstOrDefault(seatLayoutPanel.Controls.Find("btnZone" + buttonNo, true));
				if (control != null)
				{
					control.Text = AppSettings.getInstance.ZoneInfoList[i].ZoneName;
					control.Tag = AppSettings.getInstance.ZoneInfoList[i].ZoneNo.ToString();
					control.Visible = AppSettings.getInstance.ZoneInfoList[i].IsUse == 1;
					buttonNo++;
				}
			}
		}
		// buttonNo is one past the last filled button, so with two zones shown, buttons 3 to 6 are
		// hidden here.
		for (int j = buttonNo; j <= 6; j++)
		{
			control = Enumerable.FirstOrDefault(seatLayoutPanel.Controls.Find("btnZone" + j, true));
			control.Visible = false;
		}
	}

	/// <summary>
	/// The refresh goes to mainTableView2 only while the editable layout view is closed.
	/// </summary>
	public void RefreshTableView()
	{
		if (mainTableView == null)
		{
			mainTableView2.RefreshTableView();
		}
	}

	/// <summary>
	/// Closes the layout editor. If it has unsaved changes, the user is asked to confirm, and any
	/// answer other than OK keeps it open.
	/// </summary>
	private void OnTableViewClosing(object sender, EventArgs e)
	{
		if (mainTableView == null)
		{
			return;
		}
		if (mainTableView.IsChangeTableViewInfo() && FrmMessageBox.MsgBox("자리 배치 변경사항이 존재합니다.\n그래도 닫으시겠습니까?", this, "알림", MessageBoxButtons.OKCancel) != DialogResult.OK)
        {
            return;
        }
		// The view is removed from the form before it is disposed, and the field is then nulled;
		// the other handlers here test for null to tell that the editor is closed.
		base.Controls.Remove(mainTableView);
		mainTableView.Dispose();
		mainTableView = null;
		// Switches back to the normal view: the action buttons and the bottom toggle are shown and
		// the seat layout panel is hidden.
		actionButtonPanel.Visible = true;
		seatLayoutPanel.Visible = false;
		bottomToggleButton.Visible = true;
	}

	/// <summary>
	/// Collects the PC and block position changes from the open editor and sends them, together
	/// with the current zone list, in one server message.
	/// </summary>
	private void OnSaveLayoutClick(object sender, EventArgs e)
	{
		if (mainTableView != null)
		{
			List<NPL_MESSAGE_MAIN_PC_POSITION_CHANGE_LIST> pcChanges = new List<NPL_MESSAGE_MAIN_PC_POSITION_CHANGE_LIST>();
			List<NPL_MESSAGE_MAIN_BLOCK_POSITION_CHANGE_LIST> blockChanges = new List<NPL_MESSAGE_MAIN_BLOCK_POSITION_CHANGE_LIST>();
			mainTableView.CollectPositionChanges(ref pcChanges, ref blockChanges);
			// A positionModeIcon Tag of "T" sends class number 1; any other value sends 2.
			int classNo = ((positionModeIcon.Tag.ToString() == "T") ? 1 : 2);
			serverMessenger.SendNplServer_MSG_NPL_MAIN_PCBLOCK_POSITION_CHANGE(connectionHandle, adminName, classNo, pcChanges, blockChanges, pcZoneInfoList);
		}
	}

	/// <summary>
	/// Opens zone settings as a modal dialog. An empty working zone list uses the constructor that
	/// takes only the local zone info.
	/// </summary>
	private void OnZoneSettingClick(object sender, EventArgs e)
	{
		FrmZoneSetting frmZoneSetting = null;
		frmZoneSetting = ((pcZoneInfoList.Count == 0) ? new FrmZoneSetting(localZoneInfo) : new FrmZoneSetting(pcZoneInfoList, localZoneInfo));
		frmZoneSetting.SaveLocalZoneInfo = localZoneInfo;
		frmZoneSetting.ShowDialog();
		// An empty SaveZoneInfoList is treated as no result, and the current zones are left
		// unchanged.
		if (frmZoneSetting.SaveZoneInfoList.Count != 0)
		{
			// The list is refilled in place rather than replaced, so any holder of this same list
			// object, such as the table view, sees the new zones.
			pcZoneInfoList.Clear();
			pcZoneInfoList.AddRange(frmZoneSetting.SaveZoneInfoList);
			localZoneInfo = frmZoneSetting.SaveLocalZoneInfo;
			// Rebuilds the buttons from the edited working list, then selects button 1.
			SetZoneButtons(isLoad: true);
			SelectZone(1);
			if (mainTableView != null)
			{
				mainTableView.UpdateZoneInfo(pcZoneInfoList);
			}
			// Only local state has changed here and nothing is sent to the server; the message
			// tells the user to press the save button to apply.
			FrmMessageBox.MsgBox("임시 저장되었습니다.\n적용하기 위해서는 우측 상단\n[저장] 버튼을 눌러 주세요.", null, "알림", MessageBoxButtons.OK);
		}
	}

	/// <summary>
	/// Toggles the bottom info panel and stores its state as "0" or "1" under
	/// MainViewInfo/BottomInfoWindow.
	/// </summary>
	private void OnBottomToggleClick(object sender, EventArgs e)
	{
		if (bottomInfoPanel.Visible)
		{
			bottomToggleButton.BackgroundImage = Resources.BOTTOM_LOG_BTN_OPEN;
			// Collapsing Panel2 and narrowing the splitter to 1 px hides the bottom area; opening
			// it restores a 5 px splitter.
			bottomSplitContainer.Panel2Collapsed = true;
			bottomSplitContainer.SplitterWidth = 1;
			bottomInfoPanel.Visible = false;
			settingIni.Write("MainViewInfo", "BottomInfoWindow", "0");
		}
		else
		{
			bottomToggleButton.BackgroundImage = Resources.BOTTOM_LOG_BTN_CLOSE;
			bottomSplitContainer.Panel2Collapsed = false;
			bottomSplitContainer.SplitterWidth = 5;
			bottomInfoPanel.Visible = true;
			// Called only after the panel is made visible, because AdjustBottomPanel does nothing
			// while the panel is hidden.
			AdjustBottomPanel();
			settingIni.Write("MainViewInfo", "BottomInfoWindow", "1");
		}
		// Lays the form out again for the new split.
		LayoutControls(null, null);
	}

	/// <summary>
	/// Pins a 352 px memo column to the right with an 8 px margin and puts the three grids in the
	/// same spot to its left. For a 1200x300 panel, the memo sits at x 840 with size 352x248, and
	/// each grid is 824x248.
	/// </summary>
	private void LayoutBottomControls(object sender, EventArgs e)
	{
		memoBox2.Location = new Point(bottomInfoPanel.Width - 352 - 8, 8);
		memoBox2.Size = new Size(352, bottomInfoPanel.Height - 16 - 36);
		// The memo icon goes directly under the memo box, in the 36 px left free at the bottom.
		memoIcon.Location = new Point(bottomInfoPanel.Width - 352 - 8, memoBox2.Bottom);
		systemLogIcon.Location = new Point(memoBox2.Left - systemLogIcon.Width - 12, 12);
		// The three grids overlap, and OnSideTabClick shows only one of them. They start 3 px
		// below the tab row, leaving room for the indicator strip.
		systemLogGrid.Location = new Point(8, InfoLabel.Bottom + 3);
		programListGrid.Location = new Point(8, InfoLabel.Bottom + 3);
		pcStatusGrid.Location = new Point(8, InfoLabel.Bottom + 3);
		systemLogGrid.Size = new Size(bottomInfoPanel.Width - 352 - 24, bottomInfoPanel.Height - 52);
		programListGrid.Size = new Size(bottomInfoPanel.Width - 352 - 24, bottomInfoPanel.Height - 52);
		pcStatusGrid.Size = new Size(bottomInfoPanel.Width - 352 - 24, bottomInfoPanel.Height - 52);
	}

	/// <summary>
	/// Each zone handler passes a button number from 1 to 6, not a zone number; SelectZone looks up
	/// the zone from that button's Tag.
	/// </summary>
	private void OnZone1Click(object sender, EventArgs e)
	{
		SelectZone(1);
	}

	private void OnZone2Click(object sender, EventArgs e)
	{
		SelectZone(2);
	}

	private void OnZone3Click(object sender, EventArgs e)
	{
		SelectZone(3);
	}

	private void OnZone4Click(object sender, EventArgs e)
	{
		SelectZone(4);
	}

	private void OnZone5Click(object sender, EventArgs e)
	{
		SelectZone(5);
	}

	private void OnZone6Click(object sender, EventArgs e)
	{
		SelectZone(6);
	}

	/// <summary>
	/// While the editor is open, gives button zoneNo the selected images and all other buttons the
	/// normal ones. It then shows the zone whose ZoneNo is stored in that button's Tag. Nothing
	/// happens while the editor is closed.
	/// </summary>
	private void SelectZone(int zoneNo)
	{
		if (mainTableView != null)
		{
			Control control = null;
			for (int i = 0; i < 6; i++)
			{
				control = Enumerable.FirstOrDefault(seatLayoutPanel.Controls.Find("btnZone" + (i + 1), true));
				if (control == null)
				{
					continue;
				}
				UcActionButton ucActionButton = control as UcActionButton;
				if (ucActionButton != null)
				{
					if (i + 1 == zoneNo)
					{
						ucActionButton.Image1 = Resources.PC_SEAT_POSITION_ZONE_SELECT_L;
						ucActionButton.Image2 = Resources.PC_SEAT_POSITION_ZONE_SELECT_M;
						ucActionButton.Image3 = Resources.PC_SEAT_POSITION_ZONE_SELECT_R;
					}
					else
					{
						ucActionButton.Image1 = Resources.PC_SEAT_POSITION_ZONE_L;
						ucActionButton.Image2 = Resources.PC_SEAT_POSITION_ZONE_M;
						ucActionButton.Image3 = Resources.PC_SEAT_POSITION_ZONE_R;
					}
					// Each button is repainted at once so the image change shows.
					ucActionButton.Invalidate();
				}
			}
			control = Enumerable.FirstOrDefault(seatLayoutPanel.Controls.Find("btnZone" + zoneNo, true));
			// Example: if button 2 was filled with the zone whose ZoneNo is 5, the table view
			// receives SelectZone(5).
			mainTableView.SelectZone(int.Parse(control.Tag.ToString()));
		}
	}

	/// <summary>
	/// Passes the flag to the table view only while the editor is open.
	/// </summary>
	private void ApplyZoneToTable(int nTimeClassFlag)
	{
		if (mainTableView != null)
		{
			mainTableView.SetPanelState(nTimeClassFlag);
		}
	}

	/// <summary>
	/// Centres the toggle on the split container and places its bottom 2 px below the splitter
	/// line, then saves SplitterDistance as the height. Example: Left 0, Width 1000 and a toggle
	/// 100 wide gives x 450; Top 50, distance 400 and a toggle 20 high gives y 432.
	/// </summary>
	private void AdjustBottomPanel()
	{
		if (bottomInfoPanel.Visible)
		{
			bottomToggleButton.Location = new Point(bottomSplitContainer.Left + (bottomSplitContainer.Width - bottomToggleButton.Width) / 2, bottomSplitContainer.Top + bottomSplitContainer.SplitterDistance - bottomToggleButton.Height + 2);
			settingIni.Write("MainViewInfo", "BottomInfoWindowHeight", bottomSplitContainer.SplitterDistance.ToString());
		}
	}

	private void OnSplitterMoved(object sender, SplitterEventArgs e)
	{
		AdjustBottomPanel();
		// Clearing ActiveControl moves focus off the splitter after a drag.
		base.ActiveControl = null;
	}

	private void OnSplitterMouseUp(object sender, MouseEventArgs e)
	{
		// OnSplitterMoved does not read its arguments, so passing null is harmless.
		OnSplitterMoved(sender, null);
	}

	/// <summary>
	/// Sizes every column as a share of systemLogGrid's width out of 3000; all three grids get the
	/// same width in LayoutBottomControls. Integer division truncates: a width of 1500 gives 60 px
	/// for share 120 and 180 px for share 360. Hardware columns after index 7 keep their widths.
	/// </summary>
	private void ResizeGridColumns(object sender, EventArgs e)
	{
		int width = systemLogGrid.Width;
		int totalRatio = 3000;
		systemLogView.Columns[0].Width = width * 120 / totalRatio;
		systemLogView.Columns[1].Width = width * 120 / totalRatio;
		systemLogView.Columns[2].Width = width * 360 / totalRatio;
		systemLogView.Columns[3].Width = width * 100 / totalRatio;
		systemLogView.Columns[4].Width = width * 100 / totalRatio;
		systemLogView.Columns[5].Width = width * 100 / totalRatio;
		systemLogView.Columns[6].Width = width * 100 / totalRatio;
		processGridView.Columns[0].Width = width * 50 / totalRatio;
		processGridView.Columns[1].Width = width * 100 / totalRatio;
		processGridView.Columns[2].Width = width * 150 / totalRatio;
		processGridView.Columns[3].Width = width * 350 / totalRatio;
		processGridView.Columns[4].Width = width * 350 / totalRatio;
		hardwareView.Columns[0].Width = width * 50 / totalRatio;
		hardwareView.Columns[1].Width = width * 100 / totalRatio;
		hardwareView.Columns[2].Width = width * 300 / totalRatio;
		hardwareView.Columns[3].Width = width * 80 / totalRatio;
		hardwareView.Columns[4].Width = width * 200 / totalRatio;
		hardwareView.Columns[5].Width = width * 200 / totalRatio;
		hardwareView.Columns[6].Width = width * 70 / totalRatio;
		hardwareView.Columns[7].Width = width * 100 / totalRatio;
	}

	/// <summary>
	/// Alternates row backgrounds by handle parity: even handles get the darker 54 and odd handles
	/// the lighter 62. Negative handles such as -1 leave a remainder of -1 in C#, so they also get
	/// 62.
	/// </summary>
	private void OnGridRowStyle(object sender, RowStyleEventArgs e)
	{
		if (e.RowHandle % 2 == 0)
		{
			e.Appearance.BackColor = Color.FromArgb(54, 54, 54);
		}
		else
		{
			e.Appearance.BackColor = Color.FromArgb(62, 62, 62);
		}
	}

	/// <summary>
	/// Draws a 3 px dark strip across the full width, starting 2 px below SplitterDistance, over
	/// the splitter bar.
	/// </summary>
	private void PaintSplitterLine(object sender, PaintEventArgs e)
	{
		Graphics graphics = e.Graphics;
		int splitterDistance = bottomSplitContainer.SplitterDistance;
		using (Brush brush = new SolidBrush(Color.FromArgb(30, 30, 30)))
		{
			Rectangle rect = new Rectangle(0, splitterDistance + 2, bottomSplitContainer.Width, 3);
			graphics.FillRectangle(brush, rect);
		}
	}

	/// <summary>
	/// Draws the header in three slices: the left cap, a stretched centre starting at the left
	/// cap's width, and the right cap flush with the right edge. Widths come from the form's own
	/// Width, not from the painted control. Nearest-neighbour interpolation keeps the stretched
	/// centre sharp. The hamburger icon is then drawn at a fixed 26,23.
	/// </summary>
	private void PaintZoneHeader(object sender, PaintEventArgs e)
	{
		e.Graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
		Image leftImage = Resources.MAIN_ZONE_VIEW_L;
		Image centerImage = Resources.MAIN_ZONE_VIEW_C;
		Image rightImage = Resources.MAIN_ZONE_VIEW_R;
		if (leftImage != null && centerImage != null && rightImage != null)
		{
			e.Graphics.DrawImage(leftImage, new Rectangle(0, 0, leftImage.Width, leftImage.Height));
			e.Graphics.DrawImage(centerImage, new Rectangle(leftImage.Width, 0, base.Width - rightImage.Width * 2, centerImage.Height));
			e.Graphics.DrawImage(rightImage, new Rectangle(base.Width - rightImage.Width, 0, rightImage.Width, rightImage.Height));
		}
		Image hamburgerImage = Resources.ACTION_HAMBURGER;
		Point location = new Point(26, 23);
		e.Graphics.DrawImage(hamburgerImage, new Rectangle(location, new Size(hamburgerImage.Width, hamburgerImage.Height)));
	}

	/// <summary>
	/// The detail area counts as visible exactly when leftSplitContainer is visible.
	/// </summary>
	internal bool IsDetailVisible()
	{
		return leftSplitContainer.Visible;
	}

	/// <summary>
	/// Limits the splitter to 645 px: a drag to 700 is reset to 645. The mouse-up path passes null,
	/// which skips the limit check and only clears focus.
	/// </summary>
	private void OnDetailSplitterMoved(object sender, SplitterEventArgs e)
	{
		int maxDistance = 645;
		if (e != null && e.SplitY > maxDistance)
		{
			leftSplitContainer.SplitterDistance = maxDistance;
		}
		base.ActiveControl = null;
	}

	private void OnDetailSplitterMouseUp(object sender, MouseEventArgs e)
	{
		OnDetailSplitterMoved(sender, null);
	}

	private void PaintDetailSplitter(object sender, PaintEventArgs e)
	{
		e.Graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
		Image splitterImage = Resources.DETAIL_SPLITTER;
		// Draws the splitter grip at a fixed x of 125, 1 px below the splitter line.
		e.Graphics.DrawImage(splitterImage, new Rectangle(new Point(125, leftSplitContainer.SplitterDistance + 1), new Size(splitterImage.Width, splitterImage.Height)));
	}

	/// <summary>
	/// Paints a grey 3 px baseline under the detail tabs, then an orange segment under the active
	/// tab, found from the Tags. The first tab is the default when neither other Tag is "T".
	/// Segments start at cumulative label widths: the second begins at 8 + overviewTab.Width.
	/// </summary>
	private void PaintTabIndicator(object sender, PaintEventArgs e)
	{
		e.Graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
		Rectangle rect;
		using (Brush brush = new SolidBrush(Color.FromArgb(112, 112, 112)))
		{
			e.Graphics.FillRectangle(brush, 8, overviewTab.Bottom, detailHost.Width - 16, 3);
		}
		rect = new Rectangle(8, overviewTab.Bottom, overviewTab.Width, 3);
		if (addWaitMemberLabel.Tag.ToString() == "T")
		{
			rect = new Rectangle(8 + overviewTab.Width, addWaitMemberLabel.Bottom, addWaitMemberLabel.Width, 3);
		}
		else if (doneModeLabel.Tag.ToString() == "T")
		{
			rect = new Rectangle(8 + overviewTab.Width + addWaitMemberLabel.Width, doneModeLabel.Bottom, doneModeLabel.Width, 3);
		}
		using (Brush brush2 = new SolidBrush(Color.FromArgb(255, 153, 0)))
		{
			e.Graphics.FillRectangle(brush2, rect);
		}
	}

	/// <summary>
	/// Switches the detail tab. It writes the Tags that PaintTabIndicator reads, shows the matching
	/// panel and bolds the active label. The overview tab hides both panels. An empty-list label
	/// appears when its grid has zero rows.
	/// </summary>
	private void OnTabLabelClick(object sender, MouseEventArgs e)
	{
		if (sender is Label label)
		{
			if (label == overviewTab)
			{
				overviewTab.Tag = "T";
				addWaitMemberLabel.Tag = "F";
				doneModeLabel.Tag = "F";
				listPanel.Visible = false;
				leftPanelControl.Visible = false;
				overviewTab.ForeColor = Color.White;
				// Each click builds a new Font from the current style with the Bold flag set or
				// cleared, so repeated clicks do not stack the style.
				overviewTab.Font = new Font(overviewTab.Font, overviewTab.Font.Style | FontStyle.Bold);
				addWaitMemberLabel.ForeColor = Color.FromArgb(194, 194, 194);
				addWaitMemberLabel.Font = new Font(addWaitMemberLabel.Font, addWaitMemberLabel.Font.Style & ~FontStyle.Bold);
				doneModeLabel.ForeColor = Color.FromArgb(194, 194, 194);
				doneModeLabel.Font = new Font(doneModeLabel.Font, doneModeLabel.Font.Style & ~FontStyle.Bold);
			}
			else if (label == addWaitMemberLabel)
			{
				overviewTab.Tag = "F";
				addWaitMemberLabel.Tag = "T";
				doneModeLabel.Tag = "F";
				listPanel.Visible = true;
				leftPanelControl.Visible = false;
				listEmptyLabel.Visible = listPanelView.RowCount == 0;
				overviewTab.ForeColor = Color.FromArgb(194, 194, 194);
				overviewTab.Font = new Font(overviewTab.Font, overviewTab.Font.Style & ~FontStyle.Bold);
				addWaitMemberLabel.ForeColor = Color.White;
				addWaitMemberLabel.Font = new Font(addWaitMemberLabel.Font, addWaitMemberLabel.Font.Style | FontStyle.Bold);
				doneModeLabel.ForeColor = Color.FromArgb(194, 194, 194);
				doneModeLabel.Font = new Font(doneModeLabel.Font, doneModeLabel.Font.Style & ~FontStyle.Bold);
			}
			else if (label == doneModeLabel)
			{
				overviewTab.Tag = "F";
				addWaitMemberLabel.Tag = "F";
				doneModeLabel.Tag = "T";
				leftPanelControl.Visible = true;
				listPanel.Visible = false;
				summaryEmptyLabel.Visible = doneGridView.RowCount == 0;
				overviewTab.ForeColor = Color.FromArgb(194, 194, 194);
				overviewTab.Font = new Font(overviewTab.Font, overviewTab.Font.Style & ~FontStyle.Bold);
				addWaitMemberLabel.ForeColor = Color.FromArgb(194, 194, 194);
				addWaitMemberLabel.Font = new Font(addWaitMemberLabel.Font, addWaitMemberLabel.Font.Style & ~FontStyle.Bold);
				doneModeLabel.ForeColor = Color.White;
				doneModeLabel.Font = new Font(doneModeLabel.Font, doneModeLabel.Font.Style | FontStyle.Bold);
			}
		}
		// Repaints only the 3 px strip under the tabs, which makes PaintTabIndicator move the
		// indicator.
		detailHost.Invalidate(new Rectangle(0, overviewTab.Bottom, detailHost.Width, 3));
	}

	/// <summary>
	/// Both detail panels fill the same area below the tab row, and OnTabLabelClick decides which
	/// one is visible.
	/// </summary>
	private void LayoutDetailPanels(object sender, EventArgs e)
	{
		listPanel.Location = new Point(8, overviewTab.Bottom + 3);
		listPanel.Size = new Size(detailHost.Width - 16, detailHost.Height - (overviewTab.Bottom + 3));
		leftPanelControl.Location = new Point(8, overviewTab.Bottom + 3);
		leftPanelControl.Size = new Size(detailHost.Width - 16, detailHost.Height - (overviewTab.Bottom + 3));
	}

	/// <summary>
	/// Switches the bottom tab. The Tag and label styling change even without permission, but the
	/// grid and log icon stay hidden when IsAuthorityFromName denies the named right. The log icon
	/// can appear only on the first tab.
	/// </summary>
	private void OnSideTabClick(object sender, MouseEventArgs e)
	{
		bool hasAuthority = true;
		if (sender is Label label)
		{
			if (label == InfoLabel)
			{
				if (!authority.IsAuthorityFromName("메인-시스템로그"))
				{
					hasAuthority = false;
				}
				InfoLabel.Tag = "T";
				programListTab.Tag = "F";
				pcStatusTab.Tag = "F";
				systemLogGrid.Visible = hasAuthority;
				programListGrid.Visible = false;
				pcStatusGrid.Visible = false;
				InfoLabel.ForeColor = Color.White;
				InfoLabel.Font = new Font(InfoLabel.Font, InfoLabel.Font.Style | FontStyle.Bold);
				programListTab.ForeColor = Color.FromArgb(194, 194, 194);
				programListTab.Font = new Font(programListTab.Font, programListTab.Font.Style & ~FontStyle.Bold);
				pcStatusTab.ForeColor = Color.FromArgb(194, 194, 194);
				pcStatusTab.Font = new Font(pcStatusTab.Font, pcStatusTab.Font.Style & ~FontStyle.Bold);
				systemLogIcon.Visible = hasAuthority;
			}
			else if (label == programListTab)
			{
				if (!authority.IsAuthorityFromName("메인-사용프로그램조회"))
				{
					hasAuthority = false;
				}
				InfoLabel.Tag = "F";
				programListTab.Tag = "T";
				pcStatusTab.Tag = "F";
				programListGrid.Visible = hasAuthority;
				systemLogGrid.Visible = false;
				pcStatusGrid.Visible = false;
				InfoLabel.ForeColor = Color.FromArgb(194, 194, 194);
				InfoLabel.Font = new Font(InfoLabel.Font, InfoLabel.Font.Style & ~FontStyle.Bold);
				programListTab.ForeColor = Color.White;
				programListTab.Font = new Font(programListTab.Font, programListTab.Font.Style | FontStyle.Bold);
				pcStatusTab.ForeColor = Color.FromArgb(194, 194, 194);
				pcStatusTab.Font = new Font(pcStatusTab.Font, pcStatusTab.Font.Style & ~FontStyle.Bold);
				systemLogIcon.Visible = false;
			}
			else if (label == pcStatusTab)
			{
				if (!authority.IsAuthorityFromName("메인-손님PC상태확인"))
				{
					hasAuthority = false;
				}
				InfoLabel.Tag = "F";
				programListTab.Tag = "F";
				pcStatusTab.Tag = "T";
				pcStatusGrid.Visible = hasAuthority;
				programListGrid.Visible = false;
				systemLogGrid.Visible = false;
				InfoLabel.ForeColor = Color.FromArgb(194, 194, 194);
				InfoLabel.Font = new Font(InfoLabel.Font, InfoLabel.Font.Style & ~FontStyle.Bold);
				programListTab.ForeColor = Color.FromArgb(194, 194, 194);
				programListTab.Font = new Font(programListTab.Font, programListTab.Font.Style & ~FontStyle.Bold);
				pcStatusTab.ForeColor = Color.White;
				pcStatusTab.Font = new Font(pcStatusTab.Font, pcStatusTab.Font.Style | FontStyle.Bold);
				systemLogIcon.Visible = false;
			}
		}
		// Repaints the strip under the bottom tabs so PaintSideTabIndicator redraws the indicator.
		bottomInfoPanel.Invalidate(new Rectangle(0, InfoLabel.Bottom, bottomInfoPanel.Width, 3));
	}

	/// <summary>
	/// Same indicator logic as the detail tabs. The baseline spans systemLogGrid's width, and
	/// InfoLabel is the default tab.
	/// </summary>
	private void PaintSideTabIndicator(object sender, PaintEventArgs e)
	{
		e.Graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
		Rectangle rect;
		using (Brush brush = new SolidBrush(Color.FromArgb(112, 112, 112)))
		{
			e.Graphics.FillRectangle(brush, 8, InfoLabel.Bottom, systemLogGrid.Width, 3);
			rect = new Rectangle(8, InfoLabel.Bottom, InfoLabel.Width, 3);
			if (programListTab.Tag.ToString() == "T")
			{
				rect = new Rectangle(8 + InfoLabel.Width, programListTab.Bottom, programListTab.Width, 3);
			}
			else if (pcStatusTab.Tag.ToString() == "T")
			{
				rect = new Rectangle(8 + InfoLabel.Width + programListTab.Width, pcStatusTab.Bottom, pcStatusTab.Width, 3);
			}
		}
		using (Brush brush2 = new SolidBrush(Color.FromArgb(255, 153, 0)))
		{
			e.Graphics.FillRectangle(brush2, rect);
		}
	}

	/// <summary>
	/// Rebuilds the menu each time it opens, from the string in contextMenu.Tag. A null Tag leaves
	/// the menu with no items.
	/// </summary>
	private void OnContextMenuOpening(object sender, CancelEventArgs e)
	{
		contextMenu.Items.Clear();
		if (contextMenu.Tag == null)
		{
			return;
		}
		// Each Tag names a window and a row kind. Member rows get one more entry than non-member
		// rows, blank-area tags get fewer, and an unmatched tag falls through to a single default
		// item. Some captions end in spaces, and those spaces are part of the text passed to
		// AddMenuItem.
		switch (contextMenu.Tag.ToString())
		{
		case "대기손님창_회원":
			AddMenuItem("요금제 판매", OnContextMenuClick);
			AddMenuItem("서비스시간 지급 ", OnContextMenuClick);
			contextMenu.Items.Add(new ToolStripSeparator());
			AddMenuItem("회원정보", OnContextMenuClick);
			AddMenuItem("대기회원 추가", OnContextMenuClick);
			contextMenu.Items.Add(new ToolStripSeparator());
			AddMenuItem("삭제하기", OnContextMenuClick);
			AddMenuItem("전체삭제", OnContextMenuClick);
			break;
		case "대기손님창_비회원":
			AddMenuItem("요금제 판매", OnContextMenuClick);
			AddMenuItem("서비스시간 지급 ", OnContextMenuClick);
			contextMenu.Items.Add(new ToolStripSeparator());
			AddMenuItem("대기회원 추가", OnContextMenuClick);
			contextMenu.Items.Add(new ToolStripSeparator());
			AddMenuItem("삭제하기", OnContextMenuClick);
			AddMenuItem("전체삭제", OnContextMenuClick);
			break;
		case "대기손님창_공백":
			AddMenuItem("대기회원 추가 ", OnContextMenuClick);
			contextMenu.Items.Add(new ToolStripSeparator());
			AddMenuItem("전체삭제", OnContextMenuClick);
			break;
		case "계산된손님창_회원":
			AddMenuItem("종료취소 ", OnContextMenuClick);
			contextMenu.Items.Add(new ToolStripSeparator());
			AddMenuItem("회원정보", OnContextMenuClick);
			contextMenu.Items.Add(new ToolStripSeparator());
			AddMenuItem("삭제하기", OnContextMenuClick);
			AddMenuItem("전체삭제", OnContextMenuClick);
			break;
		case "계산된손님창_비회원":
			AddMenuItem("종료취소 ", OnContextMenuClick);
			contextMenu.Items.Add(new ToolStripSeparator());
			AddMenuItem("삭제하기", OnContextMenuClick);
			AddMenuItem("전체삭제", OnContextMenuClick);
			break;
		case "계산된손님창_공백":
			AddMenuItem("전체삭제", OnContextMenuClick);
			break;
		case "시스템로그창":
			AddMenuItem("하단 시스템로그 전체 삭제     ", OnContextMenuClick);
			break;
		case "사용 프로그램창":
			AddMenuItem("유료게임 등록", OnContextMenuClick);
			AddMenuItem("차단 프로그램 등록  ", OnContextMenuClick);
			AddMenuItem("게임이용등급 등록", OnContextMenuClick);
			break;
		default:
			AddMenuItem("개발자 확인 ", OnContextMenuClick);
			break;
		}
	}
}
