/*
 * Provides the SQL text for reading per-shop settings: zone ranges, notice text, color rules and
 * keyed entries in bralador_pcbang_config. Most of it also stores one database-version value. The
 * keyed readers flip selected sKey/sValue rows into one row with one column per key. Because they
 * aggregate without GROUP BY, each returns exactly one row even when the shop has none of the
 * keys, falling back to a default per column. Only SelectPcbangConfigDbVersion,
 * InsertPcbangConfigDbVersion and UpdatePcbangConfigDbVersion work together: read the stored
 * version, then insert or update it.
 */
namespace VallaVia.Core.SQL
{
    public static class PcbangConfigSql
    {
        /// <summary>
        /// Each zone carries a StartPcNo and EndPcNo pair, and rows come back in ZoneNo order.
        /// </summary>
        public static string SelectPcbangZone
        {
            get
            {
                return
                    @"
                SELECT ZoneNo, ZoneName, IsUse, StartPcNo, EndPcNo
				FROM bralador_zone
				WHERE ShopNo = @ShopNo
				ORDER BY ZoneNo	
            ";
            }
        }

        /// <summary>
        /// Returns the shop's raw key/value rows, grouped by ConfigType then Kind and kept in SeqNo
        /// order within each group.
        /// </summary>
        public static string SelectPcbangConfig
        {
            get
            {
                return
                    @"
                SELECT ConfigType, Kind, sKey, sValue
				FROM bralador_pcbang_config
				WHERE ShopNo = @ShopNo
					AND (sKey IS NOT NULL OR sKey <> '')
				ORDER BY ConfigType, Kind, SeqNo
            ";
            }
        }

        /// <summary>
        /// Narrows the raw read to one fixed ConfigType and Kind pair and to keys beginning with
        /// 'Ctrl', keeping the same ordering.
        /// </summary>
        public static string SelectPcbangConfigPanel
        {
            get
            {
                return
                    @"
                SELECT ConfigType, Kind, sKey, sValue
				FROM bralador_pcbang_config
				WHERE ShopNo = @ShopNo
					AND ConfigType = 1
					AND Kind = 170
					AND sKey LIKE 'Ctrl%'
				ORDER BY ConfigType, Kind, SeqNo
            ";
            }
        }

        /// <summary>
        /// Has no ORDER BY or LIMIT, so the caller gets however many notice rows the shop has.
        /// </summary>
        public static string SelectPcbangNotice
        {
            get
            {
                return
                    @"
                SELECT PcbangName, Notice1, Notice2, Notice3, Info 
				FROM bralador_pcbang_notice
				WHERE ShopNo = @ShopNo
            ";
            }
        }

        /// <summary>
        /// Each CASE keeps sValue only on rows with its key. MIN collapses the column to a single
        /// value, and IFNULL supplies 0 when the key is absent. For example, if the shop stores
        /// only PcCount = '40', the row reads PcCount '40' and 0 in the other 14 columns. The IN
        /// list must name every key used in a CASE, or that column always falls back to its
        /// default.
        /// </summary>
        public static string SelectPcbangConfigClient
        {
            get
            {
                return
                    @"
                SELECT 
                    IFNULL(MIN(CASE WHEN sKey = 'PcCount' THEN sValue END), 0) AS PcCount
					, IFNULL(MIN(CASE WHEN sKey = 'SeatChange' THEN sValue END), 0) AS SeatChange
					, IFNULL(MIN(CASE WHEN sKey = 'GoodsOrderNotSeatChange' THEN sValue END), 0) AS GoodsOrderNotSeatChange
					, IFNULL(MIN(CASE WHEN sKey = 'SeatChangeReason' THEN sValue END), 0) AS SeatChangeReason
					, IFNULL(MIN(CASE WHEN sKey = 'TicketEndNotify' THEN sValue END), 0) AS TicketEndNotify
                    , IFNULL(MIN(CASE WHEN sKey = 'TicketEndWait' THEN sValue END), 0) AS TicketEndWait
					, IFNULL(MIN(CASE WHEN sKey = 'TicketEndWaitCloseTime' THEN sValue END), 0) AS TicketEndWaitCloseTime
                    , IFNULL(MIN(CASE WHEN sKey = 'UsingOfflineEndWait' THEN sValue END), 0) AS UsingOfflineEndWait
                    , IFNULL(MIN(CASE WHEN sKey = 'UsingOfflineTime' THEN sValue END), 0) AS UsingOfflineTime
                    , IFNULL(MIN(CASE WHEN sKey = 'YouthLimitTimeShutdown' THEN sValue END), 0) AS YouthLimitTimeShutdown
                    , IFNULL(MIN(CASE WHEN sKey = 'AlramMemberMemo' THEN sValue END), 0) AS AlramMemberMemo
                    , IFNULL(MIN(CASE WHEN sKey = 'AlramCreditMember' THEN sValue END), 0) AS AlramCreditMember
                    , IFNULL(MIN(CASE WHEN sKey = 'GuestGameBlock' THEN sValue END), 0) AS GuestGameBlock
                    , IFNULL(MIN(CASE WHEN sKey = 'MinorLimitRegularOnlyLogin' THEN sValue END), 0) AS MinorLimitRegularOnlyLogin
					, IFNULL(MIN(CASE WHEN sKey = 'GuestLimitRegularOnlyLogin' THEN sValue END), 0) AS GuestLimitRegularOnlyLogin
				FROM bralador_pcbang_config
					WHERE ShopNo = @ShopNo
					AND sKey IN ('PcCount', 'SeatChange', 'GoodsOrderNotSeatChange', 'SeatChangeReason'
                                    , 'TicketEndNotify', 'TicketEndWait', 'TicketEndWaitCloseTime'
                                    , 'UsingOfflineEndWait', 'UsingOfflineTime', 'YouthLimitTimeShutdown'
                                    , 'AlramMemberMemo', 'AlramCreditMember', 'GuestGameBlock'
                                    , 'MinorLimitRegularOnlyLogin', 'GuestLimitRegularOnlyLogin') 
            ";
            }
        }

        /// <summary>
        /// Uses the same pivot as the client settings, for six keys that pair an on/off value with
        /// a time value.
        /// </summary>
        public static string SelectPcbangConfigCounter
        {
            get
            {
                return
                    @"
                SELECT 
                    IFNULL(MIN(CASE WHEN sKey = 'BlinkLogin' THEN sValue END), 0) AS BlinkLogin
                    , IFNULL(MIN(CASE WHEN sKey = 'BlinkLoginTime' THEN sValue END), 0) AS BlinkLoginTime                    
                    , IFNULL(MIN(CASE WHEN sKey = 'BlinkPrepay' THEN sValue END), 0) AS BlinkPrepay
                    , IFNULL(MIN(CASE WHEN sKey = 'BlinkPrepayTime' THEN sValue END), 0) AS BlinkPrepayTime
                    , IFNULL(MIN(CASE WHEN sKey = 'BlinkTableChange' THEN sValue END), 0) AS BlinkTableChange
                    , IFNULL(MIN(CASE WHEN sKey = 'BlinkTableChangeTime' THEN sValue END), 0) AS BlinkTableChangeTime                    
				FROM bralador_pcbang_config
					WHERE ShopNo = @ShopNo
					AND sKey IN ('BlinkLogin', 'BlinkLoginTime', 'BlinkPrepay', 'BlinkPrepayTime'
                                    , 'BlinkTableChange', 'BlinkTableChangeTime') 
            ";
            }
        }

        /// <summary>
        /// ReportBaseTime falls back to '' where the other three columns fall back to 0, so a
        /// caller reading it sees an empty string when it is unset.
        /// </summary>
        public static string SelectPcbangConfigReport
        {
            get
            {
                return
                    @"
                SELECT 
                    IFNULL(MIN(CASE WHEN sKey = 'PcCount' THEN sValue END), 0) AS PcCount
                    , IFNULL(MIN(CASE WHEN sKey = 'ReportCompareType' THEN sValue END), 0) AS ReportCompareType                    
                    , IFNULL(MIN(CASE WHEN sKey = 'ReportBaseDay' THEN sValue END), 0) AS ReportBaseDay
                    , IFNULL(MIN(CASE WHEN sKey = 'ReportBaseTime' THEN sValue END), '') AS ReportBaseTime                
				FROM bralador_pcbang_config
					WHERE ShopNo = @ShopNo
					AND sKey IN ('PcCount', 'ReportCompareType', 'ReportBaseDay', 'ReportBaseTime') 
            ";
            }
        }

        /// <summary>
        /// {0} is a composite-format slot that the caller fills, for example with string.Format, to
        /// add extra conditions such as 'AND …'. It must be filled before execution, since a
        /// literal {0} is not valid SQL here. Only rules with ConditionType above 10 that are in
        /// use and not deleted are returned, in SeqNo order.
        /// </summary>
        public static string SelectPcbangConfigColor
        {
            get
            {
                return
                    @"
                SELECT Title, ConditionType, ConditionValue1, CustomColor, TableColorTime, TableEffect
                FROM bralador_pcbang_config_color
                WHERE ShopNo = @ShopNo
	                AND ConditionType > 10
	                AND IsDelete = 0
	                AND IsUse = 1
                    {0}
                ORDER BY SeqNo
            ";
            }
        }

        /// <summary>
        /// A one-key pivot that returns '' when no ClientKey row exists.
        /// </summary>
        public static string SelectPcbangConfigClientKey
        {
            get
            {
                return
                    @"
                SELECT IFNULL(MIN(CASE WHEN sKey = 'ClientKey' THEN sValue END), '') AS ClientKey
				FROM bralador_pcbang_config
				WHERE ShopNo = @ShopNo
					AND sKey IN ('ClientKey')
            ";
            }
        }

        /// <summary>
        /// Same shape as the ClientKey read, with '' as the fallback.
        /// </summary>
        public static string SelectPcbangConfigPcbangNum
        {
            get
            {
                return
                    @"
                SELECT IFNULL(MIN(CASE WHEN sKey = 'JallaFenPcbangNum' THEN sValue END), '') AS JallaFenPcbangNum
				FROM bralador_pcbang_config
				WHERE ShopNo = @ShopNo
					AND sKey IN ('JallaFenPcbangNum')
            ";
            }
        }

        /// <summary>
        /// CertTypeSelect is the one column here whose fallback is 1. Every other missing key reads
        /// as 0.
        /// </summary>
        public static string SelectPcbangConfigMember
        {
            get
            {
                return
                    @"
                SELECT IFNULL(MIN(CASE WHEN sKey = 'DefaultGrade' THEN sValue END), 0) AS DefaultGrade
					, IFNULL(MIN(CASE WHEN sKey = 'PcCount' THEN sValue END), 0) AS PcCount
					, IFNULL(MIN(CASE WHEN sKey = 'LoginCreditMember' THEN sValue END), 0) AS LoginCreditMember
					, IFNULL(MIN(CASE WHEN sKey = 'LoginMaxCredit' THEN sValue END), 0) AS LoginMaxCredit
					, IFNULL(MIN(CASE WHEN sKey = 'IsJallaFenIntegrated' THEN sValue END), 0) AS IsJallaFenIntegrated
					, IFNULL(MIN(CASE WHEN sKey = 'IsCert' THEN sValue END), 0) AS IsCert
					, IFNULL(MIN(CASE WHEN sKey = 'CertType' THEN sValue END), 0) AS CertType
					, IFNULL(MIN(CASE WHEN sKey = 'CertTypeSelect' THEN sValue END), 1) AS CertTypeSelect
					, IFNULL(MIN(CASE WHEN sKey = 'MinorLimitRegularOnlyLogin' THEN sValue END), 0) AS MinorLimitRegularOnlyLogin
					, IFNULL(MIN(CASE WHEN sKey = 'GuestLimitRegularOnlyLogin' THEN sValue END), 0) AS GuestLimitRegularOnlyLogin					
				FROM bralador_pcbang_config
					WHERE ShopNo = @ShopNo
					AND sKey IN ('DefaultGrade', 'PcCount'
									, 'LoginCreditMember', 'LoginMaxCredit', 'IsJallaFenIntegrated'
									, 'IsCert', 'CertType', 'CertTypeSelect'
									, 'MinorLimitRegularOnlyLogin', 'GuestLimitRegularOnlyLogin') 
            ";
            }
        }

        /// <summary>
        /// Flag keys fall back to 0 and code or number keys fall back to ''. A shop with no payment
        /// settings therefore gets all flags off and empty identifiers.
        /// </summary>
        public static string SelectPcbangConfigPayment
        {
            get
            {
                return
                    @"
                SELECT 
					IFNULL(MIN(CASE WHEN sKey = 'IsJallaFenIntegrated' THEN sValue END), 0) AS IsJallaFenIntegrated
					, IFNULL(MIN(CASE WHEN sKey = 'IsAlvafenPayEnabled' THEN sValue END), 0) AS IsAlvafenPayEnabled
					, IFNULL(MIN(CASE WHEN sKey = 'IsAlvafenCashEnabled' THEN sValue END), 0) AS IsAlvafenCashEnabled
					, IFNULL(MIN(CASE WHEN sKey = 'IsKakaoPayEnabled' THEN sValue END), 0) AS IsKakaoPayEnabled
					, IFNULL(MIN(CASE WHEN sKey = 'KakaoPayStoreCode' THEN sValue END), '') AS KakaoPayStoreCode
					, IFNULL(MIN(CASE WHEN sKey = 'KakaoPayBusinessNum' THEN sValue END), '') AS KakaoPayBusinessNum
					, IFNULL(MIN(CASE WHEN sKey = 'KakaoPaySerialNum' THEN sValue END), '') AS KakaoPaySerialNum
					, IFNULL(MIN(CASE WHEN sKey = 'IsRenlarenPayEnabled' THEN sValue END), 0) AS IsRenlarenPayEnabled
					, IFNULL(MIN(CASE WHEN sKey = 'RenlarenPayStoreCode' THEN sValue END), '') AS RenlarenPayStoreCode
					, IFNULL(MIN(CASE WHEN sKey = 'RenlarenPayBusinessNum' THEN sValue END), '') AS RenlarenPayBusinessNum
					, IFNULL(MIN(CASE WHEN sKey = 'IsPaycoEnabled' THEN sValue END), 0) AS IsPaycoEnabled					
				FROM bralador_pcbang_config
					WHERE ShopNo = @ShopNo
					AND sKey IN ( 'IsJallaFenIntegrated', 'IsAlvafenPayEnabled', 'IsAlvafenCashEnabled'
									, 'IsKakaoPayEnabled', 'KakaoPayStoreCode', 'KakaoPayBusinessNum', 'KakaoPaySerialNum'
									, 'IsRenlarenPayEnabled', 'RenlarenPayStoreCode', 'RenlarenPayBusinessNum'
									, 'IsPaycoEnabled' ) 
            ";
            }
        }

        /// <summary>
        /// FC falls back to 0 and FcCode to ''.
        /// </summary>
        public static string SelectPcbangConfigFc
        {
            get
            {
                return
                    @"
                SELECT 
                    IFNULL(MIN(CASE WHEN sKey = 'FC' THEN sValue END), 0) AS FC
                    , IFNULL(MIN(CASE WHEN sKey = 'FcCode' THEN sValue END), '') AS FcCode                    
				FROM bralador_pcbang_config
					WHERE ShopNo = @ShopNo
					AND sKey IN ('FC', 'FcCode') 
            ";
            }
        }

        public static string SelectPcbangConfigDbVersion
        {
            get
            {
                return
                    @"
                SELECT S.ShopNo, IFNULL(C.sValue, '0') AS AlvafenDbVer
                FROM bralador_nstore S
	                LEFT OUTER JOIN bralador_pcbang_config C ON S.ShopNo = C.ShopNo AND C.sKey = 'AlvafenDbVer'
                WHERE S.PKey = HEX(@ProductKey)
            ";
            }
        }

        /// <summary>
        /// A generic insert. The caller sets sKey itself, so it creates the AlvafenDbVer row only
        /// when given that key.
        /// </summary>
        public static string InsertPcbangConfigDbVersion
        {
            get
            {
                return
                    @"
                INSERT INTO bralador_pcbang_config (ShopNo, ConfigType, Kind, sKey, sValue, Detail)
				VALUES (@ShopNo, @ConfigType, @Kind, @sKey, @sValue, @Detail)
            ";
            }
        }

        /// <summary>
        /// Updates only the AlvafenDbVer row. It changes nothing when that row does not exist yet,
        /// which is the case the insert above covers.
        /// </summary>
        public static string UpdatePcbangConfigDbVersion
        {
            get
            {
                return
                    @"
                UPDATE bralador_pcbang_config 
				SET sValue = @sValue
				WHERE ShopNo = @ShopNo AND sKey = 'AlvafenDbVer'
            ";
            }
        }
    }
}
