/*
 * Each public method writes one system-log row and returns a summary of what was written. Every
 * method first builds a SystemLog entity, then fetches the InsertSystemLog query through
 * QueryManager and runs it with DbConnection.Execute, passing the entity as the parameter object.
 * The ResultSystemLog summary is copied from that entity, with some fields adjusted for display.
 * An exception anywhere inside the try block is swallowed, so callers get a ResultSystemLog with
 * default fields and cannot tell that nothing was inserted.
 */
using VallaVia.Core;
using VallaVia.Core.SQL;
using VallaVia.Common;
using VallaVia.Service;
using VallaVia.Model;

namespace VallaVia.Service
{
    public class SystemLogService
    {
        /// <summary>
        /// This is the broadest overload, carrying counter, visit, ticket, payment and tollgate
        /// manual-control data. A call with exactly eight arguments binds to the overload below
        /// instead, because that one needs no default values filled in.
        /// </summary>
        public ResultSystemLog SetSystemLog(int shopNo, int pcNo, SystemLogCateEnum cateNo, string content, int memNo, string memName, int gradeNo, string regAdmin = null, int? counterNo = 0, string counterIP = null, string visitKey = null, string ticketKey = null, string paymentType = null, string moveRequest = null)
        {
            // The result is created before the try block so that it can still be returned, left
            // empty, when parsing or the insert fails.
            ResultSystemLog result = new ResultSystemLog();

            try
            {
                //paymentType 값이 숫자일 경우 : 코드명으로 변경
                string paymentTypeName = "";
                // paymentType must be a numeric string. If int.Parse throws, the catch below skips
                // the insert entirely. The raw string is stored in the log, and only the looked-up
                // name goes to the result.
                if (paymentType != null)
                {
                    paymentTypeName = HelperCommon.GetPaymentTypeName((PaymentMethod)int.Parse(paymentType));
                }

                //moveRequest 값: 톨게이트 전용 변수
                MoveRequestResult moveRequestResult = HelperCommon.MoveRequestToJson(moveRequest);
                // These stay null and empty when MoveRequestToJson returns null, so MoveRequest is
                // stored as null and content is left unchanged.
                string moveRequestResultLog = null;
                string moveRequestDesc = "";

                if (moveRequestResult != null)
                {
                    moveRequestResultLog = moveRequestResult.Json;  //json 수동제어 사유
                    moveRequestDesc = moveRequestResult.Description;//수동제어 사유
                    // For example, content "Gate open" with the description "manual" becomes "Gate
                    // open(사유: manual)". This overload adds no space before the parenthesis.
                    content = content + "(사유: " + moveRequestDesc + ")";
                }
                

                //startLog
                SystemLog log = new SystemLog()
                {
                    ShopNo = shopNo,
                    PcNo = pcNo,
                    MemNo = memNo,
                    MemName = memName,
                    GradeNo = gradeNo,
                    CategoryNo = (int)cateNo,
                    CategoryName = SystemLogCateName.GetCateName(cateNo),
                    Content = content,
                    RegAdmin = regAdmin,
                    PaymentType = paymentType,
                    CounterNo = counterNo,
                    CounterIP = counterIP,
                    VisitKey = visitKey,
                    TicketKey = ticketKey,
                    MoveRequest = moveRequestResultLog //톨게이트 수동제어 사유 로그
                };

                // The log object is already built at this point, so only the returned name gets
                // the member number. For example, with gradeNo 2, memName "A" and memNo 15, the
                // result shows "A(15)" while the stored row keeps "A".
                if (gradeNo > 1)
                {
                    memName = memName + string.Format("({0})", memNo);
                }

                QueryManager qm = new QueryManager();
                string query = qm.GetQuery(SystemLogSql.InsertSystemLog);

                // When no query text is found, nothing is executed and the result is returned with
                // its defaults.
                if (query != null)
                {
                    DbConnection dbconnection = new DbConnection();
                    dbconnection.Execute(query, log);

                    result.PcNo = log.PcNo;
                    result.MemNo = log.MemNo;
                    result.MemName = memName;
                    result.CategoryNo = log.CategoryNo;
                    result.CategoryName = log.CategoryName;
                    result.Content = log.Content;
                    result.PaymentTypeName = paymentTypeName;
                    // NullVal("") makes sure the result carries an empty string instead of null
                    // when no admin was given.
                    result.RegAdmin = log.RegAdmin.NullVal("");
                }
            }
            catch
            {

            }

            return result;
        }

        /// <summary>
        /// This is the minimal overload. It sets no payment, visit or counter fields, so those
        /// properties of SystemLog keep their defaults when the insert runs.
        /// </summary>
        public ResultSystemLog SetSystemLog(int shopNo, int pcNo, SystemLogCateEnum cateNo, string content, int memNo, string memName, int gradeNo, string regAdmin = null)
        {
            ResultSystemLog result = new ResultSystemLog();
            try
            {
                //startLog
                SystemLog log = new SystemLog()
                {
                    ShopNo = shopNo,
                    PcNo = pcNo,
                    MemNo = memNo,
                    MemName = memName,
                    GradeNo = gradeNo,
                    CategoryNo = (int)cateNo,
                    CategoryName = SystemLogCateName.GetCateName(cateNo),
                    Content = content,
                    RegAdmin = regAdmin
                };

                QueryManager qm = new QueryManager();
                string query = qm.GetQuery(SystemLogSql.InsertSystemLog);

                if (query != null)
                {
                    DbConnection dbconnection = new DbConnection();
                    dbconnection.Execute(query, log);

                    result.PcNo = log.PcNo;
                    result.MemNo = log.MemNo;
                    // Unlike the broad overload, this one returns the member name unchanged,
                    // whatever the grade.
                    result.MemName = log.MemName;
                    result.CategoryNo = log.CategoryNo;
                    result.CategoryName = log.CategoryName;
                    result.Content = log.Content;
                    // The result gets an explicit empty payment name here, so callers see the same
                    // shape as the other overloads.
                    result.PaymentTypeName = "";
                    result.RegAdmin = log.RegAdmin.NullVal("");
                }
            }
            catch
            {

            }

            return result;
        }

        /// <summary>
        /// This variant takes visitKey and ticketKey as required parameters and adds cancelReason.
        /// The tollgate request only changes content: no MoveRequest JSON is stored.
        /// </summary>
        public ResultSystemLog SetSystemLog(int shopNo, int pcNo, SystemLogCateEnum cateNo, string content, int memNo, string memName, int gradeNo, string visitKey, string ticketKey, string paymentType = null, string regAdmin = null, string cancelReason = null, string moveRequest = null)
        {
            ResultSystemLog result = new ResultSystemLog();

            try
            {
                //paymentType 값이 숫자일 경우 : 코드명으로 변경
                string paymentTypeName = "";
                if (paymentType != null)
                {
                    paymentTypeName = HelperCommon.GetPaymentTypeName((PaymentMethod)int.Parse(paymentType));
                }

                //moveRequest 값: 톨게이트 전용 변수
                MoveRequestResult moveRequestResult = HelperCommon.MoveRequestToJson(moveRequest);
                string moveRequestDesc = "";

                if (moveRequestResult != null)
                {
                    moveRequestDesc = moveRequestResult.Description;//수동제어 사유
                    // This overload puts a space before the reason. For example, "Gate open"
                    // becomes "Gate open (사유: manual)".
                    content = content + " (사유: " + moveRequestDesc + ")";
                }
                

                //startLog
                SystemLog log = new SystemLog()
                {
                    ShopNo = shopNo,
                    PcNo = pcNo,
                    MemNo = memNo,
                    MemName = memName,
                    GradeNo = gradeNo,
                    CategoryNo = (int)cateNo,
                    CategoryName = SystemLogCateName.GetCateName(cateNo),
                    Content = content,
                    PaymentType = paymentType,
                    VisitKey = visitKey,
                    TicketKey = ticketKey,
                    RegAdmin = regAdmin,
                    CancelReason = cancelReason,
                };

                // The query and execution path is the same as in the other overloads. CancelReason
                // is available to the insert only through the log object's properties.
                QueryManager qm = new QueryManager();
                string query = qm.GetQuery(SystemLogSql.InsertSystemLog);

                if (query != null)
                {
                    DbConnection dbconnection = new DbConnection();
                    dbconnection.Execute(query, log);

                    result.PcNo = log.PcNo;
                    result.MemNo = log.MemNo;
                    result.MemName = log.MemName;
                    result.CategoryNo = log.CategoryNo;
                    result.CategoryName = log.CategoryName;
                    result.Content = log.Content;
                    result.PaymentTypeName = paymentTypeName;
                    result.RegAdmin = log.RegAdmin.NullVal("");
                }
            }
            catch
            {

            }

            return result;
        }

        /// <summary>
        /// This is the kiosk variant. It records KioskNo on the log object and otherwise follows
        /// the minimal path, with no payment lookup and no tollgate handling.
        /// </summary>
        public ResultSystemLog SetSystemLog_Kiosk(int shopNo, int pcNo, SystemLogCateEnum cateNo, string content, int memNo, string memName, int gradeNo, int kioskNo, string regAdmin = null, string visitKey = null, string ticketKey = null, string paymentType = null)
        {
            ResultSystemLog result = new ResultSystemLog();
            try
            {
                //startLog
                SystemLog log = new SystemLog()
                {
                    ShopNo = shopNo,
                    PcNo = pcNo,
                    MemNo = memNo,
                    MemName = memName,
                    GradeNo = gradeNo,
                    CategoryNo = (int)cateNo,
                    CategoryName = SystemLogCateName.GetCateName(cateNo),
                    Content = content,
                    KioskNo = kioskNo,
                    RegAdmin = regAdmin,
                };

                QueryManager qm = new QueryManager();
                string query = qm.GetQuery(SystemLogSql.InsertSystemLog);

                if (query != null)
                {
                    DbConnection dbconnection = new DbConnection();
                    dbconnection.Execute(query, log);

                    result.PcNo = log.PcNo;
                    result.MemNo = log.MemNo;
                    result.MemName = log.MemName;
                    result.CategoryNo = log.CategoryNo;
                    result.CategoryName = log.CategoryName;
                    result.Content = log.Content;
                    // Here RegAdmin is copied without NullVal, so it can be null, and
                    // PaymentTypeName is never set. Callers that expect an empty string, as the
                    // other overloads return, must handle null themselves.
                    result.RegAdmin = log.RegAdmin;
                }
            }
            catch
            {

            }

            // The result is returned even when the insert was skipped or failed, so a populated
            // CategoryName is the only sign that the row was written.
            return result;
        }
    }
}
