/*
 * Exercises the TELBEZO SSIO driver as a host would. NewGUI gives a screen for a group name, and
 * the settings of one driver id come from DriverAPIs. UpdateData(false) loads those settings into
 * the controls and UpdateData(true) saves them back. The Device helper stores the address before
 * building a device screen and calls ControlInitialize before any load. Assertions check both what
 * the controls show and what the settings table holds.
 */
using ComSystem.Drivers.TELBEZO_SSIO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using EditDriver = ComSystem.BaseClasses.EditDriver;

// Each job as the host runs it: NewGUI and DriverAPIs of one DriverProperty.
public class DriverTests {
	/// <summary>
	/// xUnit builds a new instance for each test, so every test starts with an empty settings
	/// table.
	/// </summary>
	DriverProperty m_dp = new DriverProperty();

	/// <summary>
	/// DriverAPIs(1) returns the same table on each call, so values written here are the ones read
	/// by screens from NewGUI(1, ...).
	/// </summary>
	EditDriver.DriverAPIs Api {
		get { return m_dp.DriverAPIs(1); }
	}

	/// <summary>
	/// A name that ControlGet cannot find gives null, and a control of another type throws on the
	/// cast, failing the test either way.
	/// </summary>
	static T Get<T>(EditDriver.DriverControl dc, string strName) where T : Control {
		return (T)dc.ControlGet(strName);
	}

	// a device screen, initialised as the host does
	DeviceControl Device(string strGroup, string strAddress) {
		// The address is stored and also passed to ControlInitialize, so the load sees the same
		// string the host would hand over.
		Api["dev,address"] = strAddress;
		DeviceControl dc = (DeviceControl)m_dp.NewGUI(1, strGroup);
		dc.ControlInitialize(strGroup, 0, strAddress);
		return dc;
	}

	[Fact]
	public void IdentityComesFromTheStringTable() {
		Assert.Equal("SSIO", m_dp.GetPropertyName(1));
		Assert.Equal("TELBEZO", m_dp.GetPropertyMakerName(1));
	}

	[Fact]
	public void NewGUIGivesEachGroupItsScreen() {
		Assert.IsType<PortControl>(m_dp.NewGUI(1, "guiportsio"));
		Assert.IsType<EditDriver.DriverControl>(m_dp.NewGUI(1, "guimachinesio"));
		foreach (string strGroup in new[] { "guibitdevice", "guiworddevice", "guidsystemdevice" }) {
			// Id 2 shows that a screen is bound to the settings of the id it was asked for.
			DeviceControl dc = Assert.IsType<DeviceControl>(m_dp.NewGUI(2, strGroup));
			Assert.Same(m_dp.DriverAPIs(2), dc.DriverAPIs);
			Assert.Equal(strGroup, dc.Group);
		}
		Assert.Null(m_dp.NewGUI(1, "guiother"));
	}

	[Fact]
	public void PortScreenLoadsAndSavesTheCodes() {
		Api["[sio],siotype"] = "2";
		// Speed is stored as a code: "0096" loads as 9600, and saving combo index 6 stores "1152".
		Api["[sio],speed"] = "0096";
		// Parity "4" loads as Odd, and choosing Even saves "2", so codes are not item indexes.
		Api["[sio],parity"] = "4";
		Api["[sio],flow"] = "4";
		Api["[sio],retry"] = "3";
		PortControl pc = (PortControl)m_dp.NewGUI(1, "guiportsio");
		Assert.Equal(0u, pc.UpdateData(false));
		Assert.Equal("9600", Get<ComboBox>(pc, "cbSpeed").Text);
		Assert.True(Get<RadioButton>(pc, "rdRS422_2").Checked);
		Assert.True(Get<RadioButton>(pc, "rdParityOdd").Checked);
		Assert.True(Get<RadioButton>(pc, "rdFlowEr").Checked);
		Assert.Equal("3", Get<NumericUpDown>(pc, "udRetry").Text);

		Get<ComboBox>(pc, "cbSpeed").SelectedIndex = 6;
		Get<RadioButton>(pc, "rdParityEven").Checked = true;
		Get<RadioButton>(pc, "rdLength8").Checked = true;
		Get<NumericUpDown>(pc, "udTxWait").Text = "20";
		Assert.Equal(0u, pc.UpdateData(true));
		Assert.Equal("1152", Api["[sio],speed"]);
		Assert.Equal("2", Api["[sio],parity"]);
		Assert.Equal("2", Api["[sio],length"]);
		// siotype keeps "2" because the RS-422 2-wire radio is still checked when saving.
		Assert.Equal("2", Api["[sio],siotype"]);
		Assert.Equal("20", Api["[sio],txwait"]);

		// After loading these settings, the screen disables 7-bit length and XON/XOFF, hides the
		// station box, and puts Default in the bottom-right corner.
		Assert.False(Get<Control>(pc, "rdLength7").Enabled);
		Assert.False(Get<Control>(pc, "rdFlowXONXOFF").Enabled);
		Assert.False(Get<Control>(pc, "udStation").Visible);
		Button bn = Get<Button>(pc, "bnDefault");
		Assert.Equal(new System.Drawing.Point(pc.Width - bn.Width, pc.Height - bn.Height), bn.Location);
	}

	[Fact]
	public void SummaryShowsTheStoredPortSettings() {
		Api["[sio],siotype"] = "1";
		Api["[sio],speed"] = "0192";
		Api["[sio],length"] = "2";
		Api["[sio],parity"] = "2";
		Api["[sio],stop"] = "1";
		Api["[sio],flow"] = "1";
		Api["[sio],timeout"] = "5";
		Api["[sio],retry"] = "3";
		Api["[sio],txwait"] = "10";
		// The summary joins the shown texts in exchange order: interface, speed, length, parity,
		// stop, flow, then timeout, retry and tx wait. Any other key gives null.
		Assert.Equal("RS-232C, 19200, 8 bits, Even, 1 bit, None, 5, 3, 10", m_dp.GetPropertySummary(1, "[sio,summary]"));
		Assert.Null(m_dp.GetPropertySummary(1, "[sio],speed"));
	}

	[Fact]
	public void DeviceLoadShowsTheStoredAddress() {
		DeviceControl dc = Device("guibitdevice", "D1:2.3");
		// The bit-device type list has this order, and it differs from the prefix order used when
		// parsing.
		Assert.Equal(new[] { "IN", "D", "R", "F", "CD", "OUT" }, dc.ComboDeviceType.Items.Cast<string>());
		Assert.Equal(0u, dc.UpdateData(false));
		Assert.Equal("D", dc.ComboDeviceType.Text);
		// n is padded to five digits and m and the bit to two, so "D1:2.3" shows as "00001:02.03".
		Assert.Equal("00001:02.03", dc.EditAddress.Text);
	}

	[Theory]
	[InlineData("guiworddevice", null, "R", "00000")]			// missing
	[InlineData("guiworddevice", "D1", "R", "00000")]			// unparseable
	[InlineData("guiworddevice", "IN1", "R", "00000")]			// not in the type list
	[InlineData("guibitdevice", "AIN1", "R", "00000.00")]		// not in the type list
	[InlineData("guidsystemdevice", "R1", "D", "00000:00")]		// not a system device
	public void DeviceLoadReplacesABadAddressByTheDefault(string strGroup, string strAddress, string strType, string strShown) {
		// The group's default replaces a bad address, and the load writes it back: word gives
		// "R00000", bit "R00000.00", system "D00000:00".
		DeviceControl dc = Device(strGroup, strAddress);
		Assert.Equal(0u, dc.UpdateData(false));
		Assert.Equal(strType + strShown, Api["dev,address"]);
		Assert.Equal(strType, dc.ComboDeviceType.Text);
		Assert.Equal(strShown, dc.EditAddress.Text);
	}

	[Fact]
	public void DeviceSaveStoresTheNormalisedAddress() {
		DeviceControl dc = Device("guiworddevice", "R5");
		dc.UpdateData(false);
		dc.ComboDeviceType.Text = "D";
		dc.EditAddress.Text = "1:1";
		Assert.Equal(0u, dc.UpdateData(true));
		// Type and text are joined and stored in padded form: "D" with "1:1" becomes "D00001:01".
		Assert.Equal("D00001:01", Api["dev,address"]);
	}

	[Theory]
	[InlineData(false, "1:1")]		// no type
	[InlineData(true, "")]			// empty address
	[InlineData(true, "0000000000000000000000000000001:1")]		// over 32 characters
	[InlineData(true, "1.1")]		// unparseable
	public void DeviceSaveRejectsABadAddress(bool bType, string strAddress) {
		DeviceControl dc = Device("guiworddevice", "R5");
		dc.UpdateData(false);
		dc.ComboDeviceType.SelectedIndex = bType ? 0 : -1;
		dc.EditAddress.Text = strAddress;
		// uint.MaxValue marks a rejected save. The old setting is kept, and when a type is chosen
		// the whole address text is selected.
		Assert.Equal(uint.MaxValue, dc.UpdateData(true));
		Assert.Equal("R5", Api["dev,address"]);
		if (bType) {
			Assert.Equal(strAddress.Length, dc.EditAddress.SelectionLength);
		}
	}

	[Fact]
	public void SeparatorButtonInsertsAtTheCaret() {
		DeviceControl dc = Device("guiworddevice", "R5");
		dc.EditAddress.Text = "12";
		dc.EditAddress.SelectionStart = 1;
		Button bn = Get<Button>(dc, "bnSeparator");
		bn.PerformClick();
		Assert.Equal("1:2", dc.EditAddress.Text);
		dc.EditAddress.Enabled = false;
		// With the address box disabled, the separator button inserts nothing.
		bn.PerformClick();
		Assert.Equal("1:2", dc.EditAddress.Text);
	}

	[Fact]
	public void TypeSwitchPutsBackTheLastAddress() {
		DeviceControl dc = Device("guiworddevice", "R5");
		// The form is shown so that Focus works, because the type switch depends on focus moving
		// from the address box to the combo.
		using (Form f = new Form()) {
			f.Controls.Add(dc);
			f.Show();
			dc.UpdateData(false);
			dc.EditAddress.Focus();
			dc.EditAddress.Text = "7:1";
			dc.ComboDeviceType.Focus();
			dc.ComboDeviceType.Text = "CD";
			Assert.Equal("7:1", dc.EditAddress.Text);
		}
	}

	[Fact]
	public void DetailsFillsTheSampleAddressWhenSaveIsRejected() {
		DeviceControl dc = Device("guiworddevice", "R5");
		dc.UpdateData(false);
		dc.ComboDeviceType.Text = "R";
		dc.EditAddress.Text = "x";
		// Details with an address that cannot be parsed falls back to the sample R00001, which is
		// both stored and shown.
		Get<Button>(dc, "bnDetails").PerformClick();
		Assert.Equal("R00001", Api["dev,address"]);
		Assert.Equal("R", dc.ComboDeviceType.Text);
		Assert.Equal("00001", dc.EditAddress.Text);
	}
}
