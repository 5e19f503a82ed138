// The start: plays the host's part, showing one of the driver's settings screens in a dialog.
using System;
using System.Linq;
using System.Windows.Forms;
using EditDriver = ComSystem.BaseClasses.EditDriver;

static class Program {
	// Example.exe GROUP [key=value ...]
	static int Main(string[] astrArg) {
		ComSystem.Drivers.TELBEZO_SSIO.DriverProperty dp = new ComSystem.Drivers.TELBEZO_SSIO.DriverProperty();
		// The table for id 1 is the one the screen reads when it loads, so key=value arguments act
		// as stored settings.
		EditDriver.DriverAPIs api = dp.DriverAPIs(1);
		// Each argument is split at its first '=', so "dev,address=D1:2" gives key "dev,address"
		// and value "D1:2".
		foreach (string strArg in astrArg.Skip(1)) {
			int i = strArg.IndexOf('=');
			api[strArg.Substring(0, i)] = strArg.Substring(i + 1);
		}
		Console.WriteLine("{0} ({1})", dp.GetPropertyName(1), dp.GetPropertyMakerName(1));

		string strGroup = astrArg.Length > 0 ? astrArg[0] : "";
		Control ctl = dp.NewGUI(1, strGroup) as Control;
		if (ctl == null) {
			Console.WriteLine("unknown group: " + strGroup);
			return 1;
		}
		// Only device screens get ControlInitialize. An unset dev,model converts to 0.
		EditDriver.DeviceControl dc = ctl as EditDriver.DeviceControl;
		if (dc != null) {
			dc.ControlInitialize(strGroup, Convert.ToUInt16(api["dev,model"]), (string)api["dev,address"]);
		}
		EditDriver.IDriverControl idc = (EditDriver.IDriverControl)ctl;
		idc.UpdateData(false);

		// OK closes only when the screen saves
		Form f = new Form { Text = strGroup, FormBorderStyle = FormBorderStyle.FixedDialog };
		Button bnOK = new Button { Text = "OK" };
		Button bnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
		// OK has no DialogResult of its own, so a save that returns nonzero keeps the dialog open;
		// setting f.DialogResult closes it.
		bnOK.Click += delegate {
			if (idc.UpdateData(true) == 0) {
				f.DialogResult = DialogResult.OK;
			}
		};
		FlowLayoutPanel flp = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Bottom, Height = 34 };
		flp.Controls.AddRange(new Control[] { bnCancel, bnOK });
		f.Controls.Add(ctl);
		f.Controls.Add(flp);
		f.ClientSize = new System.Drawing.Size(ctl.Width, ctl.Height + flp.Height);
		f.CancelButton = bnCancel;
		// Cancel or closing the window exits 0 without printing anything.
		if (f.ShowDialog() != DialogResult.OK) {
			return 0;
		}

		// Ordinal sorting gives the keys a fixed order whatever order the Hashtable holds them in.
		foreach (string strKey in api.Keys.Cast<string>().OrderBy(s => s, StringComparer.Ordinal)) {
			Console.WriteLine("{0}={1}", strKey, api[strKey]);
		}
		Console.WriteLine(dp.GetPropertySummary(1, "[sio,summary]"));
		return 0;
	}
}
