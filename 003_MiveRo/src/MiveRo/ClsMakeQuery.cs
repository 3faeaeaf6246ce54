using System.Collections;

namespace MiveRo
{
	/// <summary>
	/// Relation 객체를 사용하여 Insert Update Query 문을 자동으로 생성한다.
	/// Insert 문 : 1 Insert Into Customer (LastName, FirstName) Values ('이', '진상') 의 문장을 생성한다
	/// Update 문 : Update Customer Set LastName = '이' And FirstName = '진상'
	/// </summary>
	public class ClsMakeQuery : System.Collections.DictionaryBase
	{
		private string m_sTableName							= "";  
		private string m_sConditional						= ""; // Where 조건절
		private bool m_bIsConditional						= false;

		/// <summary>
		/// 기본 생성자
		/// </summary>
		public ClsMakeQuery()
		{
			RemoveQuery();
		}
		~ClsMakeQuery()
		{
			// TableName을 다 버린다.
			RemoveQuery();
			// 다 버린다.
			Clear();
		}

		/// <summary>
		/// 조건절 유무
		/// </summary>
		public bool IsConditional
		{
			get
			{
				return m_bIsConditional;
			}
			set
			{
				m_bIsConditional				= value;
			}
		}

		/// <summary>
		/// 테이블 이름
		/// </summary>
		public string TableName
		{
			get
			{
				return m_sTableName;
			}
			set
			{
				m_sTableName					= value;
			}
		}

		/// <summary>
		/// Where 절
		/// </summary>
		public string Conditional
		{
			get
			{
				return m_sConditional;
			}
			set
			{
				m_sConditional					= value;
			}
		}

		/// <summary>
		/// 테이블, Where 절과 Dictionary의 Key, Value 값들을 모두 제거한다.
		/// </summary>
		public void RemoveQuery()
		{
			m_sTableName							= "";
			m_sConditional							= "";
			m_bIsConditional						= false;
			Dictionary.Clear();
		}

		/// <summary>
		/// 지정된 Key값에 해당하는 Value 값을 제거한다.
		/// </summary>
		public void RemoveItem(string sKey)
		{
			Dictionary.Remove(sKey);					// sKey 값에 해당하는 Value 항목을 제거한다.
		}

		/// <summary>
		/// Insert용 Key, Value 값을 추가한다.
		/// </summary>
		public void AddInsertQuery(string sKey, string sValue, bool bEmpty = false)
		{
			// bEmpty가 false이면 sValue를 더한다.
			if (!bEmpty)
			{
				// bEmpty true drops the value whatever it holds, unlike AddUpdateQuery, where it
				// drops only empty strings. Dictionary.Add throws on a key already added.
				Dictionary.Add(sKey, sValue);			
			}
		}

		public void AddInsertQuery(string sKey, int nValue)
		{
			Dictionary.Add(sKey, nValue.ToString());
		}

		/// <summary>
		/// Update용 Key, Value 값을 추가한다.
		/// </summary>
		public void AddUpdateQuery(string sKey, string sValue, bool bEmpty = false)
		{
            // Values go into the SQL text as given, so string values must arrive already quoted.
            if (sValue != "")
			{
				// 공백이 아니면 무조건 더한다.
				Dictionary.Add(sKey, sValue);			
				
			}
			else
			{
				if (!bEmpty)					// empty가 False이면 공백도 더한다.
				{
					Dictionary.Add(sKey, sValue);				
				}
			}
		}

		/// <summary>
		/// Update용 Key, Value 값을 추가한다.
		/// </summary>
		public void AddUpdateQuery(string sKey, int nValue)
		{
			Dictionary.Add(sKey, nValue.ToString());
		}

		/// <summary>
		/// Insert Query 문을 만들어 준다
		/// </summary>
		/// <returns></returns>
		public string MakeInsertQuery()
		{
			string strKeyList									= "";
			string strStringList								= "";
			int nDigit											= 0;
			string sTmp											= "";
			// Key, Value 리스트
			foreach(DictionaryEntry de in Dictionary)
			{
				if(nDigit == 0)
				{
					strKeyList									= de.Key.ToString();
					strStringList								= de.Value.ToString();
				}
				else
				{
					strKeyList									= strKeyList + "," + de.Key;
					strStringList								= strStringList + "," + de.Value;
				} 
				nDigit					= nDigit+1;
			}
			
			// Insert Query문 작성하기
			sTmp													= "Insert Into ";
			sTmp													= sTmp + m_sTableName + "(";
			sTmp													= sTmp + strKeyList + ") ";
			sTmp													= sTmp + "Values (" + strStringList + ")";

			return sTmp;
		}

		/// <summary>
		/// Update Query 문을 만들어준다
		/// </summary>
		public string MakeUpdateQuery()
		{

			string strKeyList										= "";
			string strStringList									= "";
			int nDigit												= 0;
			string sTmp												= "";

			sTmp													= "Update ";
			sTmp													= sTmp + m_sTableName + " Set ";
			// With no columns added, this leaves "Update T Set " with nothing after it.
			foreach(DictionaryEntry de in Dictionary)
			{
				if(nDigit == 0)
				{
					strKeyList										= de.Key.ToString();
					strStringList									= de.Value.ToString();
					sTmp											= sTmp + strKeyList + " = " + strStringList;
				}
				else
				{
					strKeyList										= de.Key.ToString();
					strStringList									= de.Value.ToString();
					sTmp											= sTmp + "," + strKeyList + " = " + strStringList;
				} 
				nDigit												= nDigit+1;
			}

			// Setting Conditional alone adds no Where clause. Without IsConditional, every row of
			// the table is updated.
			if(m_bIsConditional)
			{
				sTmp												= sTmp + " Where " + m_sConditional;
			}

			return sTmp;
		}
	}
}
