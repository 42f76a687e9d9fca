/*
 * Turns an encrypted license string into readable fields and, for time-limited licenses, counts
 * the remaining days against a date fetched from a server. A caller sets DK and then calls
 * SetData. That RSA-decrypts one or two 344-character Base64 blocks, splits the text on
 * semicolons, and fills the fields only when the tenth field equals this machine's ComputerInfo
 * hash. DefineRemainDays then starts a background thread that fetches the server date and reports
 * progress or errors through the shared PState.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Web.Services.Protocols;


namespace pseutil
{
	/// <summary>
	/// Расшифровка лицензии и представление её в виде свойств
	/// </summary>
	public class License
	{
		private string licenseNum;		// Номер лицензии
		private short prodId;			// Идентификатор продукта, для которого дана лицензия
		private DateTime lisDt;			// Дата выдачи лицензии
		private LicenseType lisType;	// Пробная или полная 
		private short trialPeriod;		// Срок действия пробной лицензии
		private string owner;			// Имя, для которого выдана лицензия
		private string version;			// Версия продукта
		private int crNum;				// Контрольное число для контрольной числовой строки лицензии
		private string pcid;			// Идентификатор, для которого действительна лицензия
		private string dk;				// Дешифровальный ключ или лицензионная строка
		private bool gotLicense;		// Показывает, была ли получена и обработана последняя лицензия

		private Logger log;
		private ComputerInfo computerInfo;
		private short remainDays;		// Количество оставшихся дней для пробной лицензии
		private PState ps;
		DateTime exactDate;
		private bool thereIs;			// Если не было еще ни одной попытки ввести лицензию, то путого строка свидетельствует об этом

		// Дешифровка ключа
		private void DecryptDK()
		{
			string[] words;
			string descrKey = null;
			
			string PubKey = "RSA_KEY_XML_PLACEHOLDER";
			RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(2048); 
			rsa.FromXmlString(PubKey);
			if (dk.Equals(""))
			{
				gotLicense = false;
			}
			else
			{
				try
				{
					// A 2048-bit RSA block is 256 bytes, which encodes to 344 Base64 characters,
					// so each block is a fixed 344-character slice. A shorter string throws here
					// and ends in the catch below.
					byte[] dataKey = Convert.FromBase64String(dk.Substring(0, 344));
					descrKey = Encoding.UTF8.GetString(rsa.Decrypt(dataKey, false));
					// When the decrypted text starts with "1", a second block at characters 344 to
					// 687 is decrypted and appended.
					if (descrKey.Substring(0, 1).Equals("1"))
					{
						string dk2 = dk.Substring(344, 344);
						byte[] dataKey2 = Convert.FromBase64String(dk2);
						descrKey += Encoding.UTF8.GetString(rsa.Decrypt(dataKey2, false));
					}
				}
				catch (Exception)
				{
					log.LogError(2001, "Ошибка");
					gotLicense = false;
					return;
				}
				
				char[] delim = new char[] { ';' };
				// Capping the split at 10 parts keeps any further semicolons inside words[9]. The
				// decrypted text needs at least ten parts for words[9] to exist.
				words = descrKey.Split(delim, 10);
				string idpc = words[9];
				// pcid keeps the decrypted machine id even when it does not match this computer.
				pcid = idpc;

                byte gl = Convert.ToByte(computerInfo.ComparePCId(idpc));
                gotLicense = gl != 0; 

				// On a mismatch, the other fields keep their constructor defaults or the values
				// from an earlier call.
				if (gotLicense) 
				{
					licenseNum = words[1];
					prodId = (short)Convert.ToInt32(words[2]);
					// Дата выдачи лицензии
					lisDt = Convert.ToDateTime(words[3]);
					// Тип лицензии
					lisType = (LicenseType)Convert.ToInt32(words[4]);
					trialPeriod = (short)Convert.ToInt32(words[5]);
					owner = words[6];
					version = words[7];
					crNum = Convert.ToInt32(words[8]);
				}
			}
		}

		// Получение точной даты из интернета. После отработки - вычисляет RemainDays
		private void GetExactDate()
		{
			try
			{
				exactDate = new ExactDate().GetExactDate();
			}
			catch (SoapException e)
			{
				// Ошибка от сервера
				this.log.LogError(27002, e);
				// On either failure, remainDays is left unchanged and the state becomes
				// ConnectionError, so callers check ProcessState before reading RemainDays.
				ps.ProcessState = eState.ConnectionError;
				return;
			}
			catch (Exception e)
			{
				// Ошибка IIS
				this.log.LogError(27003, e);
				ps.ProcessState = eState.ConnectionError;
				return;
			}

			// Example: with a 30-day trial and a server date 12 days after issue, rd.Days is 12
			// and 18 days remain. A server date 40 days after issue gives -10, which is clamped to
			// 0.
			TimeSpan rd = exactDate.Subtract(this.lisDt);
			int rd2 = this.trialPeriod - rd.Days;

			if (rd2 < 0)
			{
				this.remainDays = 0;
			}
			else
			{
				this.remainDays = (short)rd2;
			}

			// The completed state is set only after remainDays has been written.
			ps.ProcessState = eState.GettingExactDateCompleted;
		}

		public License(Logger log, PState ps)
		{
			dk = String.Empty;
			licenseNum = String.Empty;
			lisType = LicenseType.No;
			// -1 here and in remainDays marks values not yet known.
			trialPeriod = -1;
			owner = "-";
			version = String.Empty;
			gotLicense = false;

			this.log = log;
			this.ps = ps;

			this.computerInfo = new ComputerInfo();
			this.remainDays = -1;

			this.thereIs = true;
		}
		
		// Свойство - Номер лицензии
		public string LicenseNum
		{
			get
			{
				return this.licenseNum;
			}
		}

		// Идентификатор продукта, для которого дана лицензия
		public short ProdId
		{
			get
			{
				return this.prodId;
			}
		}

		// Дата выдачи лицензии
		public DateTime LisDt
		{
			get
			{
				return this.lisDt;
			}
		}

		// Пробная или полная 
		public LicenseType LicType
		{
			get
			{
				return this.lisType;
			}
		}

		// Срок действия пробной лицензии
		public short TrialPeriod
		{
			get
			{
				return this.trialPeriod;
			}
		}

		// Количество оставшихся дней для пробной лицензии
		public short RemainDays
		{
			get
			{
				return this.remainDays;
			}
		}

		// Имя, для которого выдана лицензия
		public string Owner
		{
			get
			{
				return this.owner;
			}
		}

		// Версия продукта
		public string Version
		{
			get
			{
				return this.version;
			}
		}

		// Контрольное число для контрольной числовой строки лицензии
		public int CRNum
		{
			get
			{
				return this.crNum;
			}
		}

		// Дешифровальный ключ или лицензионная строка
		public string DK
		{
			set
			{
				// Если не было еще ни одной попытки ввести лицензию, то путого строка свидетельствует об этом
				if (value.Equals(""))
				{
					// An empty key marks that no license has yet been entered.
					this.thereIs = false;
				}
				else
				{
					this.thereIs = true;
				}
				this.dk = value;
			}
			get
			{
				return this.dk;
			}
		}

		// Показывает, была ли получена и обработана последняя лицензия
		public bool GotLicense
		{
			get
			{
				return this.gotLicense;
			}
		}

		// Если не было еще ни одной попытки ввести лицензию, то false свидетельствует об этом
		public bool ThereIs
		{
			get
			{
				return this.thereIs;
			}
			set
			{
				this.thereIs = value;
			}
		}

		// свойство-хэш-строка
		public string PCId
		{
			get
			{
				return this.computerInfo.PCId;
			}
		}
		// Эта процедура должна быть запущена сразу после инициализации
		public void SetData()
		{
			// Must follow setting DK. With an empty DK, it only clears gotLicense.
			this.DecryptDK();
		}


		// Эта процедура должна быть запущена сразу после проверки, что лицензия пробная или демонстрационная.
		// Последующий ход процедуры описан в GetExactDate
		public void DefineRemainDays()
		{
			this.ps.ProcessState = eState.GetExactDate;
			// Being a background thread, it never keeps the process alive while the server call is
			// pending. The caller learns the outcome only through ps.ProcessState.
			Thread trackThread = new Thread(new ThreadStart(GetExactDate));
			trackThread.IsBackground = true;
			trackThread.Start();
		}
	}
}
