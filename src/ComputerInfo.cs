/*
 * Builds a fingerprint of this machine. The constructor reads the processor id and the baseboard
 * serial number through WMI, joins the two strings, and stores their SHA-512 hash as a hex string.
 * ComparePCId then checks that hash for an exact match against a given string. The three steps
 * must run in this order, because the hash reads the two fields that the queries fill.
 */
using System;
using System.Management;
using System.Text;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Windows.Forms;

namespace pseutil
{
	/// <summary>
	/// Класс предоставляет информацию о текущем компьютере
	/// </summary>
	public class ComputerInfo
	{
		// Идентификатор для процессора/ы
		private string pcid;
		// Идентификатор кристалла процессора
		private string proccesorId;
		// Серийник для материнской платы
		private string mbsn;
		// Этот метод заполняет свойство proccesorId
		private void GetProccesorId()
		{
			// Информация о процессоре  
			ManagementObjectSearcher searcher = new ManagementObjectSearcher(new SelectQuery("Win32_processor"));
			foreach (ManagementObject mo in searcher.Get())
			{
				// With several processors, each pass overwrites the value, so only the last
				// processor returned is kept.
				proccesorId = mo["processorId"].ToString();
			}
		}

		// Этот метод заполняет свойство mbsn
		private void GetMBSN()
		{
			ManagementScope scope = new ManagementScope("\\\\" + Environment.MachineName + "\\root\\cimv2");
			scope.Connect();
			ManagementObject wmiClass = new ManagementObject(scope,
			  new ManagementPath("Win32_BaseBoard.Tag=\"Base Board\""),
			  new ObjectGetOptions());

			foreach (PropertyData propData in wmiClass.Properties)
			{
				if (propData.Name.Equals("SerialNumber"))
				{
					mbsn = Convert.ToString(propData.Value);
				}
			}
		}

		// Хэшируем полученные данные
		private void GetPCId()
		{
			SHA512Managed sha512 = new SHA512Managed();
			string alldata = proccesorId + mbsn;
			byte[] bytdata;
			byte[] bytkeyHash;
			bytdata = System.Text.Encoding.UTF8.GetBytes(alldata);
			bytkeyHash = sha512.ComputeHash(bytdata);

			// BitConverter gives pairs such as "A1-B2". Removing the dashes leaves 128 uppercase
			// hex characters for the 64-byte hash.
			pcid = BitConverter.ToString(bytkeyHash).Replace("-", "");
		}

		public ComputerInfo() 
		{
			proccesorId = String.Empty;
            mbsn = String.Empty;
			
            pcid = String.Empty;
            
            GetProccesorId();
        	GetMBSN();
        	GetPCId();
        }

		// Свойство - Строка-идентификатор текущего компьютера
		public string PCId
		{
			get
			{
				return pcid;
			}
		}

		// Сравнение двух строк-идентификаторов
		public bool ComparePCId(string PCId)
		{
			// The match is ordinal and case-sensitive, so a lowercase copy of the hash never
			// matches, and a null argument gives false.
			return this.pcid.Equals(PCId);
		}
	}
}
