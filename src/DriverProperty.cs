/*
 * Creates and describes the driver's property pages. NewGUI builds the control for a group name
 * and hands it the driver's APIs and that group. The other members answer summary, name and
 * maker-name queries.
 */
using System;

namespace ComSystem.Drivers.TELBEZO_SSIO {

	public class DriverProperty : ComSystem.BaseClasses.EditDriver.DriverProperty {

		public DriverProperty() {
		}

		/// <summary>
		/// The port group gets PortControl and the machine group gets the base page. The three
		/// device groups get DeviceControl, which reads Group to choose its table. Any other group
		/// yields null.
		/// </summary>
		public override ComSystem.BaseClasses.EditDriver.IDriverControl NewGUI(UInt32 DriverID, string Group) {
			ComSystem.BaseClasses.EditDriver.IDriverControl IDC = null;
			if( Group == "guiportsio" ) {
				IDC = new PortControl();		// port setting
			} else if( Group == "guimachinesio" ) {
				IDC = base.NewGUI(DriverID, Group);		// machine setting
			} else if( Group == "guibitdevice" ) {
				IDC = new DeviceControl();	// bit/word device setting
			} else if( Group == "guiworddevice" ) {
				IDC = new DeviceControl();	// bit/word device setting
			} else if( Group == "guidsystemdevice" ) {
				IDC = new DeviceControl();	// system device setting
			}
			if(IDC == null) {
				return null;
			}
			((ComSystem.BaseClasses.EditDriver.DriverControl)IDC).DriverAPIs = this.DriverAPIs(DriverID);
			((ComSystem.BaseClasses.EditDriver.DriverControl)IDC).Group = Group;
			return IDC;
		}

		public override UInt32 InQuiry(UInt32 DriverID, string Key) {
			return base.InQuiry(DriverID, Key);
		}

		/// <summary>
		/// Only "[sio,summary]" is answered, by building a port page through NewGUI and asking it
		/// for its summary; other keys return null.
		/// </summary>
		public override object GetPropertySummary(UInt32 DriverID, string strKey) {
			ComSystem.BaseClasses.EditDriver.DriverControl DC = null;			// Cast
			switch(strKey) {
				case "[sio,summary]":
					DC = this.NewGUI(DriverID, "guiportsio") as ComSystem.BaseClasses.EditDriver.DriverControl;
					break;
			}
			if(DC == null) {
				return null;
			}
			return DC.GetSummary();
		}

		/// <summary>
		/// Reads "Name" from the "&lt;namespace&gt;.String" resource set in this assembly, the same
		/// set DeviceControl loads.
		/// </summary>
		public override object GetPropertyName(UInt32 DriverID) {
			string strResx = string.Format("{0}.String", this.GetType().Namespace);
			System.Resources.ResourceManager rm = new System.Resources.ResourceManager(strResx, System.Reflection.Assembly.GetExecutingAssembly());
			return rm.GetString("Name");
		}

		/// <summary>
		/// Same resource lookup, for the "MakerName" entry.
		/// </summary>
		public override object GetPropertyMakerName(UInt32 DriverID) {
			string strResx = string.Format("{0}.String", this.GetType().Namespace);
			System.Resources.ResourceManager rm = new System.Resources.ResourceManager(strResx, System.Reflection.Assembly.GetExecutingAssembly());
			return rm.GetString("MakerName");
		}
	}
}
