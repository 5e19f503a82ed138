/*
 * Serial port settings page built on PortSIOControl. The constructor enables, disables or hides
 * inherited controls to match the choices this device offers. DoDataExchange binds each control to
 * a "[sio]" key, with a fixed code for each radio choice.
 */
using ComSystem.BaseClasses.EditDriver;
using System;
using System.Windows.Forms;


namespace ComSystem.Drivers.TELBEZO_SSIO {
	public class PortControl : PortSIOControl {
		const int ADAPTER_DIRECT = 0;
		private System.ComponentModel.IContainer components = null;

		public PortControl() : base() {
			InitializeComponent();
			// Both RS-422 modes are offered alongside RS-232C.
			ControlEnable("rdRS422_2", true);
			ControlEnable("rdRS422_4", true);

			ComboBox cbSpeed = (ComboBox)ControlGet("cbSpeed");
			cbSpeed.Items.Clear();
			// This order has to stay aligned with the speed codes in DoDataExchange, position for
			// position.
			cbSpeed.Items.AddRange(new object[] { "2400", "4800", "9600", "19200", "38400", "57600", "115200" });

			ControlEnable("panel2", true);
			ControlEnable("lbLength", true);
			ControlEnable("rdLength7", false);		//forbidden to select

			ControlEnable("panel3", true);
			ControlEnable("lbParity", true);

			ControlEnable("panel4", true);
			ControlEnable("lbStop", true);

			ControlEnable("panel5", true);
			ControlEnable("lbFlow", true);
			ControlEnable("rdFlowXONXOFF", false);		//forbidden to select

			// No station number is set on this page.
			ControlShow("lbStation", false);
			ControlShow("udStation", false);

			Button b = (Button)ControlGet("bnDefault");
			// Pins the default button to the bottom-right corner of the page.
			b.Location = new System.Drawing.Point(this.Size.Width - b.Size.Width, this.Size.Height - b.Size.Height);
		}

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PortControl));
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
			this.Name = "PortControl";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));

		}

		public override UInt32 DoDataExchange(bool bSave) {

			DDX_Radio(bSave, "rdRS232c", "[sio],siotype", "1");
			DDX_Radio(bSave, "rdRS422_2", "[sio],siotype", "2");
			DDX_Radio(bSave, "rdRS422_4", "[sio],siotype", "4");

			// Codes pair by position with the speed list from the constructor, so "9600" sits
			// beside "0096".
			DDX_Combo(bSave, "cbSpeed", "[sio],speed", new string[] { "0024", "0048", "0096", "0192", "0384", "0576", "1152" });

			// Only the 8-bit radio is bound, matching the disabled 7-bit choice.
			DDX_Radio(bSave, "rdLength8", "[sio],length", "2");

			DDX_Radio(bSave, "rdParityNone", "[sio],parity", "1");
			DDX_Radio(bSave, "rdParityEven", "[sio],parity", "2");
			DDX_Radio(bSave, "rdParityOdd", "[sio],parity", "4");

			DDX_Radio(bSave, "rdStop1", "[sio],stop", "1");
			DDX_Radio(bSave, "rdStop2", "[sio],stop", "2");

			DDX_Radio(bSave, "rdFlowNone", "[sio],flow", "1");
			DDX_Radio(bSave, "rdFlowEr", "[sio],flow", "4");

			DDX_Text(bSave, "udTimeout", "[sio],timeout");
			DDX_Text(bSave, "udRetry", "[sio],retry");
			DDX_Text(bSave, "udTxWait", "[sio],txwait");

			// Always reports success; no value is checked here.
			return 0;
		}

	}
}
