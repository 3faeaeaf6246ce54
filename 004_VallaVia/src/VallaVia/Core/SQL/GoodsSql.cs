/*
 * Holds the MySQL statement texts for a shop's goods menu, stock checks and goods orders, each
 * returned as a fixed string by a static get-only property and bound by callers through named @
 * parameters. The menu queries build a stock flag for each goods from its own row or its set
 * components. They then filter by sale device, category, weekday and hour windows, sold-out
 * display and any self-managed window covering the current server time. The check queries repeat
 * that stock logic for one goods and a requested @SaleCount. The order statements read and change
 * order-list and order-detail rows that share ShopNo and Oid. Two texts carry a {0} slot that must
 * be filled first, and the handover detail delete must run before the handover list delete.
 */
namespace VallaVia.Core.SQL
{
    /// <summary>
    /// Every getter returns a fixed literal, so nothing here holds state. All time tests use NOW(),
    /// so they follow the database server's clock and time zone, not the application's.
    /// </summary>
    public static class GoodsSql
    {
        public static string SelectGoodsRestTimeCheck
        {
            get
            {
                // The second branch handles windows that wrap past Saturday into Sunday, where
                // start exceeds end. With start 7220000 (Saturday 22:00) and end 1060000 (Sunday
                // 06:00), Sunday 02:00 encodes as 1020000: it fails the first branch but matches
                // here because it is at or below the end value.
                return @"
                SELECT CONCAT(LEFT(M.StartTime, 2), ':', RIGHT(M.StartTime, 2)) AS StartTime
					, CONCAT(LEFT(M.EndTime, 2), ':', RIGHT(M.EndTime, 2)) AS EndTime
				FROM npl_goods_resttime M
				WHERE M.ShopNo = @ShopNo
					AND M.IsDelete = 0
					AND M.IsUse = 1
					AND
					(
						(
							M.StartUsageTime <= (DAYOFWEEK(NOW()) * 1000000 + TIME_FORMAT(NOW(), '%H%i%s'))
							AND M.EndUsageTime >= (DAYOFWEEK(NOW()) * 1000000 + TIME_FORMAT(NOW(), '%H%i%s'))
						)
						OR
						(
							M.StartUsageTime > M.EndUsageTime
							AND (
								(DAYOFWEEK(NOW()) * 1000000 + TIME_FORMAT(NOW(), '%H%i%s')) >= M.StartUsageTime
								OR (DAYOFWEEK(NOW()) * 1000000 + TIME_FORMAT(NOW(), '%H%i%s')) <= M.EndUsageTime
							)
						)
					)
            ";
            }
        }

        public static string SelectGoodsSelfManageCheck
        {
            get
            {
                return @"
                SELECT CONCAT(LEFT(M.StartTime, 2), ':', RIGHT(M.StartTime, 2)) AS StartTime
					, CONCAT(LEFT(M.EndTime, 2), ':', RIGHT(M.EndTime, 2)) AS EndTime
				FROM npl_goods_self_manage M
				WHERE M.ShopNo = @ShopNo
					AND M.IsDelete = 0
					AND M.IsUse = 1
					AND
					(
						(
							M.StartUsageTime <= (DAYOFWEEK(NOW()) * 1000000 + TIME_FORMAT(NOW(), '%H%i%s'))
							AND M.EndUsageTime >= (DAYOFWEEK(NOW()) * 1000000 + TIME_FORMAT(NOW(), '%H%i%s'))
						)
						OR
						(
							M.StartUsageTime > M.EndUsageTime
							AND (
								(DAYOFWEEK(NOW()) * 1000000 + TIME_FORMAT(NOW(), '%H%i%s')) >= M.StartUsageTime
								OR (DAYOFWEEK(NOW()) * 1000000 + TIME_FORMAT(NOW(), '%H%i%s')) <= M.EndUsageTime
							)
						)
					)
            ";
            }
        }

        public static string SelectSalesGoodsList
        {
            // The inner grouping runs once per goods over its set components. A goods without
            // component rows has P.SeqNo null and is judged by its own stock. A set adds 1 for
            // each stock-checked component with DisplayCount at or below 0, so two empty
            // components give 2 and IsSoldOut can exceed 1. MIN(IFNULL(P.IsSale, 1)) becomes 0
            // when any component is off sale, and the join on X.IsSale = 1 then drops the set.
            // Both sale-time rows (SaleType 0 and 1) must exist, or the inner joins drop the goods
            // even when IsSaleWeekday and IsSaleTime are 0.
            get
            {
                // With IsSaleWeekday 1 and SaleValue '2,3,4,5,6', FIND_IN_SET(DAYOFWEEK(NOW()),
                // ...) sells Monday to Friday; hours work the same way with HOUR(NOW()).
                // DiscountType 0 always applies; other types apply only between DiscountStartTime
                // and DiscountEndTime inclusive. The stock count matters only while
                // IsGoodsMinusStock is '0', and IsSoldOut 1 always marks the goods out.
                // SoldOutDisplay 1 keeps such goods listed, while 0 hides them. With
                // @Is100UnitItem 0, the net price must be a multiple of 1000: 3500 less a 500
                // discount is kept, 2500 is not.
                return @"
                SELECT 
					X.CategoryNo, X.CategoryName
					, X.GoodsNo, X.GoodsName, X.Detail, X.GoodsCharacter
					, X.GoodsMoney AS GoodsPrice, X.DiscountMoney, X.ImageURL
					, X.TicketNo, X.TicketTime, X.OrderBy2
					, (CASE WHEN X.GoodsType = 3 THEN 1 ELSE 0 END) AS IsSet
					, X.IsOutOfStock AS IsSoldOut
					, X.IsOption					
				FROM		
				(
					SELECT 
						G.ShopNo, G.CategoryNo, G.CategoryName
						, G.GoodsNo, G.GoodsName, G.GoodsType, G.GoodsCharacter, G.GoodsMoney, G.Detail, G.ImageURL
						, (CASE 
								WHEN G.DiscountType = 0 THEN G.DiscountMoney
								WHEN NOW() BETWEEN G.DiscountStartTime AND G.DiscountEndTime THEN G.DiscountMoney
								ELSE 0 END) AS DiscountMoney
						, G.IsStockCheck, G.DisplayCount, G.IsSoldOut, G.IsOption, G.OrderBy2
						, IFNULL(T.TicketNo, 0) AS TicketNo, IFNULL(T.TicketName, '') AS TicketName, IFNULL(T.AvailTime, 0) AS TicketTime
						, GD.sValue AS SoldOutDisplay, C.sValue AS IsGoodsMinusStock
						, (CASE 
								WHEN G.IsSoldOut = 1 THEN 1
								WHEN C.sValue = '0' THEN X.IsOutOfStock  #진열재고 없을 경우 판매여부(0:판매안함, 1:판매)
								ELSE 0 END) AS IsOutOfStock
						, X.OrderBy
					FROM npl_goods G
						INNER JOIN (
							#단일상품, 세트상품 재고여부 체크
							SELECT A.ShopNo, A.GoodsNo
								, SUM(
									CASE 
										WHEN P.SeqNo IS NULL THEN
											(CASE WHEN A.IsStockCheck = 0 OR (A.IsStockCheck = 1 AND A.DisplayCount > 0) THEN 0 ELSE 1 END)
										ELSE (CASE WHEN P.IsStockCheck = 0 OR (P.IsStockCheck = 1 AND P.DisplayCount > 0) THEN 0 ELSE 1 END) 
									END) AS IsOutOfStock
								, MIN(CASE 
										WHEN @CategoryNo = -2 THEN R.OrderBy
										WHEN @CategoryNo = -3 THEN SR.Ranking
										ELSE A.OrderBy2 END) AS OrderBy
								, MIN(IFNULL(P.IsSale, 1)) IsSale
							FROM npl_goods A
								LEFT OUTER JOIN npl_goods_set_product SP ON A.ShopNo = SP.ShopNo AND A.GoodsNo = SP.SetGoodsNo AND SP.IsDelete = 0
								LEFT OUTER JOIN npl_goods P ON SP.ShopNo = P.ShopNo AND SP.GoodsNo = P.GoodsNo AND P.IsDelete = 0
								LEFT OUTER JOIN npl_goods_order_info R ON A.ShopNo = R.ShopNo AND A.GoodsNo = R.GoodsNo AND R.ExposureType = 1 AND @CategoryNo = -2
								LEFT OUTER JOIN npl_goods_sale_ranking SR ON A.ShopNo = SR.ShopNo AND A.GoodsNo = SR.GoodsNo AND @CategoryNo = -3
							WHERE A.ShopNo = @ShopNo
								AND A.GoodsType IN (1, 3)
								AND A.IsDelete = 0
								AND A.IsSale = 1
								#판매기기
								AND (					
									(@SaleDevice = 'Counter' AND A.IsSaleCounter = 1)
									OR (@SaleDevice = 'Client' AND A.IsSaleClient = 1)
									OR (@SaleDevice = 'Kiosk' AND A.IsSaleKiosk = 1)
								)
								#카테고리 -1: 전체, -2: 추천상품, -3: 랭킹, 그 외: 분류 번호
								AND (
									@CategoryNo = -1
									OR (@CategoryNo = -2 AND R.GoodsNo IS NOT NULL)
									OR (@CategoryNo = -3 AND SR.GoodsNo IS NOT NULL)
									OR (@CategoryNo >= 0 AND A.CategoryNo = @CategoryNo)
								)
							GROUP BY A.ShopNo, A.GoodsNo
						) X ON G.ShopNo = X.ShopNo AND G.GoodsNo = X.GoodsNo AND X.IsSale = 1
						INNER JOIN npl_goods_saletime GS1 ON G.ShopNo = GS1.ShopNo AND G.GoodsNo = GS1.GoodsNo AND GS1.SaleType = 0
						INNER JOIN npl_goods_saletime GS2 ON G.ShopNo = GS2.ShopNo AND G.GoodsNo = GS2.GoodsNo AND GS2.SaleType = 1
						INNER JOIN npl_goods_order_default GD ON G.ShopNo = GD.ShopNo AND sKey = 'SoldOutDisplay'
						INNER JOIN npl_pcbang_config C ON G.ShopNo = C.ShopNo AND C.sKey = 'IsGoodsMinusStock'
						LEFT OUTER join npl_ticket T ON G.ShopNo = T.ShopNo AND G.TicketNo = T.TicketNo AND T.IsDelete = 0
					WHERE (G.IsSaleWeekday = 0 OR (G.IsSaleWeekday = 1 AND GS1.SaleType = 0 AND FIND_IN_SET(DAYOFWEEK(NOW()), GS1.SaleValue) > 0))
						AND (G.IsSaleTime = 0 OR (G.IsSaleTime = 1 AND GS2.SaleType = 1 AND FIND_IN_SET(HOUR(NOW()), GS2.SaleValue) > 0))	
				) X
				WHERE 
					(
						#메뉴판 SOLD OUT 표기(0:사용안함, 1:사용)
						X.SoldOutDisplay = 1 
							OR (X.SoldOutDisplay = 0 AND X.IsOutOfStock = 0)
					)	
					AND (
						#100원 상품 포함 여부 (0: 100원 상품 제외, 1: 100원 상품 포함)
						@Is100UnitItem = 1 OR
						(@Is100UnitItem = 0 AND (X.GoodsMoney - X.DiscountMoney) % 1000 = 0)
					)
					AND 
					(
						#무인 시간대이면 무인상품만 보여줌
						 EXISTS (
							SELECT 1
							FROM npl_goods_self_manage M
	        					INNER JOIN npl_goods_self_manage_product MP ON M.ShopNo = MP.ShopNo AND M.SelfManageNo = MP.SelfManageNo
							WHERE M.ShopNo = X.ShopNo
									AND M.IsDelete = 0
									AND M.IsUse = 1 
									AND
										(
											(
												M.StartUsageTime <= (DAYOFWEEK(NOW()) * 1000000 + TIME_FORMAT(NOW(), '%H%i%s'))
												AND M.EndUsageTime >= (DAYOFWEEK(NOW()) * 1000000 + TIME_FORMAT(NOW(), '%H%i%s'))
											)
											OR
											(
												M.StartUsageTime > M.EndUsageTime
												AND (
													(DAYOFWEEK(NOW()) * 1000000 + TIME_FORMAT(NOW(), '%H%i%s')) >= M.StartUsageTime
													OR (DAYOFWEEK(NOW()) * 1000000 + TIME_FORMAT(NOW(), '%H%i%s')) <= M.EndUsageTime
												)
											)
										)
									AND MP.ShopNo = X.ShopNo
	          					AND MP.GoodsNo = X.GoodsNo
						)
						#무인 시간대가 아니면 전체 상품
						OR NOT EXISTS (
							SELECT 1
							FROM npl_goods_self_manage M
							WHERE M.ShopNo = X.ShopNo
									AND M.IsDelete = 0
									AND M.IsUse = 1 
									AND
										(
											(
												M.StartUsageTime <= (DAYOFWEEK(NOW()) * 1000000 + TIME_FORMAT(NOW(), '%H%i%s'))
												AND M.EndUsageTime >= (DAYOFWEEK(NOW()) * 1000000 + TIME_FORMAT(NOW(), '%H%i%s'))
											)
											OR
											(
												M.StartUsageTime > M.EndUsageTime
												AND (
													(DAYOFWEEK(NOW()) * 1000000 + TIME_FORMAT(NOW(), '%H%i%s')) >= M.StartUsageTime
													OR (DAYOFWEEK(NOW()) * 1000000 + TIME_FORMAT(NOW(), '%H%i%s')) <= M.EndUsageTime
												)
											)
										)
						)
					)
				ORDER BY OrderBy
            ";
            }
        }

        /// <summary>
        /// Returns the same rows and filters as SelectSalesGoodsList, plus OptionGroupList, a JSON
        /// array for each goods. Goods whose IsOption is not 1 get an empty array. Otherwise each
        /// linked, undeleted option becomes an object with OptionNo, OptionName, MaxSelectCount,
        /// IsRequired (1 only for SelectType 2) and OptionGoodsList. This is the data of
        /// SelectSalesGoodsOptionList and SelectSalesGoodsOptionProductList combined, except that
        /// option goods here are not sorted by OP.OrderBy.
        /// </summary>
        public static string SelectSalesGoodsListWithOption
        {
            // The FROM part copies SelectSalesGoodsList, so any change to menu filtering must be
            // made in both texts for the two lists to stay alike.
            get
            {
                // Option goods come from undeleted option products whose goods are undeleted and
                // on sale. One is sold out when its IsSoldOut is 1, or when IsGoodsMinusStock is
                // '0' and it is stock-checked with DisplayCount at or below 0. JSON_ARRAYAGG over
                // no rows yields NULL, so an IsOption 1 goods without options, or an option
                // without sellable goods, carries NULL instead of an array.
                return @"
                SELECT 
					X.CategoryNo, X.CategoryName
					, X.GoodsNo, X.GoodsName, X.Detail, X.GoodsCharacter
					, X.GoodsMoney AS GoodsPrice, X.DiscountMoney, X.ImageURL
					, X.TicketNo, X.TicketTime, X.OrderBy2
					, (CASE WHEN X.GoodsType = 3 THEN 1 ELSE 0 END) AS IsSet
					, X.IsOutOfStock AS IsSoldOut
					, (CASE 
						WHEN X.IsOption = 1 THEN (
							SELECT JSON_ARRAYAGG(
								JSON_OBJECT(
									'OptionNo', O.OptionNo,
									'OptionName', O.OptionName,
									'MaxSelectCount', O.MaxSelectCount,
									'IsRequired', (CASE WHEN O.SelectType = 2 THEN 1 ELSE 0 END),
									'OptionGoodsList', (
										SELECT JSON_ARRAYAGG(
											JSON_OBJECT(
												'GoodsNo', OP.GoodsNo,
												'GoodsName', OPG.GoodsName,
												'GoodsPrice', OPG.GoodsMoney,
												'DiscountMoney', OP.DiscountMoney,
												'MaxOrderCount', OP.MaxOrderCount,
												'IsSoldOut', (CASE 
																WHEN OPG.IsSoldOut = 1 THEN 1
																WHEN OPC.sValue = '0' AND OPG.IsStockCheck = 1 AND OPG.DisplayCount <= 0 THEN 1 
																ELSE 0 END)
											)
										)
										FROM npl_goods_option_product OP
                        					INNER JOIN npl_goods OPG ON OP.ShopNo = OPG.ShopNo AND OP.GoodsNo = OPG.GoodsNo AND OPG.IsDelete = 0 AND OPG.IsSale = 1
                        					INNER JOIN npl_pcbang_config OPC ON OP.ShopNo = OPC.ShopNo AND OPC.sKey = 'IsGoodsMinusStock'
										WHERE OP.ShopNo = O.ShopNo 
											AND OP.OptionNo = O.OptionNo
											AND OP.IsDelete = 0
									)
								)
								ORDER BY OS.OrderBy
							)
							FROM npl_goods_option_select OS
            					INNER JOIN npl_goods_option O ON OS.ShopNo = O.ShopNo AND OS.OptionNo = O.OptionNo AND O.IsDelete = 0
							WHERE OS.ShopNo = X.ShopNo
								AND OS.GoodsNo = X.GoodsNo
								AND OS.IsDelete = 0				
						)
						ELSE JSON_ARRAY()
					END) AS OptionGroupList
				FROM		
				(
					SELECT 
						G.ShopNo, G.CategoryNo, G.CategoryName
						, G.GoodsNo, G.GoodsName, G.GoodsType, G.GoodsCharacter, G.GoodsMoney, G.Detail, G.ImageURL
						, (CASE 
								WHEN G.DiscountType = 0 THEN G.DiscountMoney
								WHEN NOW() BETWEEN G.DiscountStartTime AND G.DiscountEndTime THEN G.DiscountMoney
								ELSE 0 END) AS DiscountMoney
						, G.IsStockCheck, G.DisplayCount, G.IsSoldOut, G.IsOption, G.OrderBy2
						, IFNULL(T.TicketNo, 0) AS TicketNo, IFNULL(T.TicketName, '') AS TicketName, IFNULL(T.AvailTime, 0) AS TicketTime
						, GD.sValue AS SoldOutDisplay, C.sValue AS IsGoodsMinusStock
						, (CASE 
								WHEN G.IsSoldOut = 1 THEN 1
								WHEN C.sValue = '0' THEN X.IsOutOfStock  #진열재고 없을 경우 판매여부(0:판매안함, 1:판매)
								ELSE 0 END) AS IsOutOfStock
						, X.OrderBy
					FROM npl_goods G
						INNER JOIN (
							#단일상품, 세트상품 재고여부 체크
							SELECT A.ShopNo, A.GoodsNo
								, SUM(
									CASE 
										WHEN P.SeqNo IS NULL THEN
											(CASE WHEN A.IsStockCheck = 0 OR (A.IsStockCheck = 1 AND A.DisplayCount > 0) THEN 0 ELSE 1 END)
										ELSE (CASE WHEN P.IsStockCheck = 0 OR (P.IsStockCheck = 1 AND P.DisplayCount > 0) THEN 0 ELSE 1 END) 
									END) AS IsOutOfStock
								, MIN(CASE 
										WHEN @CategoryNo = -2 THEN R.OrderBy
										WHEN @CategoryNo = -3 THEN SR.Ranking
										ELSE A.OrderBy2 END) AS OrderBy
								, MIN(IFNULL(P.IsSale, 1)) IsSale
							FROM npl_goods A
								LEFT OUTER JOIN npl_goods_set_product SP ON A.ShopNo = SP.ShopNo AND A.GoodsNo = SP.SetGoodsNo AND SP.IsDelete = 0
								LEFT OUTER JOIN npl_goods P ON SP.ShopNo = P.ShopNo AND SP.GoodsNo = P.GoodsNo AND P.IsDelete = 0
								LEFT OUTER JOIN npl_goods_order_info R ON A.ShopNo = R.ShopNo AND A.GoodsNo = R.GoodsNo AND R.ExposureType = 1 AND @CategoryNo = -2
								LEFT OUTER JOIN npl_goods_sale_ranking SR ON A.ShopNo = SR.ShopNo AND A.GoodsNo = SR.GoodsNo AND @CategoryNo = -3
							WHERE A.ShopNo = @ShopNo
								AND A.GoodsType IN (1, 3)
								AND A.IsDelete = 0
								AND A.IsSale = 1
								#판매기기
								AND (					
									(@SaleDevice = 'Counter' AND A.IsSaleCounter = 1)
									OR (@SaleDevice = 'Client' AND A.IsSaleClient = 1)
									OR (@SaleDevice = 'Kiosk' AND A.IsSaleKiosk = 1)
								)
								#카테고리 -1: 전체, -2: 추천상품, -3: 랭킹, 그 외: 분류 번호
								AND (
									@CategoryNo = -1
									OR (@CategoryNo = -2 AND R.GoodsNo IS NOT NULL)
									OR (@CategoryNo = -3 AND SR.GoodsNo IS NOT NULL)
									OR (@CategoryNo >= 0 AND A.CategoryNo = @CategoryNo)
								)
							GROUP BY A.ShopNo, A.GoodsNo
						) X ON G.ShopNo = X.ShopNo AND G.GoodsNo = X.GoodsNo AND X.IsSale = 1
						INNER JOIN npl_goods_saletime GS1 ON G.ShopNo = GS1.ShopNo AND G.GoodsNo = GS1.GoodsNo AND GS1.SaleType = 0
						INNER JOIN npl_goods_saletime GS2 ON G.ShopNo = GS2.ShopNo AND G.GoodsNo = GS2.GoodsNo AND GS2.SaleType = 1
						INNER JOIN npl_goods_order_default GD ON G.ShopNo = GD.ShopNo AND sKey = 'SoldOutDisplay'
						INNER JOIN npl_pcbang_config C ON G.ShopNo = C.ShopNo AND C.sKey = 'IsGoodsMinusStock'
						LEFT OUTER join npl_ticket T ON G.ShopNo = T.ShopNo AND G.TicketNo = T.TicketNo AND T.IsDelete = 0
					WHERE (G.IsSaleWeekday = 0 OR (G.IsSaleWeekday = 1 AND GS1.SaleType = 0 AND FIND_IN_SET(DAYOFWEEK(NOW()), GS1.SaleValue) > 0))
						AND (G.IsSaleTime = 0 OR (G.IsSaleTime = 1 AND GS2.SaleType = 1 AND FIND_IN_SET(HOUR(NOW()), GS2.SaleValue) > 0))	
				) X
				WHERE 
					(
						#메뉴판 SOLD OUT 표기(0:사용안함, 1:사용)
						X.SoldOutDisplay = 1 
							OR (X.SoldOutDisplay = 0 AND X.IsOutOfStock = 0)
					)	
					AND (
						#100원 상품 포함 여부 (0: 100원 상품 제외, 1: 100원 상품 포함)
						@Is100UnitItem = 1 OR
						(@Is100UnitItem = 0 AND (X.GoodsMoney - X.DiscountMoney) % 1000 = 0)
					)
					AND 
					(
						#무인 시간대이면 무인상품만 보여줌
						 EXISTS (
							SELECT 1
							FROM npl_goods_self_manage M
	        					INNER JOIN npl_goods_self_manage_product MP ON M.ShopNo = MP.ShopNo AND M.SelfManageNo = MP.SelfManageNo
							WHERE M.ShopNo = X.ShopNo
									AND M.IsDelete = 0
									AND M.IsUse = 1 
									AND
										(
											(
												M.StartUsageTime <= (DAYOFWEEK(NOW()) * 1000000 + TIME_FORMAT(NOW(), '%H%i%s'))
												AND M.EndUsageTime >= (DAYOFWEEK(NOW()) * 1000000 + TIME_FORMAT(NOW(), '%H%i%s'))
											)
											OR
											(
												M.StartUsageTime > M.EndUsageTime
												AND (
													(DAYOFWEEK(NOW()) * 1000000 + TIME_FORMAT(NOW(), '%H%i%s')) >= M.StartUsageTime
													OR (DAYOFWEEK(NOW()) * 1000000 + TIME_FORMAT(NOW(), '%H%i%s')) <= M.EndUsageTime
												)
											)
										)
									AND MP.ShopNo = X.ShopNo
	          					AND MP.GoodsNo = X.GoodsNo
						)
						#무인 시간대가 아니면 전체 상품
						OR NOT EXISTS (
							SELECT 1
							FROM npl_goods_self_manage M
							WHERE M.ShopNo = X.ShopNo
									AND M.IsDelete = 0
									AND M.IsUse = 1 
									AND
										(
											(
												M.StartUsageTime <= (DAYOFWEEK(NOW()) * 1000000 + TIME_FORMAT(NOW(), '%H%i%s'))
												AND M.EndUsageTime >= (DAYOFWEEK(NOW()) * 1000000 + TIME_FORMAT(NOW(), '%H%i%s'))
											)
											OR
											(
												M.StartUsageTime > M.EndUsageTime
												AND (
													(DAYOFWEEK(NOW()) * 1000000 + TIME_FORMAT(NOW(), '%H%i%s')) >= M.StartUsageTime
													OR (DAYOFWEEK(NOW()) * 1000000 + TIME_FORMAT(NOW(), '%H%i%s')) <= M.EndUsageTime
												)
											)
										)
						)
					)
				ORDER BY OrderBy
            ";
            }
        }

        /// <summary>
        /// Returns the option groups linked to one goods, in OS.OrderBy sequence; deleted links and
        /// deleted options are left out. IsRequired is 1 only for SelectType 2. The goods' IsOption
        /// flag is not checked, so whatever links exist are listed.
        /// </summary>
        public static string SelectSalesGoodsOptionList
        {
            get
            {
                return @"
                SELECT O.OptionNo, O.OptionName, O.MaxSelectCount, (CASE WHEN O.SelectType = 2 THEN 1 ELSE 0 END) AS IsRequired
				FROM npl_goods_option_select OS
					INNER JOIN npl_goods_option O ON OS.ShopNo = O.ShopNo AND OS.OptionNo = O.OptionNo AND O.IsDelete = 0
				WHERE OS.ShopNo = @ShopNo
					AND OS.GoodsNo = @GoodsNo
					AND OS.IsDelete = 0
				ORDER BY OS.OrderBy
            ";
            }
        }

        /// <summary>
        /// Returns the choosable goods of one option in OP.OrderBy order. Each takes its price from
        /// its goods row but its discount from the option product's own DiscountMoney. Deleted or
        /// off-sale goods are dropped, and so is every row when the shop has no IsGoodsMinusStock
        /// setting row. IsSoldOut is 1 for a flagged goods, or, when that setting is '0', for a
        /// stock-checked goods with DisplayCount 0 or less.
        /// </summary>
        public static string SelectSalesGoodsOptionProductList
        {
            get
            {
                return @"
                SELECT OP.GoodsNo, OPG.GoodsName, OPG.GoodsMoney AS GoodsPrice, OP.DiscountMoney , OP.MaxOrderCount,
					(CASE 
						WHEN OPG.IsSoldOut = 1 THEN 1
						WHEN OPC.sValue = '0' AND OPG.IsStockCheck = 1 AND OPG.DisplayCount <= 0 THEN 1 
						ELSE 0 END) AS IsSoldOut
				FROM npl_goods_option_product OP
					INNER JOIN npl_goods OPG ON OP.ShopNo = OPG.ShopNo AND OP.GoodsNo = OPG.GoodsNo AND OPG.IsDelete = 0 AND OPG.IsSale = 1
					INNER JOIN npl_pcbang_config OPC ON OP.ShopNo = OPC.ShopNo AND OPC.sKey = 'IsGoodsMinusStock'
				WHERE OP.ShopNo = @ShopNo
					AND OP.OptionNo = @OptionNo
					AND OP.IsDelete = 0
				ORDER BY OP.OrderBy
            ";
            }
        }

        /// <summary>
        /// Pivots the shop's key/value order settings into one row with a column for each listed
        /// key. Each column takes MIN of the matching sValue, so a duplicated key yields its
        /// smallest value, and IFNULL turns a missing key into 0. Because the aggregate has no
        /// GROUP BY, a shop with no setting rows still gets exactly one row of zeros. A new key
        /// must be added both as a column and to the IN list.
        /// </summary>
        public static string SelectGoodsOrderDefault
        {
            get
            {
                return @"
                SELECT 
					IFNULL(MIN(CASE WHEN sKey = 'UseGoodsOrder' THEN sValue END), 0) AS UseGoodsOrder
					, IFNULL(MIN(CASE WHEN sKey = 'GoodsCancelReason' THEN sValue END), 0) AS GoodsCancelReason
					, IFNULL(MIN(CASE WHEN sKey = 'UseCash' THEN sValue END), 0) AS UseCash
					, IFNULL(MIN(CASE WHEN sKey = 'UseTicketPay' THEN sValue END), 0) AS UseTicketPay
					, IFNULL(MIN(CASE WHEN sKey = 'TicketPayDisplay' THEN sValue END), 0) AS TicketPayDisplay
					, IFNULL(MIN(CASE WHEN sKey = 'TicketPayDeductInfo' THEN sValue END), 0) AS TicketPayDeductInfo
					, IFNULL(MIN(CASE WHEN sKey = 'TicketPayDeductTime' THEN sValue END), 0) AS TicketPayDeductTime
					, IFNULL(MIN(CASE WHEN sKey = 'UseCard' THEN sValue END), 0) AS UseCard
					, IFNULL(MIN(CASE WHEN sKey = 'UseAlvafenPay' THEN sValue END), 0) AS UseAlvafenPay
					, IFNULL(MIN(CASE WHEN sKey = 'UseRenlarenPay' THEN sValue END), 0) AS UseRenlarenPay
					, IFNULL(MIN(CASE WHEN sKey = 'UseKakaoPay' THEN sValue END), 0) AS UseKakaoPay
					, IFNULL(MIN(CASE WHEN sKey = 'UseRemoteCard' THEN sValue END), 0) AS UseRemoteCard
					, IFNULL(MIN(CASE WHEN sKey = 'UseRemoteCardReader' THEN sValue END), 0) AS UseRemoteCardReader
					, IFNULL(MIN(CASE WHEN sKey = 'UseRemoteCardAlvafenOrder' THEN sValue END), 0) AS UseRemoteCardAlvafenOrder
					, IFNULL(MIN(CASE WHEN sKey = 'UseRemoteCardConvert' THEN sValue END), 0) AS UseRemoteCardConvert
					, IFNULL(MIN(CASE WHEN sKey = 'AddOrderCount' THEN sValue END), 0) AS AddOrderCount
					, IFNULL(MIN(CASE WHEN sKey = 'UseOrderMinMoney' THEN sValue END), 0) AS UseOrderMinMoney
					, IFNULL(MIN(CASE WHEN sKey = 'OrderMinMoney' THEN sValue END), 0) AS OrderMinMoney
					, IFNULL(MIN(CASE WHEN sKey = 'UseOrderTime' THEN sValue END), 0) AS UseOrderTime
					, IFNULL(MIN(CASE WHEN sKey = 'OrderBlockTime' THEN sValue END), 0) AS OrderBlockTime
					, IFNULL(MIN(CASE WHEN sKey = 'UsePaymentPending' THEN sValue END), 0) AS UsePaymentPending
				FROM npl_goods_order_default
				WHERE ShopNo = @ShopNo
					AND sKey IN ( 'UseGoodsOrder', 'GoodsCancelReason', 'UseCash'
								, 'UseTicketPay', 'TicketPayDisplay', 'TicketPayDeductInfo', 'TicketPayDeductTime'
								, 'UseCard', 'UseAlvafenPay', 'UseRenlarenPay', 'UseKakaoPay'
								, 'UseRemoteCard', 'UseRemoteCardReader', 'UseRemoteCardAlvafenOrder', 'UseRemoteCardConvert'
								, 'AddOrderCount', 'UseOrderMinMoney', 'OrderMinMoney', 'UseOrderTime', 'OrderBlockTime', 'UsePaymentPending' ) 
            ";
            }
        }

        public static string SelectCounterSalesGoodsCheck
        {
            get
            {
                // This check ignores the goods' IsSoldOut flag, sale windows, sale device,
                // GoodsType and self-managed windows. Only a stock shortfall marks the goods sold
                // out, and only while IsGoodsMinusStock is '0'.
                return @"
                SELECT X.GoodsNo, X.GoodsName, X.CategoryNo, X.CategoryName, X.GoodsType
					, X.GoodsMoney, X.DiscountMoney, X.IsOption, X.IsOutOfStock AS IsSoldOut
				FROM		
				(
					SELECT 
						G.ShopNo, G.CategoryNo, G.CategoryName
						, G.GoodsNo, G.GoodsName, G.GoodsType, G.GoodsMoney
						, (CASE 
								WHEN G.DiscountType = 0 THEN G.DiscountMoney
								WHEN NOW() BETWEEN G.DiscountStartTime AND G.DiscountEndTime THEN G.DiscountMoney
								ELSE 0 END) AS DiscountMoney
						, G.IsOption
						, C.sValue AS IsGoodsMinusStock
						, (CASE 
								WHEN C.sValue = '0' THEN X.IsOutOfStock  #진열재고 없을 경우 판매여부(0:판매안함, 1:판매)
								ELSE 0 END) AS IsOutOfStock
					FROM npl_goods G
						INNER JOIN (
							#단일상품, 세트상품 재고여부 체크
							SELECT A.ShopNo, A.GoodsNo
								, SUM(
									CASE 
										WHEN P.SeqNo IS NULL THEN
											(CASE WHEN A.IsStockCheck = 0 OR (A.IsStockCheck = 1 AND A.DisplayCount - @SaleCount >= 0) THEN 0 ELSE 1 END)
										ELSE (CASE WHEN P.IsStockCheck = 0 OR (P.IsStockCheck = 1 AND P.DisplayCount - (SP.GoodsCount * @SaleCount) >= 0) THEN 0 ELSE 1 END) 
									END) AS IsOutOfStock
								, MIN(IFNULL(P.IsSale, 1)) IsSale
							FROM npl_goods A
								LEFT OUTER JOIN npl_goods_set_product SP ON A.ShopNo = SP.ShopNo AND A.GoodsNo = SP.SetGoodsNo AND SP.IsDelete = 0
								LEFT OUTER JOIN npl_goods P ON SP.ShopNo = P.ShopNo AND SP.GoodsNo = P.GoodsNo AND P.IsDelete = 0
							WHERE A.ShopNo = @ShopNo
								AND A.GoodsNo = @GoodsNo
								AND A.IsDelete = 0
								AND A.IsSale = 1
							GROUP BY A.ShopNo, A.GoodsNo
						) X ON G.ShopNo = X.ShopNo AND G.GoodsNo = X.GoodsNo AND X.IsSale = 1
						INNER JOIN npl_pcbang_config C ON G.ShopNo = C.ShopNo AND C.sKey = 'IsGoodsMinusStock'				
				) X
            ";
            }
        }

        public static string SelectSalesGoodsCheck
        {
            get
            {
                // No SoldOutDisplay, sale device, category or 1000-unit price test is applied
                // here.
                return @"
                SELECT X.GoodsNo, X.GoodsName, X.CategoryNo, X.CategoryName, X.GoodsType
					, X.GoodsMoney, X.DiscountMoney, X.IsOption, X.IsOutOfStock AS IsSoldOut
				FROM		
				(
					SELECT 
						G.ShopNo, G.CategoryNo, G.CategoryName
						, G.GoodsNo, G.GoodsName, G.GoodsType, G.GoodsMoney
						, (CASE 
								WHEN G.DiscountType = 0 THEN G.DiscountMoney
								WHEN NOW() BETWEEN G.DiscountStartTime AND G.DiscountEndTime THEN G.DiscountMoney
								ELSE 0 END) AS DiscountMoney
						, G.IsOption
						, C.sValue AS IsGoodsMinusStock
						, (CASE 
								WHEN G.IsSoldOut = 1 THEN 1
								WHEN C.sValue = '0' THEN X.IsOutOfStock  #진열재고 없을 경우 판매여부(0:판매안함, 1:판매)
								ELSE 0 END) AS IsOutOfStock
					FROM npl_goods G
						INNER JOIN (
							#단일상품, 세트상품 재고여부 체크
							SELECT A.ShopNo, A.GoodsNo
								, SUM(
									CASE 
										WHEN P.SeqNo IS NULL THEN
											(CASE WHEN A.IsStockCheck = 0 OR (A.IsStockCheck = 1 AND A.DisplayCount - @SaleCount >= 0) THEN 0 ELSE 1 END)
										ELSE (CASE WHEN P.IsStockCheck = 0 OR (P.IsStockCheck = 1 AND P.DisplayCount - (SP.GoodsCount * @SaleCount) >= 0) THEN 0 ELSE 1 END) 
									END) AS IsOutOfStock
								, MIN(IFNULL(P.IsSale, 1)) IsSale
							FROM npl_goods A
								LEFT OUTER JOIN npl_goods_set_product SP ON A.ShopNo = SP.ShopNo AND A.GoodsNo = SP.SetGoodsNo AND SP.IsDelete = 0
								LEFT OUTER JOIN npl_goods P ON SP.ShopNo = P.ShopNo AND SP.GoodsNo = P.GoodsNo AND P.IsDelete = 0
							WHERE A.ShopNo = @ShopNo
								AND A.GoodsNo = @GoodsNo
								AND A.IsDelete = 0
								AND A.IsSale = 1				
							GROUP BY A.ShopNo, A.GoodsNo
						) X ON G.ShopNo = X.ShopNo AND G.GoodsNo = X.GoodsNo AND X.IsSale = 1
						INNER JOIN npl_goods_saletime GS1 ON G.ShopNo = GS1.ShopNo AND G.GoodsNo = GS1.GoodsNo AND GS1.SaleType = 0
						INNER JOIN npl_goods_saletime GS2 ON G.ShopNo = GS2.ShopNo AND G.GoodsNo = GS2.GoodsNo AND GS2.SaleType = 1
						INNER JOIN npl_pcbang_config C ON G.ShopNo = C.ShopNo AND C.sKey = 'IsGoodsMinusStock'
					WHERE (G.IsSaleWeekday = 0 OR (G.IsSaleWeekday = 1 AND GS1.SaleType = 0 AND FIND_IN_SET(DAYOFWEEK(NOW()), GS1.SaleValue) > 0))
						AND (G.IsSaleTime = 0 OR (G.IsSaleTime = 1 AND GS2.SaleType = 1 AND FIND_IN_SET(HOUR(NOW()), GS2.SaleValue) > 0))	
				) X
				WHERE
					(
						#무인 시간대이면 무인상품만 보여줌
						EXISTS (
							SELECT 1
							FROM npl_goods_self_manage M
        						INNER JOIN npl_goods_self_manage_product MP ON M.ShopNo = MP.ShopNo AND M.SelfManageNo = MP.SelfManageNo
							WHERE M.ShopNo = X.ShopNo
								AND M.IsDelete = 0
								AND M.IsUse = 1 
								AND
									(
										(
											M.StartUsageTime <= (DAYOFWEEK(NOW()) * 1000000 + TIME_FORMAT(NOW(), '%H%i%s'))
											AND M.EndUsageTime >= (DAYOFWEEK(NOW()) * 1000000 + TIME_FORMAT(NOW(), '%H%i%s'))
										)
										OR
										(
											M.StartUsageTime > M.EndUsageTime
											AND (
												(DAYOFWEEK(NOW()) * 1000000 + TIME_FORMAT(NOW(), '%H%i%s')) >= M.StartUsageTime
												OR (DAYOFWEEK(NOW()) * 1000000 + TIME_FORMAT(NOW(), '%H%i%s')) <= M.EndUsageTime
											)
										)
									)
								AND MP.ShopNo = X.ShopNo
          						AND MP.GoodsNo = X.GoodsNo
						)
						#무인 시간대가 아니면 전체 상품
						OR NOT EXISTS (
							SELECT 1
							FROM npl_goods_self_manage M
							WHERE M.ShopNo = X.ShopNo
								AND M.IsDelete = 0
								AND M.IsUse = 1 
								AND
									(
										(
											M.StartUsageTime <= (DAYOFWEEK(NOW()) * 1000000 + TIME_FORMAT(NOW(), '%H%i%s'))
											AND M.EndUsageTime >= (DAYOFWEEK(NOW()) * 1000000 + TIME_FORMAT(NOW(), '%H%i%s'))
										)
										OR
										(
											M.StartUsageTime > M.EndUsageTime
											AND (
												(DAYOFWEEK(NOW()) * 1000000 + TIME_FORMAT(NOW(), '%H%i%s')) >= M.StartUsageTime
												OR (DAYOFWEEK(NOW()) * 1000000 + TIME_FORMAT(NOW(), '%H%i%s')) <= M.EndUsageTime
											)
										)
									)
						)
					)
            ";
            }
        }

        public static string SelectSalesGoodsOptionProductCheck
        {
            get
            {
                // An empty result means the goods is deleted, off sale or absent, has an off-sale
                // component, lacks an IsGoodsMinusStock setting row, or is excluded by a
                // self-managed window. An out-of-stock goods still returns a row, with IsSoldOut
                // above 0.
                return @"
                SELECT X.GoodsNo, X.GoodsName, X.CategoryNo, X.CategoryName, X.GoodsType
					, X.GoodsMoney, X.DiscountMoney, X.IsOption, X.IsOutOfStock AS IsSoldOut
				FROM		
				(
					SELECT 
						G.ShopNo, G.CategoryNo, G.CategoryName
						, G.GoodsNo, G.GoodsName, G.GoodsType, G.GoodsMoney
						, (CASE 
								WHEN G.DiscountType = 0 THEN G.DiscountMoney
								WHEN NOW() BETWEEN G.DiscountStartTime AND G.DiscountEndTime THEN G.DiscountMoney
								ELSE 0 END) AS DiscountMoney
						, G.IsOption
						, C.sValue AS IsGoodsMinusStock
						, (CASE 
								WHEN G.IsSoldOut = 1 THEN 1
								WHEN C.sValue = '0' THEN X.IsOutOfStock  #진열재고 없을 경우 판매여부(0:판매안함, 1:판매)
								ELSE 0 END) AS IsOutOfStock
					FROM npl_goods G
						INNER JOIN (
							#단일상품, 세트상품 재고여부 체크
							SELECT A.ShopNo, A.GoodsNo
								, SUM(
									CASE 
										WHEN P.SeqNo IS NULL THEN
											(CASE WHEN A.IsStockCheck = 0 OR (A.IsStockCheck = 1 AND A.DisplayCount - @SaleCount >= 0) THEN 0 ELSE 1 END)
										ELSE (CASE WHEN P.IsStockCheck = 0 OR (P.IsStockCheck = 1 AND P.DisplayCount - (SP.GoodsCount * @SaleCount) >= 0) THEN 0 ELSE 1 END) 
									END) AS IsOutOfStock
								, MIN(IFNULL(P.IsSale, 1)) IsSale
							FROM npl_goods A
								LEFT OUTER JOIN npl_goods_set_product SP ON A.ShopNo = SP.ShopNo AND A.GoodsNo = SP.SetGoodsNo AND SP.IsDelete = 0
								LEFT OUTER JOIN npl_goods P ON SP.ShopNo = P.ShopNo AND SP.GoodsNo = P.GoodsNo AND P.IsDelete = 0
							WHERE A.ShopNo = @ShopNo
								AND A.GoodsNo = @GoodsNo
								AND A.IsDelete = 0
								AND A.IsSale = 1				
							GROUP BY A.ShopNo, A.GoodsNo
						) X ON G.ShopNo = X.ShopNo AND G.GoodsNo = X.GoodsNo AND X.IsSale = 1
						INNER JOIN npl_pcbang_config C ON G.ShopNo = C.ShopNo AND C.sKey = 'IsGoodsMinusStock'					
				) X
				WHERE
					(
						#무인 시간대이면 무인상품만 보여줌
						EXISTS (
							SELECT 1
							FROM npl_goods_self_manage M
        						INNER JOIN npl_goods_self_manage_product MP ON M.ShopNo = MP.ShopNo AND M.SelfManageNo = MP.SelfManageNo
							WHERE M.ShopNo = X.ShopNo
								AND M.IsDelete = 0
								AND M.IsUse = 1 
								AND
									(
										(
											M.StartUsageTime <= (DAYOFWEEK(NOW()) * 1000000 + TIME_FORMAT(NOW(), '%H%i%s'))
											AND M.EndUsageTime >= (DAYOFWEEK(NOW()) * 1000000 + TIME_FORMAT(NOW(), '%H%i%s'))
										)
										OR
										(
											M.StartUsageTime > M.EndUsageTime
											AND (
												(DAYOFWEEK(NOW()) * 1000000 + TIME_FORMAT(NOW(), '%H%i%s')) >= M.StartUsageTime
												OR (DAYOFWEEK(NOW()) * 1000000 + TIME_FORMAT(NOW(), '%H%i%s')) <= M.EndUsageTime
											)
										)
									)
								AND MP.ShopNo = X.ShopNo
          						AND MP.GoodsNo = X.GoodsNo
						)
						#무인 시간대가 아니면 전체 상품
						OR NOT EXISTS (
							SELECT 1
							FROM npl_goods_self_manage M
							WHERE M.ShopNo = X.ShopNo
								AND M.IsDelete = 0
								AND M.IsUse = 1 
								AND
									(
										(
											M.StartUsageTime <= (DAYOFWEEK(NOW()) * 1000000 + TIME_FORMAT(NOW(), '%H%i%s'))
											AND M.EndUsageTime >= (DAYOFWEEK(NOW()) * 1000000 + TIME_FORMAT(NOW(), '%H%i%s'))
										)
										OR
										(
											M.StartUsageTime > M.EndUsageTime
											AND (
												(DAYOFWEEK(NOW()) * 1000000 + TIME_FORMAT(NOW(), '%H%i%s')) >= M.StartUsageTime
												OR (DAYOFWEEK(NOW()) * 1000000 + TIME_FORMAT(NOW(), '%H%i%s')) <= M.EndUsageTime
											)
										)
									)
						)
					)
            ";
            }
        }

        public static string SelectGoodsSetProductList
        {
            get
            {
                return @"
                SELECT SP.GoodsNo, SP.GoodsMoney, SP.GoodsCount
					, SPG.GoodsName, SPG.CategoryNo, SPG.CategoryName, SPG.GoodsType
				FROM npl_goods_set_product SP
					INNER JOIN npl_goods SPG ON SP.ShopNo = SPG.ShopNo AND SP.GoodsNo = SPG.GoodsNo AND SPG.IsDelete = 0
				WHERE SP.ShopNo = @ShopNo
					AND SP.SetGoodsNo = @GoodsNo
					AND SP.IsDelete = 0
				ORDER BY SP.SeqNo
            ";
            }
        }

        /// <summary>
        /// Reads one undeleted goods row whatever its IsSale, sale times or stock. IsOption,
        /// IsSoldOut and TicketNo read as 0 when null. DiscountMoney is the stored value, with no
        /// discount-period check.
        /// </summary>
        public static string SelectGoodsInfo
        {
            get
            {
                return @"
                SELECT GoodsNo, GoodsName, GoodsType, CategoryNo, CategoryName, GoodsCharacter
					, GoodsMoney, DiscountMoney, GoodsCount, DisplayCount
					, IFNULL(IsOption, 0) AS IsOption, IFNULL(IsSoldOut, 0) AS IsSoldOut
					, IFNULL(TicketNo, 0) AS TicketNo
				FROM npl_goods
				WHERE ShopNo = @ShopNo 
					AND GoodsNo = @GoodsNo
					AND IsDelete = 0
            ";
            }
        }

        public static string SelectGoodsOrderWaitingCount
        {
            get
            {
                return @"
                SELECT COUNT(0) AS Count
				FROM npl_goods_order_list
				WHERE ShopNo = @ShopNo 
					AND VisitKey = @VisitKey 
					AND PcNo2 = @PcNo 
					AND OrderType IN (@Client, @Kiosk) 
					AND Status IN (@BeforeSale, @Stanby)
            ";
            }
        }

        /// <summary>
        /// Same filter as SelectGoodsOrderWaitingCount, returning the matching Oid values in
        /// ascending order; the two agree only while their WHERE clauses stay identical.
        /// </summary>
        public static string SelectGoodsOrderWaitingList
        {
            get
            {
                return @"
                SELECT Oid
				FROM npl_goods_order_list
				WHERE ShopNo = @ShopNo 
					AND VisitKey = @VisitKey 
					AND PcNo2 = @PcNo 
					AND OrderType IN (@Client, @Kiosk) 
					AND Status IN (@BeforeSale, @Stanby)
				ORDER BY Oid
            ";
            }
        }

        public static string SelectMemberKioskGoodsOrderList
        {
            get
            {
                return @"
                SELECT Oid
				FROM npl_goods_order_list
				WHERE ShopNo = @ShopNo 
					AND MemNo = @MemNo
					AND GradeNo > @GuestGradeNo
					AND OrderType = @Kiosk  
					AND PcNo2 = 0
					AND STATUS = @Stanby
				ORDER BY Oid
            ";
            }
        }

        public static string UpdateMemberKioskGoodsOrderPcNo
        {
            get
            {
                return @"
                UPDATE npl_goods_order_list
				SET PcNo2 = @PcNo
				WHERE ShopNo = @ShopNo 
					AND MemNo = @MemNo
					AND GradeNo > @GuestGradeNo
					AND OrderType = @Kiosk  
					AND PcNo2 = 0
					AND STATUS = @Stanby
            ";
            }
        }

        /// <summary>
        /// Lists every client and kiosk order of one visit and PC by descending SeqNo, whatever its
        /// status. OrderState maps Status 1 to 1, 2 to 3 and every other status to 2. GoodsList
        /// nests detail rows with OptionParentGoodsNo 0 as items. Their option rows share the
        /// item's Oid and OrderIdx and carry its GoodsNo as OptionParentGoodsNo.
        /// </summary>
        public static string SelectGoodsOrderList
        {
            get
            {
                // COALESCE gives an item without options an empty array, but an order without
                // top-level detail rows still gets NULL for GoodsList. CAST AS CHAR returns the
                // JSON as text.
                return @"
                SELECT DATE_FORMAT(O.RegDate, '%Y-%m-%d %H:%i:%S') AS OrderDateTime    
					, O.TotalAmount AS OrderAmount
					, O.OrderRequest AS Requirements
					, (CASE WHEN O.Status = 1 THEN 1 WHEN O.Status = 2 THEN 3 ELSE 2 END) AS OrderState
					, O.PaymentType AS PaymentMethod
					, O.Status
					, CAST((
						SELECT JSON_ARRAYAGG(
							JSON_OBJECT(
								'Name', OD1.GoodsName,
								'Count', OD1.GoodsCount,
								'OptionGoodsList', COALESCE((
									SELECT JSON_ARRAYAGG(
										JSON_OBJECT(
											'Name', OD2.GoodsName,
											'Count', OD2.GoodsCount
										)
									)
									FROM npl_goods_order_detail OD2
									WHERE OD2.ShopNo = OD1.ShopNo 
										AND OD2.Oid = OD1.Oid
										AND OD2.OrderIdx = OD1.OrderIdx
										AND OD2.OptionParentGoodsNo = OD1.GoodsNo
								), JSON_ARRAY())
							)
						)
						FROM npl_goods_order_detail OD1
						WHERE OD1.ShopNo = O.ShopNo
							AND OD1.Oid = O.Oid
							AND OD1.OptionParentGoodsNo = 0
					  ) AS CHAR) AS GoodsList
				FROM npl_goods_order_list O
				WHERE O.ShopNo = @ShopNo
					AND O.VisitKey = @VisitKey
					AND O.PcNo2 = @PcNo
					AND O.OrderType IN (@Client, @Kiosk)
				ORDER BY O.SeqNo DESC
            ";
            }
        }

        /// <summary>
        /// Reads one order with its payment data. {0} must be filled through string.Format before
        /// execution, with an extra AND predicate or nothing; the text has no other braces to
        /// escape. The payment joins are outer, so an unpaid order gets Payment_SeqNo 0,
        /// Payment_Status 0 and empty ApplNo and TicketKey. Each matching payment and
        /// payment-detail pair repeats the order row.
        /// </summary>
        public static string SelectGoodsOrderInfo
        {
            get
            {
                return @"
                SELECT 
					O.ShopNo, O.Oid, O.VisitKey, O.PcNo, O.PcNo2, O.MemNo, O.MemName, O.GradeNo, O.GradeName
					, O.Status, O.TotalAmount, O.PaymentType, O.OrderType, O.OrderRequest
					, DATE_FORMAT(O.RegDate, '%Y-%m-%d %H:%i:%S') AS RegDate
					, IFNULL(P.SeqNo, 0) AS Payment_SeqNo
					, IFNULL(P.Status, 0) AS Payment_Status
					, IFNULL(PD.ApplNo, '') AS ApplNo
					, IFNULL(P.TicketKey, '') AS TicketKey
					, O.MoneyToPay
				FROM npl_goods_order_list O
					LEFT OUTER JOIN npl_payment_list P ON O.ShopNo = P.ShopNo AND O.Oid = P.Oid 
					LEFT OUTER JOIN npl_payment_detail PD ON P.ShopNo = PD.ShopNo AND P.Oid = PD.Oid
				WHERE O.ShopNo = @ShopNo
					AND O.Oid = @Oid
					{0}
            ";
            }
        }

        /// <summary>
        /// Reads an order header without payment joins and adds KioskNo; it has no {0} slot, so it
        /// runs as written.
        /// </summary>
        public static string SelectGoodsOrderInfo2
        {
            get
            {
                return @"
                SELECT 
					O.ShopNo, O.Oid, O.VisitKey, O.PcNo, O.PcNo2, O.MemNo, O.MemName, O.GradeNo, O.GradeName
					, O.Status, O.TotalAmount, O.PaymentType, O.OrderType, O.OrderRequest
					, DATE_FORMAT(O.RegDate, '%Y-%m-%d %H:%i:%S') AS RegDate, O.KioskNo
				FROM npl_goods_order_list O
				WHERE O.ShopNo = @ShopNo
					AND O.Oid = @Oid
            ";
            }
        }

        public static string SelectGoodsOrderDetail
        {
            get
            {
                return @"
                SELECT OD.ShopNo, OD.Oid, OD.OrderIdx, OD.GoodsNo, OD.GoodsName
					, OD.GoodsMoney, OD.GoodsCount, OD.OptionParentGoodsNo, OD.JallaFenEventNo
				FROM npl_goods_order_detail OD
				WHERE OD.ShopNo = @ShopNo
					AND OD.Oid = @Oid
				ORDER BY OD.OrderIdx, OD.SeqNo
            ";
            }
        }

        public static string UpdateGoodsDisplayCount
        {
            get
            {
                return @"
                UPDATE npl_goods
				SET DisplayCount = DisplayCount - @SaleCount
				WHERE ShopNo = @ShopNo AND GoodsNo = @GoodsNo
            ";
            }
        }

        public static string UpdateGoodsDisplayCountCancel
        {
            get
            {
                return @"
                UPDATE npl_goods
				SET DisplayCount = DisplayCount + @SaleCount
				WHERE ShopNo = @ShopNo AND GoodsNo = @GoodsNo
            ";
            }
        }

        public static string SelectNextPosOrderNo
        {
            get
            {
                return @"
                SELECT COUNT(0) + 1 AS Count
				FROM npl_goods_order_list
				WHERE ShopNo = @ShopNo 
					AND RegDate >= @RegDate
					AND RegDate < DATE_ADD(@RegDate, INTERVAL 1 DAY)
            ";
            }
        }

        /// <summary>
        /// Adds one order header. Each of the twenty-four columns takes the parameter of the same
        /// name. RegDate comes from the caller rather than NOW(), and SelectNextPosOrderNo counts
        /// orders by it.
        /// </summary>
        public static string InsertGoodsOrderList
        {
            get
            {
                return @"
                INSERT INTO npl_goods_order_list (
                    ShopNo, Oid, PosOrderNo, VisitKey, PcNo, PcNo2, MemNo, MemName, GradeNo, GradeName
					, Status, CookState, OrderType, OrderRequest
					, MoneyToPay, TotalAmount, PaymentType, TicketPayMoney, TicketPayTime
					, KioskNo, KioskTid, RegDate, ModDate, ModAdmin
				) VALUES (
					@ShopNo, @Oid, @PosOrderNo, @VisitKey, @PcNo, @PcNo2, @MemNo, @MemName, @GradeNo, @GradeName
					, @Status, @CookState, @OrderType, @OrderRequest
					, @MoneyToPay, @TotalAmount, @PaymentType, @TicketPayMoney, @TicketPayTime
					, @KioskNo, @KioskTid, @RegDate, @ModDate, @ModAdmin
				)
            ";
            }
        }

        public static string InsertGoodsOrderDetail
        {
            get
            {
                return @"
                INSERT INTO npl_goods_order_detail (
                    ShopNo, Oid, OrderIdx, GoodsNo, GoodsName, GoodsMoney, GoodsCount
					, OptionParentGoodsNo, JallaFenEventNo, RegDate
				) VALUES (
					@ShopNo, @Oid, @OrderIdx, @GoodsNo, @GoodsName, @GoodsMoney, @GoodsCount
					, @OptionParentGoodsNo, @JallaFenEventNo, @RegDate
				)
            ";
            }
        }

        /// <summary>
        /// Deletes an order header only when Oid, MemNo and VisitKey all match, so a wrong member
        /// or visit deletes nothing. Detail rows stay; DeleteGoodsOrderDetail removes them by Oid,
        /// and either statement may run first.
        /// </summary>
        public static string DeleteGoodsOrderList
        {
            get
            {
                return @"
                DELETE FROM npl_goods_order_list 
				WHERE ShopNo = @ShopNo 
					AND Oid = @Oid 
                    AND MemNo = @MemNo
                    AND VisitKey = @VisitKey
            ";
            }
        }

        public static string DeleteGoodsOrderDetail
        {
            get
            {
                return @"
                DELETE FROM npl_goods_order_detail 
				WHERE ShopNo = @ShopNo 
					AND Oid = @Oid 
            ";
            }
        }

        /// <summary>
        /// Removes completed and cancelled orders whose VisitKey no longer appears in the shop's PC
        /// info details; orders in other statuses stay. DeleteGoodsOrderDetailOnHandover must run
        /// first, because it finds its orders through these header rows. If any VisitKey there is
        /// NULL, NOT IN matches nothing and no row is deleted.
        /// </summary>
        public static string DeleteGoodsOrderListOnHandover
        {
            get
            {
                return @"
                DELETE FROM npl_goods_order_list 
				WHERE ShopNo = @ShopNo 
					AND Status IN (@SaleComplete, @SaleCancel)
					AND VisitKey NOT IN (
						SELECT DISTINCT VisitKey
						FROM npl_pc_info_detail
						WHERE ShopNo = @ShopNo 
					)
            ";
            }
        }

        /// <summary>
        /// Deletes the detail lines of the orders DeleteGoodsOrderListOnHandover would remove,
        /// chosen by the same status and VisitKey conditions. The two statements must keep
        /// identical predicates, and this one must run while those header rows still exist.
        /// </summary>
        public static string DeleteGoodsOrderDetailOnHandover
        {
            get
            {
                return @"
				DELETE FROM npl_goods_order_detail
				WHERE ShopNo = @ShopNo 
					AND Oid IN (
								SELECT Oid
								FROM npl_goods_order_list
								WHERE ShopNo = @ShopNo 
									AND Status IN (@SaleComplete, @SaleCancel)
									AND VisitKey NOT IN (
										SELECT DISTINCT VisitKey
										FROM npl_pc_info_detail
										WHERE ShopNo = @ShopNo 
									)
				)
            ";
            }
        }

        /// <summary>
        /// Sets Status and the modification stamp on one order, whatever its current status; an Oid
        /// that matches nothing changes no row.
        /// </summary>
        public static string UpdateGoodsOrderStatus
        {
            get
            {
                return @"
                UPDATE npl_goods_order_list
				SET Status = @Status, ModDate = @ModDate, ModAdmin = @ModAdmin
				WHERE ShopNo = @ShopNo 
					AND Oid = @Oid
            ";
            }
        }

        /// <summary>
        /// Sets CookState and the modification stamp on one order, leaving Status unchanged.
        /// </summary>
        public static string UpdateGoodsOrderCookState
        {
            get
            {
                return @"
                UPDATE npl_goods_order_list
				SET CookState = @CookState, ModDate = @ModDate, ModAdmin = @ModAdmin
				WHERE ShopNo = @ShopNo 
					AND Oid = @Oid
            ";
            }
        }

        /// <summary>
        /// Writes Status and CookState together with the modification stamp in a single row update.
        /// </summary>
        public static string UpdateGoodsOrderCancel
        {
            get
            {
                return @"
                UPDATE npl_goods_order_list
				SET Status = @Status, CookState = @CookState, ModDate = @ModDate, ModAdmin = @ModAdmin
				WHERE ShopNo = @ShopNo 
					AND Oid = @Oid
            ";
            }
        }

        public static string SelectMemberGoodsLog
        {
            get
            {
                // A refund entry for the same Oid, GoodsNo and member hides every purchase entry
                // of that goods in that order. ORDER BY uses the formatted RegDate text; its
                // zero-padded form sorts in time order, then by Oid, OrderIdx and SeqNo.
                return @"
				SELECT 
					D.Oid, D.OrderIdx, D.GoodsNo, D.GoodsName, D.GoodsMoney, D.GoodsCount, D.OptionParentGoodsNo
					, DATE_FORMAT(O.RegDate, '%Y-%m-%d %H:%i:%S') AS RegDate
					, O.Status AS OrderStatus, D.SeqNo AS SeqNo
				FROM npl_goods_order_list O
					INNER JOIN npl_goods_order_detail D ON O.ShopNo = D.ShopNo AND O.Oid = D.Oid
				WHERE O.ShopNo = @ShopNo
					AND O.RegDate BETWEEN @StartDate AND @EndDate
					AND O.MemNo = @MemNo
					AND O.GradeNo > @GuestGradeNo
					AND O.Status = @BeforeSale
				UNION ALL	
				SELECT 
					L.Oid, L.OrderIdx, L.GoodsNo, L.GoodsName, L.GoodsMoney, L.GoodsCount, L.OptionParentGoodsNo
					, DATE_FORMAT(L.RegDate, '%Y-%m-%d %H:%i:%S') AS RegDate
					, IFNULL(O.Status, 1) AS OrderStatus, L.SeqNo SeqNo
				FROM npl_goods_log L
					LEFT OUTER JOIN npl_payment_list P ON L.ShopNo = P.ShopNo AND L.Oid = P.Oid AND P.Status = 1
					LEFT OUTER JOIN npl_goods_order_list O ON L.ShopNo = O.ShopNo AND L.Oid = O.Oid
				WHERE L.ShopNo = @ShopNo
					AND L.RegDate BETWEEN @StartDate AND @EndDate
					AND L.MemNo = @MemNo
					AND L.GradeNo > @GuestGradeNo
					AND L.SetParentGoodsNo = 0
					AND L.Cate IN (@Cate_PrePay, @Cate_FixPay)
					AND NOT EXISTS (
						SELECT 1
						FROM npl_goods_log R
						WHERE R.ShopNo = L.ShopNo
							AND R.Oid = L.Oid
							AND R.GoodsNo = L.GoodsNo
							AND R.MemNo = L.MemNo
							AND R.GradeNo > @GuestGradeNo
							AND R.Cate = @Cate_Refund
					)
				ORDER BY RegDate, Oid, OrderIdx, SeqNo
            ";
            }
        }

        public static string SelectGuestGoodsLog
        {
            get
            {
                return @"
				SELECT 
					D.Oid, D.OrderIdx, D.GoodsNo, D.GoodsName, D.GoodsMoney, D.GoodsCount, D.OptionParentGoodsNo
					, DATE_FORMAT(O.RegDate, '%Y-%m-%d %H:%i:%S') AS RegDate
					, O.Status AS OrderStatus, D.SeqNo AS SeqNo
				FROM npl_goods_order_list O
					INNER JOIN npl_goods_order_detail D ON O.ShopNo = D.ShopNo AND O.Oid = D.Oid
				WHERE O.ShopNo = @ShopNo				
					AND O.VisitKey = @VisitKey
			        AND O.MemNo = @MemNo
			        AND O.GradeNo = @GuestGradeNo
					AND O.Status IN (@BeforeSale, @SaleComplete, @Stanby)
					{0}
				ORDER BY RegDate, Oid, OrderIdx, SeqNo
            ";
            }
        }
    }
}
