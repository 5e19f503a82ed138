// Stand-in for the host editor's driver framework: the host's serial-port screen.
using System.Windows.Forms;

namespace ComSystem.BaseClasses.EditDriver {
	public class PortSIOControl : DriverControl {
		public PortSIOControl() {
			FlowLayoutPanel flp = new FlowLayoutPanel { Name = "flpRows", FlowDirection = FlowDirection.TopDown, AutoSize = true };
			flp.Controls.Add(Row("panel1", "lbInterface", "Interface", Radio("rdRS232c", "RS-232C"), Radio("rdRS422_2", "RS-422 2-wire"), Radio("rdRS422_4", "RS-422 4-wire")));
			flp.Controls.Add(Row("panelSpeed", "lbSpeed", "Speed (bps)", new ComboBox { Name = "cbSpeed", DropDownStyle = ComboBoxStyle.DropDownList }));
			flp.Controls.Add(Row("panel2", "lbLength", "Data length", Radio("rdLength7", "7 bits"), Radio("rdLength8", "8 bits")));
			flp.Controls.Add(Row("panel3", "lbParity", "Parity", Radio("rdParityNone", "None"), Radio("rdParityEven", "Even"), Radio("rdParityOdd", "Odd")));
			flp.Controls.Add(Row("panel4", "lbStop", "Stop bits", Radio("rdStop1", "1 bit"), Radio("rdStop2", "2 bits")));
			flp.Controls.Add(Row("panel5", "lbFlow", "Flow control", Radio("rdFlowNone", "None"), Radio("rdFlowXONXOFF", "XON/XOFF"), Radio("rdFlowEr", "ER")));
			string[,] astrNumber = { { "Station", "Station" }, { "Timeout", "Timeout (s)" }, { "Retry", "Retries" }, { "TxWait", "Tx wait (ms)" } };
			for (int i = 0; i < astrNumber.GetLength(0); i++) {
				flp.Controls.Add(Row("panel" + astrNumber[i, 0], "lb" + astrNumber[i, 0], astrNumber[i, 1], new NumericUpDown { Name = "ud" + astrNumber[i, 0], Maximum = 99999 }));
			}
			Controls.Add(new Button { Name = "bnDefault", Text = "Default" });
			Controls.Add(flp);
		}

		// a caption and its controls, in a panel of their own
		static Control Row(string strPanel, string strLabel, string strCaption, params Control[] actl) {
			FlowLayoutPanel p = new FlowLayoutPanel { Name = strPanel, AutoSize = true, WrapContents = false, Margin = Padding.Empty };
			p.Controls.Add(new Label { Name = strLabel, Text = strCaption, Width = 90, Padding = new Padding(0, 5, 0, 0) });
			p.Controls.AddRange(actl);
			return p;
		}

		static RadioButton Radio(string strName, string strCaption) {
			return new RadioButton { Name = strName, Text = strCaption, AutoSize = true };
		}
	}
}
