/*
 * Exposes a shared getInstance object that holds references to the shared ClsMyDBConn, ClsCommon
 * and ClsDBFunc instances and defines no other behavior.
 */
using System.Security.Cryptography;
using System.Windows.Forms;

namespace MiveRo
{
	public class ClsNConvert
	{
		// Variable Declares
		ClsMyDBConn npldb							= ClsMyDBConn.getInstance;
		ClsCommon pCom								= ClsCommon.getInstance;
		ClsDBFunc	dbFunc							= ClsDBFunc.getInstance;


		private static ClsNConvert _instance;
		public static ClsNConvert getInstance
		{
			get
			{
				if (_instance == null)
				{
					_instance						= new ClsNConvert();
				}
				return _instance;
			}
		}

		public ClsNConvert()
		{
		}
	}
}
