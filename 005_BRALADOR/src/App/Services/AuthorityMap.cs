/*
 * Keeps a fixed table of authority codes, each with a display name and a boolean flag, and answers
 * flag lookups by code or by name. The constructor builds the table with every flag false.
 * SetAuthorityList then replaces the whole flag set from a received list, while SetAuthority
 * changes a single entry. Lookups do not throw for an unknown code or name: they read as false, so
 * a caller cannot tell an unknown code from one whose flag is off.
 */
using System.Collections.Generic;
using static BRALADOR.Core.Win32Api;



namespace App.Services
{
    class AuthorityMap
    {
        /// <summary>
        /// One row of the table, keyed in the map by the same AuthCode. Both constructors start
        /// AuthFlag as false, so a new entry reads as not set until a sync or SetAuthority turns it
        /// on.
        /// </summary>
        internal class AuthorityEntry
        {
            public string AuthCode { get; set; }
            public string FormName { get; set; }

            public string AuthName { get; set; }
            public bool AuthFlag{ get; set; }

            public AuthorityEntry()
            {
                AuthFlag = false;
            }

            public AuthorityEntry(string Code, string Name)
            {
                AuthCode = Code;
                AuthName = Name;
                AuthFlag = false;
            }
        }


        /// <summary>
        /// Maps each authority code to its entry. After construction, entries are only changed in
        /// place and are never added or removed, so the set of known codes is fixed by the
        /// initializer below.
        /// </summary>
        Dictionary<string, AuthorityEntry> _AuthorityList;
        public AuthorityMap()
        {
            // The collection initializer calls Add for each pair, so a repeated code would throw
            // ArgumentException when the map is constructed. Entry order has no effect on code
            // lookups, which is why the late M03-022 entry is still found.
            _AuthorityList = new Dictionary<string, AuthorityEntry>()
        {
            // key : 권한코드
            // value.AuthName : 권한명 
            // value.AuthFlag : 블럭 유무
            //메인
            {"M01-001", new AuthorityEntry("M01-001","메인-사용종료")},
            {"M01-003", new AuthorityEntry("M01-003","메인-일시정지")},
            {"M01-004", new AuthorityEntry("M01-004","메인-상품판매")},
            {"M01-005", new AuthorityEntry("M01-005","메인-요금제판매")},
            {"M01-006", new AuthorityEntry("M01-006","메인-이용내역")},
            {"M01-007", new AuthorityEntry("M01-007","메인-차감내역")},
            {"M01-008", new AuthorityEntry("M01-008","메인-메시지보내기")},
            {"M01-009", new AuthorityEntry("M01-009","메인-서비스시간지급")},
            {"M01-010", new AuthorityEntry("M01-010","메인-시작시간수정")},
            {"M01-011", new AuthorityEntry("M01-011","메인-PC시작")},
            {"M01-012", new AuthorityEntry("M01-012","메인-사용프로그램내역")},
            {"M01-013", new AuthorityEntry("M01-013","메인-무료사용로그인")},
            {"M01-014", new AuthorityEntry("M01-014","메인-점검중표기")},
            {"M01-015", new AuthorityEntry("M01-015","메인-예약석")},
            {"M01-016", new AuthorityEntry("M01-016","메인-관리자로그인")},
            {"M01-017", new AuthorityEntry("M01-017","메인-대기손님추가")},
            {"M01-018", new AuthorityEntry("M01-018","메인-대기손님삭제")},
            {"M01-019", new AuthorityEntry("M01-019","메인-사용종료취소")},
            {"M01-020", new AuthorityEntry("M01-020","메인-사용종료된손님삭제")},
            {"M01-021", new AuthorityEntry("M01-021","메인-시스템로그")},
            {"M01-022", new AuthorityEntry("M01-022","메인-시스템로그삭제")},
            {"M01-023", new AuthorityEntry("M01-023","메인-사용프로그램조회")},
            {"M01-024", new AuthorityEntry("M01-024","메인-손님PC상태확인")},
            {"M01-025", new AuthorityEntry("M01-025","메인-메모저장")},
            {"M01-026", new AuthorityEntry("M01-026","메인-하단매출금액")},
            {"M01-027", new AuthorityEntry("M01-027","메인-인수인계")},
            {"M01-028", new AuthorityEntry("M01-028","메인-인수인계-금액미표기")},
            {"M01-029", new AuthorityEntry("M01-029","메인-인수인계-인출/인계금액입력")},
            {"M01-030", new AuthorityEntry("M01-030","메인-현금출납부리스트")},
            {"M01-031", new AuthorityEntry("M01-031","메인-현금출납부추가")},
            {"M01-032", new AuthorityEntry("M01-032","메인-현금출납부삭제")},
            {"M01-033", new AuthorityEntry("M01-033","메인-현금출납부엑셀다운로드")},
            {"M01-034", new AuthorityEntry("M01-034","메인-자리배치")},
            {"M01-035", new AuthorityEntry("M01-035","메인-당일매출확인")},
            {"M01-036", new AuthorityEntry("M01-036","메인-피카플레이정보")},
            {"M01-037", new AuthorityEntry("M01-037","메인-자리이동신청")},
            {"M01-038", new AuthorityEntry("M01-038","메인-PC종료")},
            {"M01-039", new AuthorityEntry("M01-039","메인-PC다시시작")},
            {"M01-040", new AuthorityEntry("M01-040","메인-원격접속")},
            {"M01-041", new AuthorityEntry("M01-041","메인-제어설정해제")},
            {"M01-042", new AuthorityEntry("M01-042","메인-프로그램실행및파일전송")},
            {"M01-043", new AuthorityEntry("M01-043","메인-외상판매")},
            {"M01-044", new AuthorityEntry("M01-044","메인-시스템로그 항목설정")},

            //매장설정
            {"M02-001", new AuthorityEntry("M02-001","매장-메뉴접근")},
            //회원관리
            {"M03-001", new AuthorityEntry("M03-001","회원-메뉴접근")},
            //요금관리
            {"M04-001", new AuthorityEntry("M04-001","요금-메뉴접근")},
            //상품관리
            {"M05-001", new AuthorityEntry("M05-001","상품-메뉴접근")},
            {"M05-022", new AuthorityEntry("M05-022","상품-설정")},
            {"M05-023", new AuthorityEntry("M05-023","상품-엑셀다운로드")},
            //보고서관리
            {"M06-001", new AuthorityEntry("M06-001","보고서-메뉴접근")},
            //더보기
            {"M07-001", new AuthorityEntry("M07-001","더보기-메뉴접근")},
            //결제하기
            {"M08-001", new AuthorityEntry("M08-001","결제-메뉴접근")},

            //기타설정
            {"M09-001", new AuthorityEntry("M09-001","기타-기기제어")},

            //회원관리
            {"M03-022", new AuthorityEntry("M03-022","회원-외상관리-외상추가")},
        };
        }


       

        /// <summary>
        /// 권한 유무 체크
        /// </summary>
        public bool lsAuthorityFromCode(string authCode)
        {
            // An unknown code yields false rather than an exception. A null code makes ContainsKey
            // throw ArgumentNullException.
            bool bResult = false;
            if (_AuthorityList.ContainsKey(authCode))
            {
                bResult = _AuthorityList[authCode].AuthFlag;
            }
            return bResult;
        }

        /// <summary>
        /// 권한 유무 체크
        /// </summary>
        public bool IsAuthorityFromName(string authName)
        {
            bool bResult = false;
            // Scans every entry with an exact, case-sensitive name comparison. It returns the flag
            // of the first match in dictionary enumeration order, and returns false when nothing
            // matches.
            foreach (KeyValuePair<string, AuthorityEntry> pair in _AuthorityList)
            {
                if (pair.Value.AuthName == authName)
                {
                    bResult = pair.Value.AuthFlag;
                    break;
                }
            }
            return bResult;
        }

        /// <summary>
        /// 권한 설정.
        /// </summary>
        public bool SetAuthority(string authCode, bool bAuthFlag)
        {
            bool bResult = false;
            // Returns false without changing anything when the code is not in the table, so
            // unknown codes coming from a sync list are dropped.
            if (_AuthorityList.ContainsKey(authCode))
            {
                _AuthorityList[authCode].AuthFlag = bAuthFlag;
                bResult = true;
            }
            return bResult;
        }

        /// <summary>
        /// 설정동기화
        /// </summary>
        public void SetAuthorityList(List<NPL_MESSAGE_AUTHORITY> List)
        {
            //초기화
            foreach(var item in _AuthorityList)
            {
                // Clearing every flag first makes the sync a full replacement: a code absent from
                // the new list ends up false even if it was true before. Changing entry objects is
                // allowed while enumerating because the dictionary itself is not modified.
                item.Value.AuthFlag = false;
            }

            //셋팅
            foreach(var item in List)
            {
                // Each listed code is turned on. Codes outside the table are ignored because
                // SetAuthority's false result is discarded, and a code listed twice just sets the
                // same flag twice. An empty list leaves every flag false.
                SetAuthority(item.AuthCode, true);
            }
        }
    }
}
