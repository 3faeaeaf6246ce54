/*
 * Holds an editable list of phrases seeded with fixed entries, and supports add, remove, copy and
 * case-insensitive substring search over it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace App.Services
{
    class SentenceList
    {
        private readonly List<string> _sentenceList;

        public SentenceList()
        {
            _sentenceList = new List<string>()
        {

             "요금제 판매",
                "상품판매",
                "좌석예약표시",
                "좌석예약해제",
                "좌석일괄정리",
                "회원검색",

                "메시지",
                "체크리스트",
                "알림",
                "피카플레이",
                "예약내역",
                "연결이상",
                "업데이트",
                "주문내역",
                "관리자변경",
                "현금출납부",
                "PC모니터링",
        };
        }



        /// <summary>
        /// 리스트에 문장을 추가
        /// </summary>
        public void Add(string sentence)
        {
            // Null, empty and whitespace-only input is ignored; duplicates are allowed.
            if (!string.IsNullOrWhiteSpace(sentence))
            {
                _sentenceList.Add(sentence);
            }
        }
        /// <summary>
        /// 리스트에서 문장을 삭제
        /// </summary>
        public bool Remove(string sentence)
        {
            // Removes only the first exact match, and returns false when there is none.
            return _sentenceList.Remove(sentence);
        }
        /// <summary>
        /// 리스트에 있는 모든 문장 반환
        /// </summary>
        public List<string> GetAll()
        {
            return _sentenceList.ToList(); // 복사본 반환
        }

        public List<string> Search(string keyword)
        {
            // A null or blank keyword returns a copy of the whole list.
            if (string.IsNullOrWhiteSpace(keyword))
            {
                return GetAll();
            }
            // Matching is an ordinal, case-insensitive substring test, so the keyword "pc" finds
            // "PC모니터링". The result is a new list, as in GetAll.
            return _sentenceList
             .Where(s => s.Contains(keyword, StringComparison.OrdinalIgnoreCase))
             .ToList();
        }

    }
}
