// Stand-in for the host editor's driver framework: the host's device-address screen.
using System.Collections;
using System.Windows.Forms;

namespace ComSystem.BaseClasses.EditDriver {
	public class DeviceControl : DriverControl {
		protected Hashtable m_Tbl;
		private Button m_bnSeparator = new Button { Name = "bnSeparator", Location = new System.Drawing.Point(220, 8), Width = 30 };

		public DeviceControl() {
			Controls.Add(new ComboBox { Name = "ComboDeviceType", DropDownStyle = ComboBoxStyle.DropDownList, Location = new System.Drawing.Point(8, 8), Width = 80 });
			Controls.Add(new TextBox { Name = "EditAddress", Location = new System.Drawing.Point(96, 8), Width = 116 });
			Controls.Add(m_bnSeparator);
			Controls.Add(new Button { Name = "bnDetails", Text = "Details", Location = new System.Drawing.Point(8, 40) });
			m_bnSeparator.Click += delegate { AddAddressString(m_bnSeparator.Text); };
		}

		public void SetSeparator(string str) {
			m_bnSeparator.Text = str;
		}

		public virtual void ControlInitialize(string strGroup, ushort usModel, string strAddress) {
		}

		// inserts the text at the address box's caret
		public virtual void AddAddressString(string str) {
			((TextBox)ControlGet("EditAddress")).SelectedText = str;
		}
	}
}
