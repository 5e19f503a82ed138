// Stand-in for the host editor's driver framework: the base of every settings screen.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ComSystem.BaseClasses.EditDriver {
	public interface IDriverControl {
		UInt32 UpdateData(bool bSave);
	}

	/// <summary>
	/// A settings screen joined to its driver's settings. DoDataExchange moves the values between
	/// the controls and the settings: bSave true stores them, false shows them.
	/// </summary>
	public class DriverControl : UserControl, IDriverControl {
		protected DriverAPIs m_api;
		private List<string> m_lstShown = new List<string>();		// texts shown by the last load

		public DriverAPIs DriverAPIs {
			get { return m_api; }
			set { m_api = value; }
		}

		public string Group { get; set; }

		// a child control by name, at any depth
		public Control ControlGet(string strName) {
			Control[] actl = Controls.Find(strName, true);
			return actl.Length > 0 ? actl[0] : null;
		}

		public void ControlEnable(string strName, bool bEnable) {
			ControlGet(strName).Enabled = bEnable;
		}

		public void ControlShow(string strName, bool bShow) {
			ControlGet(strName).Visible = bShow;
		}

		public virtual UInt32 DoDataExchange(bool bSave) {
			return 0;
		}

		public UInt32 UpdateData(bool bSave) {
			return DoDataExchange(bSave);
		}

		// the texts of the exchanged controls, loaded from the settings
		public string GetSummary() {
			m_lstShown.Clear();
			DoDataExchange(false);
			return string.Join(", ", m_lstShown);
		}

		protected void DDX_Radio(bool bSave, string strCtl, string strKey, string strValue) {
			RadioButton rd = (RadioButton)ControlGet(strCtl);
			if (bSave) {
				if (rd.Checked) {
					m_api[strKey] = strValue;
				}
			} else {
				rd.Checked = strValue.Equals(m_api[strKey]);
				if (rd.Checked) {
					m_lstShown.Add(rd.Text);
				}
			}
		}

		// codes[i] is stored for the item at index i
		protected void DDX_Combo(bool bSave, string strCtl, string strKey, string[] astrCode) {
			ComboBox cb = (ComboBox)ControlGet(strCtl);
			if (bSave) {
				if (cb.SelectedIndex >= 0) {
					m_api[strKey] = astrCode[cb.SelectedIndex];
				}
			} else {
				cb.SelectedIndex = Array.IndexOf(astrCode, m_api[strKey]);
				m_lstShown.Add(cb.Text);
			}
		}

		protected void DDX_Text(bool bSave, string strCtl, string strKey) {
			Control ctl = ControlGet(strCtl);
			if (bSave) {
				m_api[strKey] = ctl.Text;
			} else {
				if (m_api[strKey] != null) {
					ctl.Text = m_api[strKey].ToString();
				}
				m_lstShown.Add(ctl.Text);
			}
		}
	}
}
