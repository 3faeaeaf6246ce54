/*
 * Provides lookups and writes over two databases. Profile values, members, grades, sale flags and
 * database names come from SQL Server through the shared ClsDBConnect. Ticket keys, profiles,
 * grade lists and backup settings go to MySQL, either through the shared ClsMyDBConn or through a
 * new ClsMyDBConn made inside the call. Most methods build a query string, run it, read the first
 * row of Tables[0] and fall back to a default when no row returns. Table and database names pass
 * through QuoteSqlIdentifier or QuoteMyIdentifier before they enter SQL text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;

namespace MiveRo
{
    public class ClsDBFunc
    {
        private static ClsDBFunc _instance;
        public static ClsDBFunc getInstance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ClsDBFunc();
                }
                return _instance;
            }
        }

		/// <summary>
		/// Shared instances: pDB reaches SQL Server and pMyDB reaches MySQL. SaveDBSetting is the
		/// only method here that calls pMyDB.DbConnection itself.
		/// </summary>
		ClsDBConnect pDB							= ClsDBConnect.getInstance;
		ClsCommon pCom								= ClsCommon.getInstance;
		ClsMyDBConn pMyDB							= ClsMyDBConn.getInstance;

		/// <summary>
		/// Reused by every SaveDBSetting call. It is emptied with RemoveQuery first, because its
		/// dictionary Add throws on a key that is already present.
		/// </summary>
		ClsMakeQuery Query							= new ClsMakeQuery();

		public ClsDBFunc()
		{

		}
        /// <summary>
		/// Dallarel DB Profile 정보 읽기
		/// </summary>
		/// <param name="sTable">테이블 명</param>
		/// <param name="sKey">키 이름</param>
		/// <param name="sDefault">기본 값</param>
		/// <returns></returns>
		public string GetDbProfile(string sTable, string sKey, string sDefault)
		{
			string sQuery			= "";
			string sTmp				= "";
			
			sQuery						= "exec sp_executesql ";
			// The table name is bracket-quoted and then has its single quotes doubled, because it
			// sits inside the N'...' literal given to sp_executesql. The key travels as the @sKey
			// parameter. Example: sTable "dbo.Opt" becomes [dbo].[Opt] in the inner statement.
			sQuery						= sQuery + " N'Select sValue From " + QuoteSqlIdentifier(sTable).Replace("'", "''") + " Where sKey = @sKey', ";
			sQuery						= sQuery + " N'@sKey nvarchar(255)', ";
			sQuery						= sQuery + " @sKey = N" + pCom.QStr(sKey) + " ";
			
			DataSet dsAlvafenInfo			= new DataSet();
			dsAlvafenInfo					= pDB.GetSelectQuery(sQuery, dsAlvafenInfo);

			// With no row the result is sDefault; otherwise it is the first column of the first
			// row as text. This overload has no try, so a failed query throws to the caller.
			if(pCom.NullVal(dsAlvafenInfo.Tables[0].Rows.Count, 0) <= 0)
			{
				sTmp					= sDefault;
			}
			else
			{
				sTmp					= dsAlvafenInfo.Tables[0].Rows[0].ItemArray[0].ToString();
			}
			// Dispose를 추가해서 DataSet을 Dispose시킨다.
			dsAlvafenInfo.Dispose();

			return sTmp;
		}

		public string GetDbProfile(string sKey, string sDefault)
		{
			string sQuery = "";
			string sTmp = "";

			try
			{
				// Searches five option tables at once through UNION ALL, and the first returned
				// row wins when a key is in more than one table. Any exception yields sDefault.
				sQuery = " Select x.sValue From ";
				sQuery += "     (Select skey, sValue from CounterOption ";
				sQuery += "      union all ";
				sQuery += "      Select skey, sValue from ClientOption ";
				sQuery += "      union all ";
				sQuery += "      Select skey, sValue from PaymentOption ";
				sQuery += "      union all ";
				sQuery += "      Select skey, sValue from GoodsOrderOption ";
				sQuery += "      union all ";
				sQuery += "      Select skey, sValue from VersionInfo ";
				sQuery += "     ) x  ";
				sQuery = sQuery + " Where x.sKey = " + sKey.Qstr();

				DataSet dsAlvafenInfo = new DataSet();
				dsAlvafenInfo = pDB.GetSelectQuery(sQuery, dsAlvafenInfo);

				if (pCom.NullVal(dsAlvafenInfo.Tables[0].Rows.Count, 0) <= 0)
				{
					sTmp = sDefault;
				}
				else
				{
					sTmp = dsAlvafenInfo.Tables[0].Rows[0].ItemArray[0].ToString();
				}
				// Dispose를 추가해서 DataSet을 Dispose시킨다.
				dsAlvafenInfo.Dispose();
			}
			catch
			{
				sTmp = sDefault;
			}
			return sTmp;
		}
		/// <summary>
		/// MemNo 정보 가져오기
		/// </summary>
		/// <param name="nMemNo"></param>
		/// <returns></returns>
		public string GetMemberID(int nMemNo)
		{
			string sMemID			= "확인불가";
			// Only rows with State below 2 count. With no such member, the initial text of sMemID
			// is returned unchanged.
			string sQuery			= " SELECT MemID FROM MemberInfo ";
			sQuery					= sQuery + " WHERE MemNo = " + nMemNo.ToString();
			sQuery					= sQuery + " And State < 2 ";

			DataSet dsMemberInfo	= new DataSet();
			dsMemberInfo				= pDB.GetSelectQuery(sQuery, dsMemberInfo);

			if(dsMemberInfo.Tables[0].Rows.Count > 0)
			{
				sMemID					= pCom.MemberInfos(pCom.StringInfo(pCom.NullVal(dsMemberInfo.Tables[0].Rows[0]["MemID"], ""), false), 
															false);
			}
			// Dispose를 추가해서 DataSet을 Dispose시킨다.
			dsMemberInfo.Dispose();

			return sMemID;
		}

		/// <summary>
		/// 회원타입별 회원/비회원 정보 판단 
		/// 0 (회원, 비회원 모두), 1 (회원), 2 (비회원)
		/// </summary>
		/// <param name="nCpType"></param>
		/// <param name="nCPNo"></param>
		/// <returns></returns>
		public int GetMemberType(int nCpType, int nCPNo)
		{
			int nType				= 0;
			string sQuery			= "";

			sQuery					= " SELECT ";
			// Without GROUP BY, the aggregate returns exactly one row even when nothing matches;
			// the MAX values are then NULL.
			sQuery					= sQuery + "     MAX(CASE WHEN GradeNo = 1 THEN 1 ELSE 0 END) AS Guest, ";
			sQuery					= sQuery + "     MAX(CASE WHEN GradeNo > 1 THEN 1 ELSE 0 END) AS Member ";
			sQuery					= sQuery + " FROM FixPaymentGrade ";
			sQuery					= sQuery + " WHERE Cptype = " + nCpType.ToString();
			sQuery					= sQuery + "   AND UseFlag = 1";
			sQuery					= sQuery + "   AND CpNo = " + nCPNo.ToString();

			DataSet dsMemberType	= new DataSet();
			dsMemberType			= pDB.GetSelectQuery(sQuery, dsMemberType);

			if (dsMemberType.Tables[0].Rows.Count > 0)
			{
				int hasGuest = dsMemberType.Tables[0].Rows[0]["Guest"].NullVal(0);
				int hasMember = dsMemberType.Tables[0].Rows[0]["Member"].NullVal(0);

				// Example: active grades 1 and 3 give Guest 1 and Member 1, so type 0. Grade 3
				// alone gives 1 and grade 1 alone gives 2. With neither flag set, nType stays 0,
				// the same value as both.
				if (hasGuest > 0 && hasMember > 0)
				{
					nType = 0; // 회원, 비회원 모두
				}
				else if (hasMember == 1)
				{
					nType = 1; // 회원
				}
				else if (hasGuest == 1)
				{
					nType = 2; // 비회원
				}
			}
			dsMemberType.Dispose();

			return nType;
		}

		/// <summary>
		/// 사이트별 보이기 FLAG 
		/// 보기 0:모두, 1:키오스크, 2:판매대
		/// </summary>
		/// <param name="nCpType"></param>
		/// <param name="nCPNo"></param>
		/// <returns></returns>
		public string GetViewArea(int nCpType, int nCPNo)
		{
			string sView			= "";
			string sQuery			= "";

			sQuery					= " SELECT ";
			sQuery					= sQuery + "    CounterSaleFlag ";
			sQuery					= sQuery + " FROM FixPaymentGrade ";
			sQuery					= sQuery + " WHERE Cptype = " + nCpType.ToString();
			sQuery					= sQuery + "   AND UseFlag = 1";
			sQuery					= sQuery + "   AND CpNo = " + nCPNo.ToString();

			DataSet ViewArea		= new DataSet();
			ViewArea				= pDB.GetSelectQuery(sQuery, ViewArea);

			if (ViewArea.Tables[0].Rows.Count > 0)
			{
				// CounterSaleFlag 1 maps to "2", 2 maps to "1" and 3 maps to "1,2". Any other
				// value, or no matching row, leaves an empty string. Only the first matching row
				// is read.
				switch(ViewArea.Tables[0].Rows[0]["CounterSaleFlag"].NullVal(0))
				{
					case 1:
						sView				= "2";
						break;
					case 2:
						sView				= "1";
						break;
					case 3:
						sView				= "1,2";
						break;
				}
			}
			ViewArea.Dispose();

			return sView;
		}

		/// <summary>
		/// 카운터판매 구분 정보 가져오기 
		/// 보기 1:카드, 2:현금, 3:카드/현금
		/// </summary>
		/// <param name="nCpType"></param>
		/// <param name="nCPNo"></param>
		/// <returns></returns>
		public string GetKioskPayMethod(int nCpType, int nCPNo)
		{
			string sView			= "";
			string sQuery			= "";

			sQuery					= " SELECT ";
			sQuery					= sQuery + "    CounterSaleFlag ";
			sQuery					= sQuery + " FROM FixPaymentGrade ";
			sQuery					= sQuery + " WHERE Cptype = " + nCpType.ToString();
			sQuery					= sQuery + "   AND UseFlag = 1";
			sQuery					= sQuery + "   AND CpNo = " + nCPNo.ToString();

			DataSet dsPayMethod		= new DataSet();
			dsPayMethod				= pDB.GetSelectQuery(sQuery, dsPayMethod);

			// Uses the same query and mapping as GetViewArea, so both return the same text for the
			// same nCpType and nCPNo.
			if (dsPayMethod.Tables[0].Rows.Count > 0)
			{
				switch (dsPayMethod.Tables[0].Rows[0]["CounterSaleFlag"].NullVal(0))
				{
					case 1:
						sView = "2";
						break;
					case 2:
						sView = "1";
						break;
					case 3:
						sView = "1,2";
						break;
				}
			}
			dsPayMethod.Dispose();

			return sView;
		}

		/// <summary>
		/// 티켓번호 생성을 위한 Key 생성
		/// </summary>
		/// <returns></returns>
		public string GetTicketKey(int nPcNo)
		{
			// Precision stops at the minute, so keys made in the same minute on the same PC differ
			// only in the five random digits.
			string todayFT = DateTime.Now.ToString("yyyyMMddHHmm");
			// D3 pads to at least three digits and -3 left-aligns in a width of three. So 7
			// becomes "007", 42 becomes "042" and 1234 stays "1234"; the key is 20 characters long
			// only for 0 to 999.
			string pcText = String.Format("{0,-3:D3}", nPcNo);
			// PC 번호 3자리

			char[] charSet = "0123456789".ToCharArray();
			int size = 5;
			string newText = null;
			// 현재의 Tick으로 난수 발생 값 초기화
			var ran = new Random((int)DateTime.Now.Ticks + 2);

			for (var i = 0; i < size; i++)
			{
				int idx = ran.Next(charSet.Length);
				newText += charSet[idx];
			}
			// yyyyMMddHHmm + 난수 5자리 + PC 번호 3자리
			return string.Format("{0}{1}{2}", todayFT, newText, pcText);
		}

		public string GetGradeName(int nGradeNo)
		{
			// Returned unchanged when no grade row matches, and also used as NullVal's fallback
			// for the GradeName column.
			string sGradeName		= "일반회원";
			string sQuery			= " SELECT GradeName FROM Grade ";
			sQuery					=  sQuery + " WHERE GradeNo = " + nGradeNo.ToString();

			DataSet dsGradeName		= new DataSet();
			dsGradeName				= pDB.GetSelectQuery(sQuery, dsGradeName);

			if(dsGradeName.Tables[0].Rows.Count > 0)
			{
				sGradeName				= pCom.NullVal(dsGradeName.Tables[0].Rows[0]["GradeName"], "일반회원");
			}
			dsGradeName.Dispose();

			return sGradeName;
		}


		public bool DuplicateTicKeyKey(string sTickeyKey)
		{
			bool bRetult	= false;
			try		
			{
				// Looks the key up in the MySQL sales ticket table. pMyDB.GetSelectQuery shows and
				// swallows its own errors and can return a DataSet with no table. Tables[0] then
				// throws, and the catch returns false.
				string sQuery	= " SELECT TicketKey FROM npl_sales_ticket";
				sQuery			= sQuery + " WHERE TicketKey = " + sTickeyKey.Qstr();

				DataSet ds		= new DataSet();
				ds				= pMyDB.GetSelectQuery(sQuery,  ds);

				if(ds.Tables[0].Rows.Count > 0)
				{
					bRetult		= true;
				}
				ds.Dispose();
			}
			catch
			{

			}
			return bRetult;
		}

		/// <summary>
		/// 변경된 프로파일 DB에 쓰기 - Table sKey sValue
		/// </summary>
		/// <param name="sTable"></param>
		/// <param name="sKey"></param>
		/// <param name="sValue"></param>
		/// <param name="nShopNo"></param>
		public void WriteDbProfile(string sTable, string sKey, string sValue, int nShopNo)
		{
			string sQuery = "";
			// A null sValue writes nothing, but an empty string is still stored.
			if(sValue != null)
			{
				sQuery = "Select * From " + QuoteMyIdentifier(sTable);
				sQuery = sQuery + " Where sKey = " + sKey.Qstr();

				DataSet DS = new DataSet();
				pMyDB.GetSelectQuery(sQuery, DS);

				// Updates when a row has the key and inserts otherwise. The update matches on sKey
				// alone; nShopNo is used only by the insert. A failed select leaves DS without
				// tables, and Tables[0] then throws to the caller.
				if(DS.Tables[0].Rows.Count > 0)
				{
					sQuery					= " Update " + QuoteMyIdentifier(sTable) + " Set sValue = " + sValue.Qstr() +
												"Where sKey = " + sKey.Qstr();
				}
				else
				{
					sQuery					="Insert Into " + QuoteMyIdentifier(sTable) +
											 " (ShopNo, sKey, sValue) " +
											 "Values(" + nShopNo.ToString() + ", " + sKey.Qstr() + 
											", " + sValue.Qstr() + ")";
				}
				pMyDB.ExeCuteQuery(sQuery);
				DS.Dispose();
			}
		}

		/// <summary>
		/// 새로운 DB명을 만든다
		/// </summary>
		/// <returns>신규 DB명을 리턴한다.</returns>
		/// <remarks></remarks>
		public string CreateDatabaseName()
		{
			int nDBLastIndex						= 0;
			bool bFind								= false;
			string sNewDBName						= "";

			do
			{
				// Index 0 tries the bare name, and later indexes append 1, 2 and so on. The loop
				// ends at the first name not in GetDatabaseList. Example: if the bare name and
				// suffix 1 exist, the result has suffix 2.
				if (nDBLastIndex == 0)
				{
					sNewDBName						= "AlvafenUltimatum";
				}
				else
				{
					sNewDBName						= string.Format("AlvafenUltimatum{0}", nDBLastIndex);
				}
				nDBLastIndex++;

				bFind							= true;

				// The list is fetched again on every pass. If it comes back empty, the bare name
				// is returned on the first pass.
				foreach (var sFind in GetDatabaseList())
				{
					if (sNewDBName == sFind)
					{
						bFind					= false;
						break;
					}
				}
			}
			while(bFind == false);

			return sNewDBName;
		}

		/// <summary>
		/// DB 리스트
		/// </summary>
		/// <returns></returns>
		public List<string> GetDatabaseList()
		{
			List<string> DBList						= new List<string>();

			try
			{
				string sQuery						= "";

				// Reads sys.databases through pDB, so the names come from SQL Server, not MySQL.
				sQuery								= string.Format("SELECT name from sys.databases");

				DataSet ds							= new DataSet();
				ds									= pDB.GetSelectQuery(sQuery, ds);

				foreach (DataRow r in ds.Tables[0].Rows)
				{
					DBList.Add(r[0].ToString());
				}
				ds.Dispose();
			}
			catch
			{
				// On error the failure is written to the console, and whatever was collected,
				// possibly nothing, is returned.
				Console.WriteLine("[clsDBFunc] - GetDatabaseList Error");
			}

			return DBList;
		}
        /// <summary>
        /// NPL DB Profile 정보 읽기
        /// </summary>
        /// <param name="sTable">테이블 명</param>
        /// <param name="sKey">키 이름</param>
        /// <param name="sDefault">기본 값</param>
        /// <returns></returns>
        public string GetMysqlDbProfile(string sTable, string sKey, string sDefault)
		{
			string sQuery			= "";
			string sTmp				= "";
			
			sQuery					= "Select sValue From " + QuoteMyIdentifier(sTable);
			sQuery					= sQuery + " Where sKey = " + sKey.Qstr();
			
			DataSet dsAlvafenInfo		= new DataSet();
			dsAlvafenInfo				= pMyDB.GetSelectQuery(sQuery, dsAlvafenInfo);

			// Tables.Count is checked first because pMyDB.GetSelectQuery returns the DataSet
			// without a table after it catches an error.
			if(dsAlvafenInfo.Tables.Count == 0 || pCom.NullVal(dsAlvafenInfo.Tables[0].Rows.Count, 0) <= 0)
			{
				sTmp				= sDefault;
			}
			else	
			{
				sTmp				= dsAlvafenInfo.Tables[0].Rows[0].ItemArray[0].ToString();
			}			
			// Dispose를 추가해서 DataSet을 Dispose시킨다.
			dsAlvafenInfo.Dispose();

			return sTmp;
		}

		/// <summary>
		/// DataBase별 회원정보 읽기
		/// </summary>
		/// <param name="sDBList"></param>
		/// <param name="dt"></param>
		public void GetDBGrade(string sDBList, ref DataTable dt)
		{
			string sMsg						= "";
			// A new ClsMyDBConn with its own connection, separate from the shared pMyDB. The
			// connect result and message are not checked.
			ClsMyDBConn npl					= new ClsMyDBConn();
			npl.DbConnectionN(ref sMsg);

			string sQuery					= "";
			// Each comma-separated name becomes one SELECT from its npl_member_grade table. The
			// SELECTs are joined by UNION, which also drops duplicate GradeNo/GradeName pairs.
			// Example: "a,b" gives Select ... From `a`.npl_member_grade Union Select ... From
			// `b`.npl_member_grade.
			string [] sDataBase				= sDBList.Split(',');

			if(sDataBase.Length > 0)
			{
				for(int i = 0; i < sDataBase.Length; i++)
				{
					if(i == 0)
					{
						sQuery				= "Select GradeNo, GradeName From " + QuoteMyIdentifier(sDataBase[i]) + ".npl_member_grade ";
					}
					else
					{
						sQuery				= sQuery + " Union ";
						sQuery				= sQuery + " Select GradeNo, GradeName From " + QuoteMyIdentifier(sDataBase[i]) + ".npl_member_grade ";
					}
				}
				DataSet ds					= new DataSet();
				if(sQuery != "")
				{
					npl.GetSelectQuery(sQuery, ds);

					for (int y = 0; y < ds.Tables[0].Rows.Count; y++)
					{
						// Rows whose name is guest, regular member or administrator (in Korean)
						// are skipped. dt must already have GradeNo and GradeName columns.
						if ((ds.Tables[0].Rows[y]["GradeName"].NullVal("") != "비회원") &
							(ds.Tables[0].Rows[y]["GradeName"].NullVal("") != "일반회원") &
							(ds.Tables[0].Rows[y]["GradeName"].NullVal("") != "관리자"))
						{
							DataRow row		= dt.NewRow();
							row["GradeNo"]	= ds.Tables[0].Rows[y]["GradeNo"].NullVal("0");
							row["GradeName"]= ds.Tables[0].Rows[y]["GradeName"].NullVal("");
							dt.Rows.Add(row);
						}
					}
				}
			}
		}

		public void GetDataBaseGradeInfo(string sDataBaseName,  ref DataSet ds)
		{
			string sMsg						= "";
			ClsMyDBConn npl					= new ClsMyDBConn();
			npl.DbConnectionN(ref sMsg);

			string sQuery					= "";
			sQuery							= "Select GradeNo, GradeName From " + QuoteMyIdentifier(sDataBaseName) + ".npl_member_grade ";

			// ds is replaced with a new DataSet, so the caller's ref variable gets the new object,
			// and nothing from the old one carries over.
			ds								= new DataSet();
			npl.GetSelectQuery(sQuery, ds);
		}
		/// <summary>
		/// DB관리 설정 저장
		/// </summary>
		/// <param name="nAutoBackUp">자동 백업 실행 LIVE남은시간 ex)540 -1: 넘어온 값</param>
		/// <param name="sBackUpPath">자동 백업 경로</param>
		/// <param name="nBackUpTerm">마지막 백업 후 기간 체크(2개월후 ex)60)</param>
		/// <param name="nBackUpDel">마지막 백업 후 백업 삭제</param>
		/// <param name="nAutoEndBackUp">라이브 종료 시 백업 </param>
		/// <param name="nDoubleAutoBackUp">이중 백업</param>
		/// <param name="sDoubleBackUpPath">이중 백업 경로</param>
		/// <param name="sMsg">실패 메시지</param>
		/// <returns></returns>
		public bool SaveDBSetting(int nAutoBackUp, string sBackUpPath, int nBackUpTerm, int nBackUpDel, int nAutoEndBackUp, int nDoubleAutoBackUp,string sDoubleBackUpPath, ref string sMsg)
		{
			bool bRetult					= false;
			try
			{
				string sMsg2				= "";
				// Opens the shared MySQL connection if it is closed. A failure here is not
				// checked; it surfaces as an exception from ExeCuteQuery, which the catch below
				// turns into sMsg.
				pMyDB.DbConnection(ref sMsg2);

				string sQuery				= "";
			
				// RemoveQuery also clears IsConditional, so MakeUpdateQuery adds no Where clause
				// and the update applies to every row of npl_db_manager.
				Query.RemoveQuery();
				Query.TableName				= "npl_db_manager";
				// -1 for a number, or an empty string for a path, leaves that column unchanged.
				if(nAutoBackUp != -1)
				{
					Query.AddUpdateQuery("AutoBackUp", nAutoBackUp.ToString(), false);
				}

				if (sBackUpPath != "")
				{
					// Backslashes are doubled for the MySQL string literal, so C:\Backup becomes
					// C:\\Backup before Qstr.
					Query.AddUpdateQuery("BackUpPath", sBackUpPath.Replace("\\", "\\\\").Qstr(), false);
				}

				if (nBackUpTerm != -1)
				{
					Query.AddUpdateQuery("BackUpTerm", nBackUpTerm.ToString(), false);
				}

				if (nBackUpDel != -1)
				{
					Query.AddUpdateQuery("BackUpDel", nBackUpDel.ToString(), false);
				}

				if (nAutoEndBackUp != -1)
				{
					Query.AddUpdateQuery("AutoEndBackUp", nAutoEndBackUp.ToString(), false);
				}

				if (nDoubleAutoBackUp != -1)
				{
					Query.AddUpdateQuery("DoubleAutoBackUp", nDoubleAutoBackUp.ToString(), false);
				}

				if (sDoubleBackUpPath != "")
				{
					Query.AddUpdateQuery("DoubleBackUpPath", sDoubleBackUpPath.Replace("\\", "\\\\").Qstr(), false);
				}
			
				// RegDate and RegAdmin are always written, so the statement has columns to set
				// even when every other argument is skipped.
				Query.AddUpdateQuery("RegDate",	string.Format("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Now).Qstr(), false);
				Query.AddUpdateQuery("RegAdmin",	"사장님".Qstr(), false);

				sQuery						= Query.MakeUpdateQuery();
				pMyDB.ExeCuteQuery(sQuery);
			
				bRetult						= true;
			}
			catch (Exception ex)
			{
				sMsg						= ex.Message;
				bRetult						= false;
			}

			return bRetult;
		}

		public string GetString()
		{
			// Returns the same pCom.GetAddress(525, 16) value that ClsMyDBConn puts into its MySQL
			// connection strings.
			return pCom.GetAddress(525, 16);
		}

		private static string QuoteMyIdentifier(string sName)
		{
			// Splits on dots and backtick-quotes each trimmed part, doubling any backtick inside.
			// Example: " npl.opt " becomes `npl`.`opt`. A name that itself contains a dot cannot
			// be given as one part.
			return string.Join(".", sName.Trim().Split('.').Select(s => "`" + s.Trim().Replace("`", "``") + "`"));
		}

		private static string QuoteSqlIdentifier(string sName)
		{
			// Same scheme with square brackets and doubled ], so "dbo.Opt" becomes [dbo].[Opt].
			return string.Join(".", sName.Trim().Split('.').Select(s => "[" + s.Trim().Replace("]", "]]") + "]"));
		}


    }
}
