// Stand-in for the host editor's driver framework: one driver's settings and its device-address services.
using System;
using System.Collections;
using System.Text.RegularExpressions;

namespace ComSystem.BaseClasses.EditDriver {
	/// <summary>
	/// Settings keyed like "[sio],speed" or "dev,address"; an unset key reads null. A device item
	/// holds the type code in bytes 2-3 (little-endian), n in bytes 4-7, m in byte 8 and b in byte 9.
	/// </summary>
	public class DriverAPIs : Hashtable {
		static readonly string[] m_astrPrefix = { "R", "D", "CD", "AIN", "AOUT", "F", "IN", "OUT" };
		static readonly UInt16[] m_ausCode = { 0x0000, 0x0001, 0x0002, 0x0060, 0x0061, 0x00E0, 0x00E1, 0x00E2 };
		static readonly Regex m_reAddress = new Regex("^([A-Z]+)([0-9]+)(?::([0-9]+))?(?:\\.([0-9]+))?$");

		// R, D and CD have a bit part in bit mode; D and CD also have ":m"
		static bool HasM(UInt16 usCode) {
			return usCode == 0x0001 || usCode == 0x0002;
		}
		static bool HasBit(UInt16 usCode, bool binary) {
			return binary && usCode <= 0x0002;
		}

		// an absent part reads 0; a present one must be a number up to uMax
		static bool Number(Group g, UInt32 uMax, out UInt32 u) {
			u = 0;
			return !g.Success || UInt32.TryParse(g.Value, out u) && u <= uMax;
		}

		public UInt32 StringToDeviceItem(UInt16 model, string str, ref byte[] item, bool binary) {
			Match mt = m_reAddress.Match(str ?? "");
			int nType = mt.Success ? Array.IndexOf(m_astrPrefix, mt.Groups[1].Value) : -1;
			if (nType < 0) {
				return 1;
			}
			UInt16 usCode = m_ausCode[nType];
			if (mt.Groups[3].Success != HasM(usCode) || mt.Groups[4].Success != HasBit(usCode, binary)) {
				return 1;
			}
			UInt32 n, m, b;
			if (!Number(mt.Groups[2], 99999, out n) || !Number(mt.Groups[3], 99, out m) || !Number(mt.Groups[4], 15, out b)) {
				return 1;
			}
			item = new byte[10];
			item[2] = (byte)usCode;
			item[3] = (byte)(usCode >> 8);
			BitConverter.GetBytes(n).CopyTo(item, 4);
			item[8] = (byte)m;
			item[9] = (byte)b;
			return 0;
		}

		public UInt32 DeviceItemToString(UInt16 model, byte[] item, ref string str, bool binary) {
			UInt16 usCode = (UInt16)(item[2] | item[3] << 8);
			int nType = Array.IndexOf(m_ausCode, usCode);
			if (nType < 0) {
				return 1;
			}
			str = m_astrPrefix[nType] + BitConverter.ToUInt32(item, 4).ToString("D5");
			if (HasM(usCode)) {
				str += ":" + item[8].ToString("D2");
			}
			if (HasBit(usCode, binary)) {
				str += "." + item[9].ToString("D2");
			}
			return 0;
		}

		public bool IsSystemDeviceItem(byte[] item) {
			return item[2] == 0x01 && item[3] == 0x00;
		}

		// kind 0 system (D), 1 bit (R bit), 2 word (R)
		public UInt32 GetDefaultAddress(UInt16 model, byte kind, ref byte[] item) {
			if (kind > 2) {
				return 1;
			}
			return StringToDeviceItem(model, new string[] { "D0:0", "R0.0", "R0" }[kind], ref item, kind == 1);
		}
	}
}
