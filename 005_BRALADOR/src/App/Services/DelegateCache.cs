using System;
using System.Collections.Generic;
using NPL.Popup;
using static BRALADOR.Core.Win32Api;

namespace App.Services
{
    /// <summary>
    /// 여러 번 쓰는 창 초기화 동작
    /// </summary>
    class DelegateCache
    {
        public static DelegateCache Instance { get; } = new DelegateCache();

        // 회원검색 창을 빈 목록으로 되돌린다
        public Action<FrmMemberSearch> ResetMemberSearch { get; } = form => form.SetInformation(new List<NPL_MESSAGE_MEMBER_SEARCH_INFO>());
    }
}
