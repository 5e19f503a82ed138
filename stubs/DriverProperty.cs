// Stand-in for the host editor's driver framework: what the host asks of a driver.
using System;
using System.Collections;

namespace ComSystem.BaseClasses.EditDriver {
	public class DriverProperty {
		private Hashtable m_tblApi = new Hashtable();

		// the same settings for the same driver id
		public DriverAPIs DriverAPIs(UInt32 DriverID) {
			if (!m_tblApi.ContainsKey(DriverID)) {
				m_tblApi[DriverID] = new DriverAPIs();
			}
			return (DriverAPIs)m_tblApi[DriverID];
		}

		// the host's own machine screen; a driver adds its own groups
		public virtual IDriverControl NewGUI(UInt32 DriverID, string Group) {
			return Group == "guimachinesio" ? new DriverControl() : null;
		}

		public virtual UInt32 InQuiry(UInt32 DriverID, string Key) {
			return 0;
		}

		public virtual object GetPropertySummary(UInt32 DriverID, string strKey) {
			return null;
		}

		public virtual object GetPropertyName(UInt32 DriverID) {
			return null;
		}

		public virtual object GetPropertyMakerName(UInt32 DriverID) {
			return null;
		}
	}
}
