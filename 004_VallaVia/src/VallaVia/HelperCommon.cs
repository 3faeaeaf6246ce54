/*
 * Static helpers for turning database values into typed values with defaults, rounding money and
 * converting it to minutes, and formatting amounts and durations. They also build time-stamped
 * keys, encrypt member fields with AES under a key derived from the MemberInfoKey setting, and
 * compute date differences, ages and member grade changes. The NullVal family converges:
 * NullVal<T> sends string and enum targets to the typed overloads, and the long overload forwards
 * to NullValLong. Shared state is limited to the key counter used by MakeKey and the Random that
 * GetRandomKey locks.
 */
using Newtonsoft.Json;
using System;
using System.Configuration;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using VallaVia.Model;

namespace VallaVia
{
    /// <summary>
    /// 공통 도우미: 값 변환, 금액 절사, 방문/이용권 키, 날짜 차이, 나이, 회원등급 승급/강등
    /// </summary>
    public static class HelperCommon
    {
        // ResultParameter 필드명
        public const string ResponseData = "ResponseData";
        public const string SystemLog = "SystemLog";
        public const string NotifyList = "NotifyList";
        public const string PcUseInfo = "PcUseInfo";
        public const string Reserve = "Reserve";
        public const string WaitMemeberList = "WaitMemeberList";

        /// <summary>
        /// Culture-independent format used when NullVal(object, string) turns a DateTime into text,
        /// so the output does not depend on the machine's regional settings.
        /// </summary>
        private const string DateTimeFormat = "yyyy-MM-dd HH:mm:ss";
        /// <summary>
        /// Shared by every MakeKey call and only changed through Interlocked.Increment, so
        /// concurrent callers each get a different step.
        /// </summary>
        private static int _keySequence;
        /// <summary>
        /// Random is not safe for concurrent use, so GetRandomKey locks this instance while drawing
        /// digits.
        /// </summary>
        private static readonly Random _random = new Random();

        #region NullVal
        /// <summary>
        /// Unlike the object overload, an empty string also yields the default here; the object
        /// overload replaces only null and DBNull and passes "" through unchanged.
        /// </summary>
        public static string NullVal(this string value, string defaultValue)
        {
            return string.IsNullOrEmpty(value) ? defaultValue : value;
        }

        /// <summary>
        /// Overload resolution picks this method only when the argument's static type is not
        /// string; a string-typed argument binds to the overload above.
        /// </summary>
        public static string NullVal(object value, string defaultValue)
        {
            if (value == null || value is DBNull)
                return defaultValue;
            if (value is DateTime dateTime)
                return dateTime.ToString(DateTimeFormat);
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public static int NullVal(object value, int defaultValue)
        {
            if (value == null || value is DBNull)
                return defaultValue;
            if (value is bool flag)
                return flag ? 1 : 0;
            // Text that does not parse gives the default, but any other type goes through
            // Convert.ToInt32, which rounds 2.5 to 2 and 3.5 to 4 and throws on values such as
            // 3000000000L that do not fit.
            if (value is string text)
                return int.TryParse(text, out int number) ? number : defaultValue;
            return Convert.ToInt32(value, CultureInfo.InvariantCulture);
        }

        public static long NullVal(object value, long defaultValue)
        {
            return NullValLong(value, defaultValue);
        }

        public static T NullVal<T>(object value, T defaultValue)
        {
            if (value == null || value is DBNull)
                return defaultValue;
            // String targets reuse the string overload. Enum targets first turn the default into
            // an int, run the int overload (so true gives 1 and "2" gives 2), then build the enum
            // with Enum.ToObject.
            if (typeof(T) == typeof(string))
                return (T)(object)NullVal(value, (string)(object)defaultValue);
            if (typeof(T).IsEnum)
                return (T)Enum.ToObject(typeof(T), NullVal(value, Convert.ToInt32(defaultValue)));
            // A value already of type T is returned as is. Anything else goes to
            // Convert.ChangeType, which throws rather than falling back to the default when
            // conversion fails.
            if (value is T typed)
                return typed;
            return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }

        public static long NullValLong(object value, long defaultValue)
        {
            if (value == null || value is DBNull)
                return defaultValue;
            if (value is string text)
                return long.TryParse(text, out long number) ? number : defaultValue;
            return Convert.ToInt64(value, CultureInfo.InvariantCulture);
        }

        public static ulong NullValULong(object value, ulong defaultValue)
        {
            if (value == null || value is DBNull)
                return defaultValue;
            // "-1" fails ulong.TryParse and yields the default, whereas a boxed negative number
            // goes to Convert.ToUInt64 and throws OverflowException.
            if (value is string text)
                return ulong.TryParse(text, out ulong number) ? number : defaultValue;
            return Convert.ToUInt64(value, CultureInfo.InvariantCulture);
        }
        #endregion

        #region 금액 / 시간
        /// <summary>
        /// 금액을 단위(unit)로 절사/절상/반올림
        /// </summary>
        public static int RoundMoney_Unit(int money, int unit, RECALC_TYPE recalcType)
        {
            // A unit of 0 or 1 returns money unchanged, which also keeps the modulo below from
            // dividing by zero.
            if (unit <= 1)
                return money;

            // Example: money 1,250 with unit 100 gives remain 50 and lower 1,200. TYPE_LOWER then
            // returns 1,200 and TYPE_UPPER returns 1,300. For -1,250 the remainder keeps the sign
            // (-50) and lower is -1,200, so TYPE_UPPER gives -1,100.
            int remain = money % unit;
            if (remain == 0)
                return money;

            int lower = money - remain;
            switch (recalcType)
            {
                case RECALC_TYPE.TYPE_LOWER:
                    return lower;
                case RECALC_TYPE.TYPE_UPPER:
                    return lower + unit;
                default:
                    // Any other RECALC_TYPE rounds half up on the remainder: 50 of 100 goes up to
                    // the next unit, while 49 goes down.
                    return remain * 2 >= unit ? lower + unit : lower;
            }
        }

        /// <summary>
        /// 차감금액을 이용권 요금(ticketMoney원 = ticketTime분) 기준 시간(분)으로 환산, 1분 미만은 올림
        /// </summary>
        public static int GetMoneyToTime(int deductInfo, int money, int ticketMoney, int ticketTime)
        {
            // Zero or negative money, and a zero or negative ticket price, return 0, which also
            // avoids dividing by zero. Double arithmetic keeps money * ticketTime from overflowing
            // int.
            if (ticketMoney <= 0 || money <= 0)
                return 0;
            // Example: a ticket of 1,000 for 60 minutes converts 1,500 into exactly 90 minutes,
            // and 1,010 into 60.6, which Ceiling raises to 61.
            return (int)Math.Ceiling((double)money * ticketTime / ticketMoney);
        }

        public static string AddComma(this int value)
        {
            // InvariantCulture always groups with commas, e.g. 1234567 becomes "1,234,567" on any
            // machine, unlike ClsCommon.AddComma, which uses the current culture.
            return value.ToString("N0", CultureInfo.InvariantCulture);
        }

        public static string AddComma(this long value)
        {
            return value.ToString("N0", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 분 단위 시간을 "x시간 y분" 으로 표시
        /// </summary>
        public static string SimpleTime(int minute, bool showZero = true)
        {
            // Example: 125 gives 2시간 5분 either way. With showZero false, 45 gives 45분 and 120
            // gives 2시간; 0 gives 0분 because the hour test comes first.
            int hour = minute / 60;
            int min = minute % 60;
            if (!showZero && hour == 0)
                return string.Format("{0}분", min);
            if (!showZero && min == 0)
                return string.Format("{0}시간", hour);
            return string.Format("{0}시간 {1}분", hour, min);
        }

        public static string GetPaymentTypeName(PaymentMethod paymentMethod)
        {
            // Any method not listed, including values added to PaymentMethod later, maps to an
            // empty name.
            switch (paymentMethod)
            {
                case PaymentMethod.Cash: return "현금";
                case PaymentMethod.CreditCard: return "카드";
                case PaymentMethod.Ticket: return "이용권";
                case PaymentMethod.AlvafenOrder: return "픽애오더";
                case PaymentMethod.AlvafenPay: return "픽애페이";
                case PaymentMethod.RenlarenPay: return "네이버페이";
                case PaymentMethod.KakaoPay: return "카카오페이";
                case PaymentMethod.CreditCardCombine: return "카드복합";
                case PaymentMethod.AlvafenPayCombine: return "픽애페이복합";
                case PaymentMethod.RemoteCardReader: return "원격카드";
                case PaymentMethod.DischargeMoney: return "정산할인";
                default: return "";
            }
        }

        /// <summary>
        /// 결제수단별 금액 "{Cash:1000,CardMoney:0,...}" (취소 시 GoodsSaleCancel 이 같은 형식으로 읽어 음수로 기록)
        /// </summary>
        public static string ToPaymentString(this ReportPaymentInfo paymentInfo)
        {
            // Reflects over every public property of ReportPaymentInfo and writes Name:value pairs
            // joined by commas. Values use their ToString, and a null value leaves nothing after
            // the colon.
            return "{" + string.Join(",", typeof(ReportPaymentInfo).GetProperties().Select(property => property.Name + ":" + property.GetValue(paymentInfo))) + "}";
        }
        #endregion

        #region 키
        /// <summary>
        /// 방문키: 일시(밀리초) + 좌석번호 4자리 + 순번 2자리
        /// </summary>
        public static string GetVisitKey(int pcNo = 0)
        {
            return MakeKey(pcNo);
        }

        /// <summary>
        /// The KeyType number fills the four-digit slot that normally holds the seat number.
        /// </summary>
        public static string GetVisitKey(KeyType keyType)
        {
            return MakeKey((int)keyType);
        }

        /// <summary>
        /// 이용권키: 방문키와 같은 형식
        /// </summary>
        public static string GetTicketKey(int pcNo = 0)
        {
            return MakeKey(pcNo);
        }

        /// <summary>
        /// The key is a 17-digit local timestamp, then |pcNo| mod 10000 padded to 4 digits, then
        /// the counter mod 100 padded to 2. For example, pcNo 12 on the 7th call adds 0012 and 07
        /// after the timestamp. Keys made in the same millisecond for the same seat stay distinct
        /// only while fewer than 100 of them are made.
        /// </summary>
        private static string MakeKey(int pcNo)
        {
            int sequence = Interlocked.Increment(ref _keySequence) % 100;
            return string.Format("{0:yyyyMMddHHmmssfff}{1:D4}{2:D2}", DateTime.Now, Math.Abs(pcNo) % 10000, sequence);
        }

        /// <summary>
        /// Produces decimal digits only; a length of 0 or less returns an empty string.
        /// </summary>
        public static string GetRandomKey(int length)
        {
            var builder = new StringBuilder(length);
            lock (_random)
            {
                for (int i = 0; i < length; i++)
                    builder.Append((char)('0' + _random.Next(10)));
            }
            return builder.ToString();
        }

        /// <summary>
        /// Returns the 32-character lowercase hex MD5 of the UTF-8 bytes; null hashes the same as
        /// an empty string.
        /// </summary>
        public static string MD5Encode(string text)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text ?? ""));
                var builder = new StringBuilder(hash.Length * 2);
                foreach (byte b in hash)
                    builder.Append(b.ToString("x2"));
                return builder.ToString();
            }
        }
        #endregion

        #region 회원정보 암호화
        /// <summary>
        /// 회원 ID 암호화(isEncrypt=true)/복호화(false). 설정 MemberInfoKey 가 없으면 평문 그대로
        /// </summary>
        public static string GetEncMemberID(string memID, bool isEncrypt = true)
        {
            return MemberInfos(memID, isEncrypt);
        }

        /// <summary>
        /// 회원 개인정보(생년월일, 성별, 연락처) 암호화/복호화
        /// </summary>
        public static string MemberInfos(string value, bool isEncrypt = true)
        {
            // The setting is read on every call. An empty or null value, or a missing key, returns
            // the input unchanged, with null turned into "".
            string key = ConfigurationManager.AppSettings["MemberInfoKey"];
            if (string.IsNullOrEmpty(value) || string.IsNullOrEmpty(key))
                return value ?? "";

            using (Aes aes = Aes.Create())
            {
                byte[] keyHash;
                // The 32-byte SHA-256 digest of the setting becomes the AES key, so any setting
                // length yields AES-256. Text encrypted under a different setting usually fails
                // the padding check when decrypted here and comes back unchanged.
                using (SHA256 sha = SHA256.Create())
                    keyHash = sha.ComputeHash(Encoding.UTF8.GetBytes(key));
                aes.Key = keyHash;
                aes.IV = new byte[16];
                // Aes.Create defaults to CBC with PKCS7 padding. Any 1 to 15 UTF-8 bytes therefore
                // encrypt to 16 bytes (24 Base64 characters), and exactly 16 bytes encrypt to 32
                // bytes because a full padding block is added.
                if (isEncrypt)
                {
                    byte[] plain = Encoding.UTF8.GetBytes(value);
                    using (ICryptoTransform encryptor = aes.CreateEncryptor())
                        return Convert.ToBase64String(encryptor.TransformFinalBlock(plain, 0, plain.Length));
                }
                try
                {
                    // Input that is not Base64, or that decrypts to an error such as a wrong block
                    // length or bad padding, is returned as given. This means plaintext values
                    // pass through decryption unchanged.
                    byte[] cipher = Convert.FromBase64String(value);
                    using (ICryptoTransform decryptor = aes.CreateDecryptor())
                        return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipher, 0, cipher.Length));
                }
                catch (FormatException)
                {
                    return value;
                }
                catch (Exception ex) when (ex is CryptographicException || ex is ArgumentException)   // Mono 는 블록 길이가 맞지 않는 평문에 ArgumentException
                {
                    return value;
                }
            }
        }
        #endregion

        #region 날짜 / 나이
        /// <summary>
        /// VB DateDiff 와 같은 경계 기준 차이: "D" 일, "H" 시, "N" 분, "S" 초
        /// </summary>
        public static int DateDiff(string interval, object startDate, object endDate)
        {
            // Counts boundaries crossed, not time elapsed: 10:59:59 to 11:00:00 gives 1 for "H"
            // and "N" though one second passed. "D" compares calendar dates only, and an end
            // before the start gives a negative result.
            DateTime start = ToDateTime(startDate);
            DateTime end = ToDateTime(endDate);
            // Interval letters are case-insensitive; null becomes "" and, like any letter not
            // listed, throws ArgumentException.
            switch ((interval ?? "").ToUpper())
            {
                case "D":
                    return (int)(end.Date - start.Date).TotalDays;
                case "H":
                    return (int)(end.Ticks / TimeSpan.TicksPerHour - start.Ticks / TimeSpan.TicksPerHour);
                case "N":
                    return (int)(end.Ticks / TimeSpan.TicksPerMinute - start.Ticks / TimeSpan.TicksPerMinute);
                case "S":
                    return (int)(end.Ticks / TimeSpan.TicksPerSecond - start.Ticks / TimeSpan.TicksPerSecond);
                default:
                    throw new ArgumentException("Unknown interval: " + interval);
            }
        }

        private static DateTime ToDateTime(object value)
        {
            if (value is DateTime dateTime)
                return dateTime;
            // Non-DateTime values are parsed from their invariant text form. null becomes "" and,
            // like unparsable text, makes DateTime.Parse throw FormatException.
            return DateTime.Parse(Convert.ToString(value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 생년월일(yyyyMMdd, yyyy-MM-dd)로 나이 계산: ageType 0 만 나이, 1 연 나이(올해 - 출생연도)
        /// </summary>
        public static int GetAge(string birth, int ageType = 0)
        {
            // An unreadable birth value gives 0. With ageType 0, someone whose birthday is later
            // this year gets the year difference minus 1; any other ageType keeps the plain year
            // difference. Future birth dates are clamped to 0.
            if (!TryParseBirth(birth, out DateTime birthDate))
                return 0;

            DateTime today = DateTime.Today;
            int age = today.Year - birthDate.Year;
            if (ageType == 0 && (today.Month < birthDate.Month || (today.Month == birthDate.Month && today.Day < birthDate.Day)))
                age--;
            return Math.Max(age, 0);
        }

        private static bool TryParseBirth(string birth, out DateTime birthDate)
        {
            // Removing '-', '.' and '/' lets yyyy-MM-dd, yyyy.MM.dd and yyyy/MM/dd all reach the
            // yyyyMMdd pattern; shorter forms such as yyMMdd fail to parse.
            string digits = (birth ?? "").Replace("-", "").Replace(".", "").Replace("/", "").Trim();
            return DateTime.TryParseExact(digits, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out birthDate);
        }

        /// <summary>
        /// 연령대: 20세 미만 10, 이후 10단위
        /// </summary>
        public static int GetAgeGroup(int age)
        {
            // Example: 0 or less gives 0; 7, 15 and 19 give 10; 20 gives 20; 37 gives 30, by
            // integer division then multiplying back.
            if (age <= 0)
                return 0;
            if (age < 20)
                return 10;
            return age / 10 * 10;
        }

        public static string GetAgeGroupName(int ageGroup)
        {
            // Example: 30 becomes 30대, while 0 or a negative group becomes 기타.
            return ageGroup <= 0 ? "기타" : string.Format("{0}대", ageGroup);
        }
        #endregion

        #region 회원등급
        /// <summary>
        /// 승급 조건(이용시간, 상품구매금액) 중 설정된 조건을 하나라도 채우면 승급
        /// </summary>
        public static bool MemberGradePromote(MemberGrade grade, long gradeUseTime, long gradeGoodsMoney)
        {
            // No target grade means no promotion. A threshold of 0 or less turns that condition
            // off, and meeting either remaining one is enough. For example, with PromoteTime 600 a
            // use time of 600 promotes even if the goods amount is short.
            if (grade == null || grade.PromoteGrade <= 0)
                return false;
            if (grade.PromoteTime > 0 && gradeUseTime >= grade.PromoteTime)
                return true;
            if (grade.PromoteAmount > 0 && gradeGoodsMoney >= grade.PromoteAmount)
                return true;
            return false;
        }

        /// <summary>
        /// 최근 방문일로부터 강등일수(DemoteDay) 이상 지났으면 강등, noVisitDays = 미방문 일수
        /// </summary>
        public static bool MemberGradeDemote(MemberGrade grade, string recentVisit, out int noVisitDays)
        {
            noVisitDays = 0;
            if (grade == null || grade.DemoteGrade <= 0 || grade.DemoteDay <= 0)
                return false;
            // TryParse uses the current culture; an empty or unreadable date returns false with
            // noVisitDays left at 0.
            if (!DateTime.TryParse(recentVisit, out DateTime visitDate))
                return false;

            // Only calendar days count. For example, with DemoteDay 30 a last visit exactly 30
            // days before today demotes, while a visit dated in the future gives a negative count
            // and never demotes.
            noVisitDays = (int)(DateTime.Today - visitDate.Date).TotalDays;
            return noVisitDays >= grade.DemoteDay;
        }
        #endregion

        /// <summary>
        /// 이석/수동제어 사유를 로그용 json 과 설명으로 변환
        /// </summary>
        public static MoveRequestResult MoveRequestToJson(string moveRequest)
        {
            // Empty or null input returns null, so callers must check before using Json or
            // Description.
            if (string.IsNullOrEmpty(moveRequest))
                return null;

            // Json wraps the text as {"Reason":...} with JSON escaping, while Description keeps
            // the raw text.
            return new MoveRequestResult
            {
                Json = JsonConvert.SerializeObject(new { Reason = moveRequest }),
                Description = moveRequest
            };
        }
    }
}
