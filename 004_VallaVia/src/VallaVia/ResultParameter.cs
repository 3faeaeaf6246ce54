using Newtonsoft.Json;
using System.Collections;
using System.Collections.Generic;

namespace VallaVia
{
    /// <summary>
    /// 서비스 처리결과: ResultCode, ResultMsg 와 이름별 데이터(ResponseData, SystemLog, NotifyList, PcUseInfo ...)를 한 json 객체로 직렬화
    /// </summary>
    public class ResultParameter
    {
        public int ResultCode { get; set; }
        public string ResultMsg { get; set; } = "";

        [JsonExtensionData]
        private readonly Dictionary<string, object> _properties = new Dictionary<string, object>();

        public void AddProperty<T>(string name, T value)
        {
            _properties[name] = value;
        }

        /// <summary>
        /// name 의 목록에 항목 추가(목록이 없으면 만든다)
        /// </summary>
        public void AddListProperty<T>(string name, T item)
        {
            if (!_properties.TryGetValue(name, out object list) || !(list is IList))
            {
                list = new List<T>();
                _properties[name] = list;
            }
            ((IList)list).Add(item);
        }

        public object GetProperty(string name)
        {
            return _properties.TryGetValue(name, out object value) ? value : null;
        }
    }
}
