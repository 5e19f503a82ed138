/*
 * Edits one device address for the driver. ControlInitialize fills the type combo and the shared
 * m_Tbl with code-to-prefix pairs for the group. DoDataExchange then works in one of two
 * directions. On save it joins prefix and typed address, checks the result through m_api and
 * stores it under "dev,address". On load it reads that key back, splits it into combo and text
 * box, and falls back to a default address if needed. A focus handler keeps the last typed address
 * so that changing the type restores it.
 */
using ComSystem.BaseClasses.EditDriver;
using System;
using System.Collections;
using System.Windows.Forms;


namespace ComSystem.Drivers.TELBEZO_SSIO {
	public class DeviceControl : ComSystem.BaseClasses.EditDriver.DeviceControl {
		private enum Controller_Model {
			TELBEZO_SSIO_SERIES_2700 = 0
		}

		private System.ComponentModel.IContainer components = null;

		public ComboBox ComboDeviceType;
		public TextBox EditAddress;

		public string strDeviceType;
		public ushort usModelSeries = 0;
		/// <summary>
		/// Holds the text left in the address box when it last lost focus, and is restored when the
		/// type changes; starts as "0".
		/// </summary>
		private string strOldAddressValue = "0";
		/// <summary>
		/// True only for the bit group, where the details button writes sample addresses with a
		/// trailing ".00" part.
		/// </summary>
		public bool BitFlag = false;

		public string strPath;
		System.Resources.ResourceManager m_resxString;

		private string strAccessType = null;

		public DeviceControl() : base() {
			InitializeComponent();
			m_Tbl = new Hashtable();
			// Both controls are fetched by name from the base class rather than created here.
			EditAddress = (TextBox)this.ControlGet("EditAddress");
			ComboDeviceType = (ComboBox)this.ControlGet("ComboDeviceType");
			ComboDeviceType.SelectedIndexChanged += new EventHandler(ComboDeviceType_SelectedIndexChanged);
			EditAddress.LostFocus += new EventHandler(EditAddress_LostFocus);
			((Button)this.ControlGet("bnDetails")).Click += new EventHandler(bnDetails_Click);

			m_resxString = new System.Resources.ResourceManager("ComSystem.Drivers.TELBEZO_SSIO.String", System.Reflection.Assembly.GetExecutingAssembly());
		}

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DeviceControl));
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "DeviceControl";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));

		}


		/// <summary>
		/// Sets the separator for the group and appends each allowed prefix to the combo, recording
		/// its numeric code in m_Tbl. DoDataExchange reads that code back from a parsed item to
		/// choose the combo entry. Items are appended without clearing, so the combo grows on each
		/// call.
		/// </summary>
		public override void ControlInitialize(string strGroup, ushort usModel, string strAddress) {
			this.strAccessType = strGroup;
			this.BitFlag = false;
			this.usModelSeries = usModel;
			switch (strGroup) {
				case "guidsystemdevice":
					this.SetSeparator(":");
					ComboDeviceType.Items.Add("D");
					m_Tbl[0x0001] = "D";
					break;
				case "guibitdevice":
					BitFlag = true;
					this.SetSeparator(".");
					ComboDeviceType.Items.Add("IN");
					m_Tbl[0x00E1] = "IN";
					ComboDeviceType.Items.Add("D");
					m_Tbl[0x0001] = "D";
					ComboDeviceType.Items.Add("R");
					m_Tbl[0x0000] = "R";
					ComboDeviceType.Items.Add("F");
					m_Tbl[0x00E0] = "F";
					ComboDeviceType.Items.Add("CD");
					m_Tbl[0x0002] = "CD";
					ComboDeviceType.Items.Add("OUT");
					m_Tbl[0x00E2] = "OUT";
					break;
				case "guiworddevice":
					this.SetSeparator(":");
					ComboDeviceType.Items.Add("D");
					m_Tbl[0x0001] = "D";
					ComboDeviceType.Items.Add("R");
					m_Tbl[0x0000] = "R";
					ComboDeviceType.Items.Add("CD");
					m_Tbl[0x0002] = "CD";
					ComboDeviceType.Items.Add("AIN");
					m_Tbl[0x0060] = "AIN";
					ComboDeviceType.Items.Add("AOUT");
					m_Tbl[0x0061] = "AOUT";
					break;
			}

			ComboDeviceType.Enabled = true;
			return;
		}

		/// <summary>
		/// Returns 0 on success and 0xFFFFFFFF on any failure, including an empty m_Tbl before
		/// ControlInitialize or an exception from the API.
		/// </summary>
		public override UInt32 DoDataExchange(bool bSave) {
			if (m_Tbl.Count == 0) {
				return unchecked((UInt32)(-1));
			}

			try {
				UInt16 model = System.Convert.ToUInt16(m_api["dev,model"]);

				if (bSave) {
					if (ComboDeviceType.SelectedIndex == -1) {
						return unchecked((UInt32)(-1));
					}
					if (EditAddress.Text.Length <= 0 && !this.IsNoAddressDevice(ComboDeviceType.Text)) {
						return unchecked((UInt32)(-1));
					}

					// Example: type "D" and text "00001:01" give "D00001:01".
					string strNewAddress = ComboDeviceType.Text + EditAddress.Text;

					bool BinaryFlag = false;
					if (this.Group == "guibitdevice") {
						BinaryFlag = true;
					}

					byte[] Item = null;
					// Parsing and then re-formatting the string normalizes it before storage; at
					// most 32 characters are accepted.
					if ((strNewAddress.Length <= 32) &&
						(m_api.StringToDeviceItem(model, strNewAddress, ref Item, BinaryFlag) == 0) &&
						(m_api.DeviceItemToString(model, Item, ref strNewAddress, BinaryFlag) == 0)) {
						// The system group accepts only items that the API classifies as system
						// devices.
						if ((this.Group != "guidsystemdevice") || m_api.IsSystemDeviceItem(Item)) {
							m_api["dev,address"] = strNewAddress;
							return 0;
						}
					}
					// Leaves the rejected entry selected and focused for correction.
					EditAddress.SelectAll();
					EditAddress.Focus();
					return unchecked((UInt32)(-1));
				} else {
					string strAddress = (string)m_api["dev,address"];
					bool BinaryFlag = false;
					if (this.Group == "guibitdevice") {
						BinaryFlag = true;
					}

					byte[] Item = null;
					if (strAddress != null) {
						if (m_api.StringToDeviceItem(model, strAddress, ref Item, BinaryFlag) == 0) {
							if ((this.Group != "guidsystemdevice") || m_api.IsSystemDeviceItem(Item)) {
								m_api.DeviceItemToString(model, Item, ref strAddress, BinaryFlag);

								// Bytes 2 and 3 form the type code, low byte first: 0xE1 and 0x00
								// give 0x00E1, which maps to "IN" in the bit group's table.
								ushort ReqItem = Item[2];
								ReqItem |= (ushort)(Item[3] << 8);

								string strDevType = (string)m_Tbl[(int)ReqItem];

								if (strDevType != null && strDevType != "") {
									this.ComboDeviceType.Text = strDevType;
									// The text after the prefix goes into the box, so "D00001:01"
									// shows "D" in the combo and "00001:01" in the box.
									EditAddress.Text = strAddress.Substring(strDevType.Length);

									if (this.IsNoAddressDevice(strDevType)) {
										EditAddress.Enabled = false;
										EditAddress.Text = "";
									}

									return 0;
								}
							}
						}
					}

					// Reached when no address is stored or it does not resolve to an entry in this
					// group's table; the group picks the item type for the default.
					byte nItemType;
					if (this.Group == "guidsystemdevice") {
						nItemType = 0x00; //FPW_ITEM_SYSDEV;		//system
					} else if (this.Group == "guibitdevice") {
						nItemType = 0x01; //FPW_ITEM_BITDEV;		//bit
					} else {		//guiworddevice
						nItemType = 0x02; //FPW_ITEM_WRDDEV;		//word
					}
					if ((m_api.GetDefaultAddress(model, nItemType, ref Item) == 0) && (m_api.DeviceItemToString(model, Item, ref strAddress, BinaryFlag) == 0)) {
						m_api["dev,address"] = strAddress;
						// Runs the load again with the default now stored.
						return this.DoDataExchange(bSave);
					}
				}
			} catch {
				return unchecked((UInt32)(-1));
			}
			return unchecked((UInt32)(-1));
		}

		/// <summary>
		/// Address text is forwarded only while the address box is enabled.
		/// </summary>
		public override void AddAddressString(string strAdd) {
			if (EditAddress.Enabled == true) {
				base.AddAddressString(strAdd);
			}
		}

		/// <summary>
		/// If saving the current entry fails, writes a sample address for the type (bit form for
		/// the bit group) and saves again. It then reloads, so the boxes show the stored,
		/// normalized address.
		/// </summary>
		private void bnDetails_Click(object sender, System.EventArgs e) {
			if (UpdateData(true) != 0) {
				if (BitFlag) {
					switch (ComboDeviceType.Text) {
						case "R":
							EditAddress.Text = "00001.00";
							break;
						case "D":
						case "CD":
							EditAddress.Text = "00001:01.00";
							break;
						default:
							break;
					}
				} else {
					switch (ComboDeviceType.Text) {
						case "R":
							EditAddress.Text = "00001";
							break;
						case "D":
						case "CD":
							EditAddress.Text = "00001:01";
							break;
						default:
							EditAddress.Text = "0";
							break;
					}
				}
				UpdateData(true);
			}
			UpdateData(false);
			return;

		}

		public string ComboDeviceTypeText() {
			return ComboDeviceType.Text;
		}

		/// <summary>
		/// Every type enables the box and restores the last address left in it.
		/// </summary>
		void ComboDeviceType_SelectedIndexChanged(object sender, System.EventArgs e) {
			switch (ComboDeviceType.Text) {
				case "AIN":
				case "AOUT":
				case "D":
				case "CD":
				case "F":
				case "IN":
				case "OUT":
					EditAddress.Enabled = true;
					EditAddress.Text = strOldAddressValue;
					break;
				default:
					EditAddress.Enabled = true;
					EditAddress.Text = strOldAddressValue;
					break;
			}
		}

		/// <summary>
		/// Returns false for every type, so the branches that clear and disable the address box are
		/// not taken.
		/// </summary>
		private bool IsNoAddressDevice(string strType) {
			return false;
		}

		void EditAddress_LostFocus(object sender, System.EventArgs e) {
			strOldAddressValue = EditAddress.Text;
		}
	}

}
