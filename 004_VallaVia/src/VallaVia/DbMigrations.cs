/*
 * Holds the upgrade steps for a MySQL-dialect database (backtick names, InnoDB tables,
 * INFORMATION_SCHEMA lookups). Each step is a static method that takes a shop number. Each method
 * builds its own DbConnection and shares no state with the others. Most methods first count rows
 * in INFORMATION_SCHEMA and run ALTER or CREATE only when the column, index or table is missing or
 * present, so running them again leaves the schema as it is. Others delete the rows they are about
 * to insert, or drop and recreate a whole table, which discards the rows it held. Row changes are
 * limited to one shop through a Dapper DynamicParameters ShopNo. Schema changes apply to whole
 * tables, and some later steps build on earlier ones, such as a column added to a table that
 * another step creates.
 */
using Dapper;
using System;
using System.Collections.Generic;

namespace VallaVia
{
    /// <summary>
    /// Static holder for the migration list and the step methods; it has no instance state, and
    /// each method opens its own DbConnection, so the steps can be called one by one in any order
    /// the caller picks.
    /// </summary>
    public class DbMigrations
    {
        /// <summary>
        /// Registry pairing a numeric id, a description and a step method for each migration;
        /// entries are listed in ascending id order. Two pairs of entries share the same
        /// description text, so only the id tells them apart. Being a public static mutable field,
        /// the list is shared by every caller in the process.
        /// </summary>
        public static List<DbMigration> All = new List<DbMigration>()
        {
            new DbMigration(2025090301, "외상관리 상환결제수단 추가", Migration_2025090301),
            new DbMigration(2025090901, "결제내역 상세 인덱스 추가", Migration_2025090901),
            new DbMigration(2025091501, "관리자 권한 추가", Migration_2025091501),
            new DbMigration(2025091502, "퀵메뉴 관리자변경 추가", Migration_2025091502),
            new DbMigration(2025091503, "퀵메뉴 수정", Migration_2025091503),
            new DbMigration(2025091601, "판매된 요금제 테이블 컬럼 추가", Migration_2025091601),
            new DbMigration(2025091701, "선불기기 테이블 컬럼 추가", Migration_2025091701),
            new DbMigration(2025091801, "상품 레시피 정보 컬럼 추가", Migration_2025091801),
            new DbMigration(2025091901, "상품 로그 테이블 컬럼 수정", Migration_2025091901),
            new DbMigration(2025091902, "관리자 권한 추가", Migration_2025091902),
            new DbMigration(2025091903, "상품 주문내역 인덱스 추가", Migration_2025091903),
            new DbMigration(2025091904, "요금제 상품판매 차감 내역 컬럼 추가", Migration_2025091904),
            new DbMigration(2025091905, "음성설정 수정", Migration_2025091905),
            new DbMigration(2025092201, "프로그램이용내역 컬럼 수정", Migration_2025092201),
            new DbMigration(2025092202, "게임 핸들 컬럼 수정", Migration_2025092202),
            new DbMigration(2025092301, "시스템로그 카테고리 추가", Migration_2025092301),
            new DbMigration(2025092401, "보고서 취소사유 컬럼 추가", Migration_2025092401),
            new DbMigration(2025092601, "시스템로그 카테고리 추가", Migration_2025092601),
        };

        /// <summary>
        /// Replaces the system-log category 250020 for the given shop and then renames its parent
        /// category 250; the three statements run in sequence on one DbConnection object.
        /// </summary>
        public static void Migration_2025092601(int shopNo)
        {
            var DB = new DbConnection();

            // 기존 카테고리 삭제
            string DEL_QUERY = @"
                    DELETE FROM `bralador_system_log_category`
                    WHERE ShopNo = @ShopNo 
                        AND CategoryNo IN (250020);
                ";

            // Deleting the row before inserting it makes a second run end with one copy of
            // category 250020 instead of a duplicate row or a key error from the INSERT.
            DB.Execute(DEL_QUERY, new DynamicParameters(new { ShopNo = shopNo }));

            string INIT_QUERY = @"
                INSERT INTO `bralador_system_log_category` (`ShopNo`, `CategoryNo`, `CategoryName`, `ParentNo`, `CategoryLevel`, `IsExposure`, `IsSave`, `IsDelete`) VALUES
                    (@ShopNo, 250020, '서비스시간 삭제', 250, 3, 1, 1, 0)
                ;
            ";

            // The new row is a level-3 child of category 250 (ParentNo 250, CategoryLevel 3), with
            // IsExposure and IsSave set to 1 and IsDelete 0.
            DB.Execute(INIT_QUERY, new DynamicParameters(new { ShopNo = shopNo }));
            
            // Plain UPDATE on the parent row; if the shop has no category 250, it changes zero
            // rows and nothing fails.
            string UPDATE_QUERY = @" UPDATE bralador_system_log_category SET CategoryName = '서비스시간' WHERE ShopNo = @ShopNo AND CategoryNo = 250 ";

            DB.Execute(UPDATE_QUERY, new DynamicParameters(new { ShopNo = shopNo }));
        }

        /// <summary>
        /// Adds a nullable CancelReason VARCHAR(255) column to bralador_report_log and to
        /// bralador_report_log_fc, each only when that table does not yet have it; shopNo plays no
        /// part, because the change applies to the whole table.
        /// </summary>
        public static void Migration_2025092401(int shopNo)
        {
            var DB = new DbConnection();

            string CHECK_QUERY = @"SELECT COUNT(1) FROM INFORMATION_SCHEMA.COLUMNS 
                                WHERE TABLE_NAME = 'bralador_report_log' AND COLUMN_NAME = 'CancelReason'";

            // INFORMATION_SCHEMA.COLUMNS has one row per column of each table, and the query does
            // not filter on TABLE_SCHEMA, so a table of the same name in any schema the connection
            // can see also counts toward COUNT.
            int COUNT = DB.ExecuteScalarQuery<int>(CHECK_QUERY);

            // 없을때만 추가한다. 
            if (COUNT == 0)
            {
                string ADD_QUERY = "ALTER TABLE bralador_report_log ADD COLUMN CancelReason VARCHAR(255) NULL DEFAULT NULL;";

                DB.Execute(ADD_QUERY);
            }

            // Same check-then-add pattern for the second table. CHECK_QUERY and COUNT are reused,
            // so the first result is overwritten before the second decision is made.
            CHECK_QUERY = @"SELECT COUNT(1) FROM INFORMATION_SCHEMA.COLUMNS 
                                WHERE TABLE_NAME = 'bralador_report_log_fc' AND COLUMN_NAME = 'CancelReason'";

            COUNT = DB.ExecuteScalarQuery<int>(CHECK_QUERY);

            // 없을때만 추가한다. 
            if (COUNT == 0)
            {
                string ADD_QUERY = "ALTER TABLE bralador_report_log_fc ADD COLUMN CancelReason VARCHAR(255) NULL DEFAULT NULL;";

                DB.Execute(ADD_QUERY);
            }
        }

        /// <summary>
        /// Rebuilds five product-related system-log categories for the shop by deleting them and
        /// inserting them again with fixed numbers, names and parent links.
        /// </summary>
        public static void Migration_2025092301(int shopNo)
        {
            var DB = new DbConnection();

            // 기존 카테고리 삭제
            string DEL_QUERY = @"
                    DELETE FROM `bralador_system_log_category`
                    WHERE ShopNo = @ShopNo 
                        AND CategoryNo IN (610, 600020, 600030, 600040, 610010);
                ";

            // Deleting exactly the five CategoryNo values the INSERT below writes keeps a rerun
            // from leaving duplicates; any other categories of the shop are left alone.
            DB.Execute(DEL_QUERY, new DynamicParameters(new { ShopNo = shopNo }));

            // The rows form a small tree. 610 is a level-2 node under 6, and 610010 is a level-3
            // leaf under 610. 600020, 600030 and 600040 are level-3 leaves under 600, which this
            // method does not create.
            string QUERY = @"
                INSERT INTO `bralador_system_log_category` (`ShopNo`, `CategoryNo`, `CategoryName`, `ParentNo`, `CategoryLevel`, `IsExposure`, `IsSave`, `IsDelete`) VALUES
                    (@ShopNo, 610, '상품 설정', 6, 2, 1, 1, 0),
                    (@ShopNo, 600020, '상품입고', 600, 3, 1, 1, 0),
                    (@ShopNo, 600030, '상품반품', 600, 3, 1, 1, 0),
                    (@ShopNo, 600040, '상품손실', 600, 3, 1, 1, 0),
                    (@ShopNo, 610010, '상품삭제', 610, 3, 1, 1, 0)
                ;
            ";

            DB.Execute(QUERY, new DynamicParameters(new { ShopNo = shopNo }));
        }

        /// <summary>
        /// Changes the Hwnd column to BIGINT(20) UNSIGNED NOT NULL in seven log and usage tables,
        /// one table at a time. Each table is checked separately, so a missing column in one table
        /// does not stop the others.
        /// </summary>
        public static void Migration_2025092202(int shopNo)
        {
            var DB = new DbConnection();

            string CHECK_QUERY = @"SELECT COUNT(1) FROM INFORMATION_SCHEMA.COLUMNS 
                                WHERE TABLE_NAME = 'bralador_game_log' AND COLUMN_NAME = 'Hwnd'";

            int COUNT = DB.ExecuteScalarQuery<int>(CHECK_QUERY);

            // The MODIFY runs only when exactly one matching column row is found. A count of 0
            // means the column is absent and skips the table, and a count above 1 also skips it.
            if (COUNT == 1)
            {
                string ADD_QUERY = "ALTER TABLE bralador_game_log MODIFY COLUMN Hwnd BIGINT(20) UNSIGNED NOT NULL;";

                DB.Execute(ADD_QUERY);
            }

            // The same check-then-modify block repeats below for bralador_game_use_list, the two
            // paid-game tables and the three program tables. CHECK_QUERY and COUNT are reassigned
            // each time, and the local named ADD_QUERY holds a MODIFY, not an ADD.
            CHECK_QUERY = @"SELECT COUNT(1) FROM INFORMATION_SCHEMA.COLUMNS 
                                WHERE TABLE_NAME = 'bralador_game_use_list' AND COLUMN_NAME = 'Hwnd'";

            COUNT = DB.ExecuteScalarQuery<int>(CHECK_QUERY);

            if (COUNT == 1)
            {
                string ADD_QUERY = "ALTER TABLE bralador_game_use_list MODIFY COLUMN Hwnd BIGINT(20) UNSIGNED NOT NULL;";

                DB.Execute(ADD_QUERY);
            }

            CHECK_QUERY = @"SELECT COUNT(1) FROM INFORMATION_SCHEMA.COLUMNS 
                                WHERE TABLE_NAME = 'bralador_paid_game_calc_list' AND COLUMN_NAME = 'Hwnd'";

            COUNT = DB.ExecuteScalarQuery<int>(CHECK_QUERY);

            if (COUNT == 1)
            {
                string ADD_QUERY = "ALTER TABLE bralador_paid_game_calc_list MODIFY COLUMN Hwnd BIGINT(20) UNSIGNED NOT NULL;";

                DB.Execute(ADD_QUERY);
            }

            CHECK_QUERY = @"SELECT COUNT(1) FROM INFORMATION_SCHEMA.COLUMNS 
                                WHERE TABLE_NAME = 'bralador_paid_game_use_list' AND COLUMN_NAME = 'Hwnd'";

            COUNT = DB.ExecuteScalarQuery<int>(CHECK_QUERY);

            if (COUNT == 1)
            {
                string ADD_QUERY = "ALTER TABLE bralador_paid_game_use_list MODIFY COLUMN Hwnd BIGINT(20) UNSIGNED NOT NULL;";

                DB.Execute(ADD_QUERY);
            }

            CHECK_QUERY = @"SELECT COUNT(1) FROM INFORMATION_SCHEMA.COLUMNS 
                                WHERE TABLE_NAME = 'bralador_program_block_log' AND COLUMN_NAME = 'Hwnd'";

            COUNT = DB.ExecuteScalarQuery<int>(CHECK_QUERY);

            if (COUNT == 1)
            {
                string ADD_QUERY = "ALTER TABLE bralador_program_block_log MODIFY COLUMN Hwnd BIGINT(20) UNSIGNED NOT NULL;";

                DB.Execute(ADD_QUERY);
            }

            CHECK_QUERY = @"SELECT COUNT(1) FROM INFORMATION_SCHEMA.COLUMNS 
                                WHERE TABLE_NAME = 'bralador_program_use_info' AND COLUMN_NAME = 'Hwnd'";

            COUNT = DB.ExecuteScalarQuery<int>(CHECK_QUERY);

            if (COUNT == 1)
            {
                string ADD_QUERY = "ALTER TABLE bralador_program_use_info MODIFY COLUMN Hwnd BIGINT(20) UNSIGNED NOT NULL;";

                DB.Execute(ADD_QUERY);
            }

            CHECK_QUERY = @"SELECT COUNT(1) FROM INFORMATION_SCHEMA.COLUMNS 
                                WHERE TABLE_NAME = 'bralador_program_use_log' AND COLUMN_NAME = 'Hwnd'";

            COUNT = DB.ExecuteScalarQuery<int>(CHECK_QUERY);

            if (COUNT == 1)
            {
                string ADD_QUERY = "ALTER TABLE bralador_program_use_log MODIFY COLUMN Hwnd BIGINT(20) UNSIGNED NOT NULL;";

                DB.Execute(ADD_QUERY);
            }
        }

        /// <summary>
        /// Widens the Caption column of bralador_program_use_info and bralador_program_use_log to
        /// varchar(300) NOT NULL, modifying each table only where the column exists.
        /// </summary>
        public static void Migration_2025092201(int shopNo)
        {
            var DB = new DbConnection();

            string CHECK_QUERY = @"SELECT COUNT(1) FROM INFORMATION_SCHEMA.COLUMNS 
                                WHERE TABLE_NAME = 'bralador_program_use_info' AND COLUMN_NAME = 'Caption'";

            int COUNT = DB.ExecuteScalarQuery<int>(CHECK_QUERY);

            // 있으면 변경 
            if (COUNT == 1)
            {
                string ADD_QUERY = "ALTER TABLE bralador_program_use_info MODIFY COLUMN Caption varchar(300) NOT NULL;";

                DB.Execute(ADD_QUERY);
            }

            CHECK_QUERY = @"SELECT COUNT(1) FROM INFORMATION_SCHEMA.COLUMNS 
                                WHERE TABLE_NAME = 'bralador_program_use_log' AND COLUMN_NAME = 'Caption'";

            COUNT = DB.ExecuteScalarQuery<int>(CHECK_QUERY);

            // 있으면 변경 
            if (COUNT == 1)
            {
                string ADD_QUERY = "ALTER TABLE bralador_program_use_log MODIFY COLUMN Caption varchar(300) NOT NULL;";

                DB.Execute(ADD_QUERY);
            }
        }

        /// <summary>
        /// Sets the sound file for sound entry Idx 32 of the given shop; if the shop has no such
        /// row, the UPDATE touches nothing.
        /// </summary>
        public static void Migration_2025091905(int shopNo)
        {
            var DB = new DbConnection();

            // In the seed data written by Migration_2025080601, the Idx 32 row holds the
            // comma-joined pair 'C0032.wav,C0033.wav'; this UPDATE replaces that value with the
            // single name 'C0033.wav'.
            string QUERY = " UPDATE bralador_sound_info SET FilePath = 'C0033.wav' WHERE ShopNo = @ShopNo AND Idx = 32 ";

            DB.Execute(QUERY, new DynamicParameters(new { ShopNo = shopNo }));
        }

        /// <summary>
        /// Adds a Status column to bralador_sales_ticket_deduct_log, the table that
        /// Migration_2025081301 creates, when the column is missing.
        /// </summary>
        public static void Migration_2025091904(int shopNo)
        {
            var DB = new DbConnection();

            string CHECK_QUERY = @"SELECT COUNT(1) FROM INFORMATION_SCHEMA.COLUMNS 
                                WHERE TABLE_NAME = 'bralador_sales_ticket_deduct_log' AND COLUMN_NAME = 'Status'";

            int COUNT = DB.ExecuteScalarQuery<int>(CHECK_QUERY);

            // 없을때만 추가한다. 
            if (COUNT == 0)
            {
                // Because the column is NOT NULL with DEFAULT '1', MySQL fills every existing row
                // with 1 when the column is added, so old rows read as Status 1.
                string ADD_QUERY = "ALTER TABLE bralador_sales_ticket_deduct_log ADD COLUMN Status tinyint(4) NOT NULL DEFAULT '1';";

                DB.Execute(ADD_QUERY);

            }
        }

        /// <summary>
        /// Adds the composite index BRALADOR_GOODS_ORDER_LIST_IDX4 on (ShopNo, MemNo, GradeNo) to
        /// bralador_goods_order_list when the index does not exist yet.
        /// </summary>
        public static void Migration_2025091903(int shopNo)
        {
            var DB = new DbConnection();

            // INFORMATION_SCHEMA.STATISTICS has one row per indexed column. Once this three-column
            // index exists, the count is 3, not 1, which is why the test below is == 0 and not ==
            // 1. This lookup, unlike the column checks, is limited to schema bralador_db.
            string CHECK_QUERY = @"SELECT COUNT(1) FROM INFORMATION_SCHEMA.STATISTICS
                                WHERE TABLE_SCHEMA = 'bralador_db' AND TABLE_NAME = 'bralador_goods_order_list' AND INDEX_NAME = 'BRALADOR_GOODS_ORDER_LIST_IDX4'";

            int COUNT = DB.ExecuteScalarQuery<int>(CHECK_QUERY);

            // 없으면 추가
            if (COUNT == 0)
            {
                string ADD_QUERY = "ALTER TABLE bralador_goods_order_list ADD INDEX BRALADOR_GOODS_ORDER_LIST_IDX4 (ShopNo, MemNo, GradeNo);";

                DB.Execute(ADD_QUERY);

            }
        }

        /// <summary>
        /// Resets admin grade levels and grade-to-authority links for one shop. It sets the auth
        /// levels of grades 2 and 3, clears the affected authority codes and then inserts the
        /// intended set. The authority codes come from bralador_admin_authority, which
        /// Migration_2025091501 rewrites.
        /// </summary>
        public static void Migration_2025091902(int shopNo)
        {
            var DB = new DbConnection();

            // Grade 2 gets GradeAuthLevel 1 and grade 3 gets level 2; grades without a row for
            // this shop are untouched.
            string QUERY = " UPDATE bralador_admin_grade SET GradeAuthLevel = 1 WHERE ShopNo = @ShopNo AND GradeNo = 2 ";

            DB.Execute(QUERY, new DynamicParameters(new { ShopNo = shopNo }));

            QUERY = " UPDATE bralador_admin_grade SET GradeAuthLevel = 2 WHERE ShopNo = @ShopNo AND GradeNo = 3 ";

            DB.Execute(QUERY, new DynamicParameters(new { ShopNo = shopNo }));

            // Clear 
            QUERY = @"
                    DELETE FROM `bralador_admin_grade_authority`
                    WHERE ShopNo = @ShopNo 
                        AND AdminGradeNo = 1 
                        AND AuthorityCode IN ('M01-043','M01-044','M01-045','M03-025','M08-006','M08-007','M08-008','M01-002','M02-039','M07-043');
                ";

            // The delete list holds ten codes for grade 1, but the INSERT below gives grade 1 only
            // seven of them back. After this step, grade 1 has no link to M01-002, M02-039 or
            // M07-043, the same three codes Migration_2025091501 removes from the authority list.
            DB.Execute(QUERY, new DynamicParameters(new { ShopNo = shopNo }));

            QUERY = @"
                    DELETE FROM `bralador_admin_grade_authority`
                    WHERE ShopNo = @ShopNo 
                        AND AdminGradeNo IN (2, 3)
                        AND AuthorityCode IN ('M03-025');
                ";

            // Clearing M03-025 for grades 2 and 3 before the INSERT keeps a rerun from adding a
            // second link row for each of them.
            DB.Execute(QUERY, new DynamicParameters(new { ShopNo = shopNo }));
            
            // Nine link rows are inserted: seven codes for grade 1, plus M03-025 for grade 2 and
            // for grade 3.
            QUERY = @"
               INSERT INTO `bralador_admin_grade_authority` (`ShopNo`, `AdminGradeNo`, `AuthorityCode`) VALUES
                    (@ShopNo,1,'M01-043'),
                    (@ShopNo,1,'M01-044'),
                    (@ShopNo,1,'M01-045'),
                    (@ShopNo,1,'M03-025'),
                    (@ShopNo,1,'M08-006'),
                    (@ShopNo,1,'M08-007'),
                    (@ShopNo,1,'M08-008'),
                    (@ShopNo,2,'M03-025'),
                    (@ShopNo,3,'M03-025')
                ;
            ";

            DB.Execute(QUERY, new DynamicParameters(new { ShopNo = shopNo }));
        }

        /// <summary>
        /// Makes OrderIdx in bralador_goods_log nullable int(11), only when exactly one matching
        /// column row is found; existing values are kept.
        /// </summary>
        public static void Migration_2025091901(int shopNo)
        {
            var DB = new DbConnection();

            string CHECK_QUERY = @"SELECT COUNT(1) FROM INFORMATION_SCHEMA.COLUMNS 
                                WHERE TABLE_NAME = 'bralador_goods_log' AND COLUMN_NAME = 'OrderIdx'";

            int COUNT = DB.ExecuteScalarQuery<int>(CHECK_QUERY);

            // 있으면 변경 
            if (COUNT == 1)
            {
                string ADD_QUERY = "ALTER TABLE bralador_goods_log MODIFY COLUMN OrderIdx int(11) NULL;";

                DB.Execute(ADD_QUERY);
            }
        }

        /// <summary>
        /// Adds three nullable recipe columns to bralador_goods (a tinyint type, an int sequence
        /// number and a varchar(500) URL). Each column has its own check, so a partial earlier run
        /// only adds the columns still missing.
        /// </summary>
        public static void Migration_2025091801(int shopNo)
        {
            var DB = new DbConnection();

            // 있는지 체크
            string CHECK_QUERY = @"SELECT COUNT(1) FROM INFORMATION_SCHEMA.COLUMNS 
                                WHERE TABLE_NAME = 'bralador_goods' AND COLUMN_NAME = 'RecipeType'";

            int COUNT = DB.ExecuteScalarQuery<int>(CHECK_QUERY);

            // 없을때만 추가한다. 
            if (COUNT == 0)
            {
                string ADD_QUERY = "ALTER TABLE bralador_goods ADD COLUMN RecipeType tinyint(4) NULL;";

                DB.Execute(ADD_QUERY);
            }

            string CHECK_QUERY2 = @"SELECT COUNT(1) FROM INFORMATION_SCHEMA.COLUMNS 
                                WHERE TABLE_NAME = 'bralador_goods' AND COLUMN_NAME = 'RecipePcbangSeqno'";

            int COUNT2 = DB.ExecuteScalarQuery<int>(CHECK_QUERY2);

            // 없을때만 추가한다. 
            if (COUNT2 == 0)
            {
                string ADD_QUERY = "ALTER TABLE bralador_goods ADD COLUMN RecipePcbangSeqno INT(11) NULL;";

                DB.Execute(ADD_QUERY);
            }

            string CHECK_QUERY3 = @"SELECT COUNT(1) FROM INFORMATION_SCHEMA.COLUMNS 
                                WHERE TABLE_NAME = 'bralador_goods' AND COLUMN_NAME = 'RecipePcbangUrl'";

            int COUNT3 = DB.ExecuteScalarQuery<int>(CHECK_QUERY3);

            // 없을때만 추가한다. 
            if (COUNT3 == 0)
            {
                string ADD_QUERY = "ALTER TABLE bralador_goods ADD COLUMN RecipePcbangUrl varchar(500) NULL;";

                DB.Execute(ADD_QUERY);
            }
        }

        /// <summary>
        /// Adds a ServerTime datetime column, defaulting to CURRENT_TIMESTAMP(), to
        /// bralador_kiosk_safe_log and bralador_kiosk_withdraw_log, each only when absent. New rows
        /// inserted without a ServerTime value get the server's time at insert.
        /// </summary>
        public static void Migration_2025091701(int shopNo)
        {
            var DB = new DbConnection();

            string CHECK_QUERY = @"SELECT COUNT(1) FROM INFORMATION_SCHEMA.COLUMNS 
                                WHERE TABLE_NAME = 'bralador_kiosk_safe_log' AND COLUMN_NAME = 'ServerTime'";

            int COUNT = DB.ExecuteScalarQuery<int>(CHECK_QUERY);

            // 없을때만 추가한다. 
            if (COUNT == 0)
            {
                string ADD_QUERY = "ALTER TABLE bralador_kiosk_safe_log ADD COLUMN ServerTime datetime NULL DEFAULT CURRENT_TIMESTAMP();";

                DB.Execute(ADD_QUERY);
            }

            string CHECK_QUERY2 = @"SELECT COUNT(1) FROM INFORMATION_SCHEMA.COLUMNS 
                                WHERE TABLE_NAME = 'bralador_kiosk_withdraw_log' AND COLUMN_NAME = 'ServerTime'";

            int COUNT2 = DB.ExecuteScalarQuery<int>(CHECK_QUERY2);

            // 없을때만 추가한다. 
            if (COUNT2 == 0)
            {
                string ADD_QUERY = "ALTER TABLE bralador_kiosk_withdraw_log ADD COLUMN ServerTime datetime NULL DEFAULT CURRENT_TIMESTAMP();";

                DB.Execute(ADD_QUERY);
            }

        }

        /// <summary>
        /// Adds a nullable ModDate datetime column to bralador_sales_ticket when it is not there;
        /// existing rows get NULL.
        /// </summary>
        public static void Migration_2025091601(int shopNo)
        {
            var DB = new DbConnection();

            string CHECK_QUERY = @"SELECT COUNT(1) FROM INFORMATION_SCHEMA.COLUMNS 
                                WHERE TABLE_NAME = 'bralador_sales_ticket' AND COLUMN_NAME = 'ModDate'";

            int COUNT = DB.ExecuteScalarQuery<int>(CHECK_QUERY);

            // 없을때만 추가한다. 
            if (COUNT == 0)
            {
                string ADD_QUERY = "ALTER TABLE bralador_sales_ticket ADD COLUMN ModDate datetime NULL DEFAULT NULL;";

                DB.Execute(ADD_QUERY);
            }
        }

        /// <summary>
        /// Removes quick-menu entries 97 and 50 for one shop. A second run finds nothing to delete
        /// and changes no rows.
        /// </summary>
        public static void Migration_2025091503(int shopNo)
        {
            var DB = new DbConnection();

            string DEL_QUERY = @"
                    DELETE FROM `bralador_quickmenu`
                    WHERE ShopNo = @ShopNo AND MenuSeq IN (97, 50);
                ";

            DB.Execute(DEL_QUERY, new DynamicParameters(new { ShopNo = shopNo }));
        }

        /// <summary>
        /// Adds quick-menu entry 110 for the shop only when the shop has no row with that MenuSeq,
        /// so reruns do not duplicate it.
        /// </summary>
        public static void Migration_2025091502(int shopNo)
        {
            var DB = new DbConnection();

            // COUNT(0) counts rows just as COUNT(1) does, because the literal is never NULL; this
            // count is per shop through the @ShopNo parameter.
            string CHECK_QUERY = "SELECT COUNT(0) FROM bralador_quickmenu WHERE ShopNo = @ShopNo AND MenuSeq = 110";

            var COUNT = DB.ExecuteScalarQuery<int>(CHECK_QUERY, new DynamicParameters(new { ShopNo = shopNo }));

            // 데이터가 없을때만 추가
            if (COUNT == 0)
            {
                // The CHECK_QUERY variable is reused to hold the INSERT. The new entry sits at
                // Depth 2 under ParentSeq 1, with IsUse 0 and an empty ShortKey and LinkUrl.
                CHECK_QUERY = @"
                    INSERT INTO `bralador_quickmenu` (`ShopNo`, `MenuSeq`, `Depth`, `ParentSeq`, `MenuName`, `IsFavorite`, `ShortKey`, `LinkUrl`, `IsUse`, `OrderBy`) VALUES
	                (@ShopNo,110,2,1,'관리자변경',0,'','',0,0);
                ";

                DB.Execute(CHECK_QUERY, new DynamicParameters(new { ShopNo = shopNo }));

            }
        }

        /// <summary>
        /// Rewrites entries in bralador_admin_authority, which these queries treat as a table
        /// shared by all shops (no ShopNo column is used). The step deletes and reinserts seven
        /// codes, deletes three more codes and renames the KindName of M06-027.
        /// </summary>
        public static void Migration_2025091501(int shopNo)
        {
            var DB = new DbConnection();

            // 기존 권한 삭제
            string DEL_QUERY = @"
                    DELETE FROM `bralador_admin_authority`
                    WHERE `Code` in ('M01-043','M01-044','M01-045','M03-025','M08-006','M08-007','M08-008');
            ";

            // Deleting the seven codes before the INSERT below makes the step rerunnable without
            // duplicate-key errors or duplicate rows for those codes.
            DB.Execute(DEL_QUERY);

            string INIT_QUERY = @"
                INSERT INTO `bralador_admin_authority` (`Code`, `Kind`, `KindName`, `Detail`) VALUES
                    ('M01-043','메인','외상판매','손님PC에 외상으로 결제할 수 있습니다.'),
                    ('M01-044','메인','시스템로그 항목설정','하단 시스템로그의 항목설정을 할 수 있습니다.'),
                    ('M01-045','메인','주문취소','주문 취소를 할 수 있습니다.'),
                    ('M03-025','회원','대기손님 등록','대기손님을 등록할 수 있습니다.'),
                    ('M08-006','결제','결제취소 - 대기 중인 요금제,상품','대기 중인 요금제를 결제취소 할 수 있습니다.'),
                    ('M08-007','결제','결제취소 - 사용 중인 요금제, 상품','사용 중인 요금제를 결제취소 할 수 있습니다.'),
                    ('M08-008','결제','결제취소 - 사용 완료된 요금제, 상품','사용 완료된 요금제를 결제취소 할 수 있습니다.')
                ;
            ";

            DB.Execute(INIT_QUERY);

            // M01-002, M02-039 and M07-043 are removed and not reinserted; Migration_2025091902
            // removes the same codes from grade 1's links in bralador_admin_grade_authority.
            DEL_QUERY = @"
                    DELETE FROM `bralador_admin_authority`
                    WHERE `Code` in ('M01-002','M02-039','M07-043');
            ";

            DB.Execute(DEL_QUERY);

            // DEL_QUERY is reused here for an UPDATE, not a delete; it changes only the KindName
            // of the single code M06-027.
            DEL_QUERY = @"
                    UPDATE `bralador_admin_authority`
                    SET KindName = '엑셀 다운로드'
                    WHERE Code = 'M06-027'
            ";

            DB.Execute(DEL_QUERY);
        }

        /// <summary>
        /// Adds the index BRALADOR_PAYMENT_DETAIL_IDX2 on (ShopNo, Tid, MerchantOrderId) to
        /// bralador_payment_detail when it is missing. The STATISTICS count is 3 once the index
        /// exists, so only 0 leads to the ALTER.
        /// </summary>
        public static void Migration_2025090901(int shopNo)
        {
            var DB = new DbConnection();

            string CHECK_QUERY = @"SELECT COUNT(1) FROM INFORMATION_SCHEMA.STATISTICS
                                WHERE TABLE_SCHEMA = 'bralador_db' AND TABLE_NAME = 'bralador_payment_detail' AND INDEX_NAME = 'BRALADOR_PAYMENT_DETAIL_IDX2'";

            int COUNT = DB.ExecuteScalarQuery<int>(CHECK_QUERY);

            if (COUNT == 0)
            {
                string ADD_QUERY = "ALTER TABLE bralador_payment_detail ADD INDEX BRALADOR_PAYMENT_DETAIL_IDX2 (ShopNo, Tid, MerchantOrderId);";

                DB.Execute(ADD_QUERY);
            }
        }

        /// <summary>
        /// Adds RepayType TINYINT NOT NULL DEFAULT '0' to bralador_discharge when absent; existing
        /// rows receive 0.
        /// </summary>
        public static void Migration_2025090301(int shopNo)
        {
            var DB = new DbConnection();

            string CHECK_QUERY = @"SELECT COUNT(1) FROM INFORMATION_SCHEMA.COLUMNS 
                                WHERE TABLE_NAME = 'bralador_discharge' AND COLUMN_NAME = 'RepayType'";

            int COUNT = DB.ExecuteScalarQuery<int>(CHECK_QUERY);

            if (COUNT == 0)
            {
                string ADD_QUERY = "ALTER TABLE bralador_discharge ADD COLUMN RepayType TINYINT(4) NOT NULL DEFAULT '0';";

                DB.Execute(ADD_QUERY);
            }
        }

        /// <summary>
        /// Adds a nullable CancelReason VARCHAR(255) column to bralador_system_log when the column
        /// is not found.
        /// </summary>
        public static void Migration_2025080501(int shopNo)
        {
            var DB = new DbConnection();

            string CHECK_QUERY = @"SELECT COUNT(1) FROM INFORMATION_SCHEMA.COLUMNS 
                                WHERE TABLE_NAME = 'bralador_system_log' AND COLUMN_NAME = 'CancelReason'";

            int COUNT = DB.ExecuteScalarQuery<int>(CHECK_QUERY);

            // 없을때만 추가한다. 
            if (COUNT == 0)
            {
                string ADD_QUERY = "ALTER TABLE bralador_system_log ADD COLUMN CancelReason VARCHAR(255) NULL DEFAULT NULL;";

                DB.Execute(ADD_QUERY);
            }
        }

        /// <summary>
        /// Replaces the entire contents of bralador_sound_info with a fixed set of 59 rows, all
        /// with ShopNo 1. Rows of every shop are removed first, since the DELETE has no WHERE
        /// clause.
        /// </summary>
        public static void Migration_2025080601(int shopNo)
        {
            var DB = new DbConnection();

            // SeqNo values are given explicitly (1 to 59). Because the DELETE runs first in the
            // same batch, reinserting the same SeqNo values does not collide with old rows.
            // PositionType is 0 for Idx 1 to 44 and 1 for Idx 45 to 59.
            string QUERY = @"
                                DELETE FROM `bralador_sound_info`;
								INSERT INTO `bralador_sound_info` (`SeqNo`, `ShopNo`, `Idx`, `PositionType`, `Sound`, `sKey`, `FilePath`, `IsUse`, `IsDelete`, `OrderBy`) VALUES
									(1, 1, 1, 0, '피카AI 로그인', 'LOGIN', 'C0001.wav', 1, 0, 1),
									(2, 1, 2, 0, '피카AI 시작', 'START', 'C0046.wav', 1, 0, 2),
									(3, 1, 3, 0, '피카AI 종료', 'END', 'C0047.wav', 1, 0, 3),
									(4, 1, 4, 0, '서비스시간 지급', 'ADD_SERVICE_TIME', 'C0002.wav', 0, 0, 4),
									(5, 1, 5, 0, '비회원 로그인', 'PC_START_GUEST', 'C0003.wav', 1, 0, 5),
									(6, 1, 6, 0, '회원 로그인', 'PC_START_MEM', 'C0004.wav', 1, 0, 6),
									(7, 1, 7, 0, '매장 회원가입', 'REGIST', 'C0005.wav', 1, 0, 7),
									(8, 1, 8, 0, '피카플레이 회원 연동', 'LORNEVIA_LINKAGE', 'C0006.wav', 1, 0, 8),
									(9, 1, 9, 0, '무료 사용', 'PC_START_FREE', 'C0008.wav', 1, 0, 9),
									(10, 1, 10, 0, '관리자 로그인', 'PC_START_ADMIN', 'C0009.wav', 0, 0, 10),
									(11, 1, 11, 0, '관리자 종료', 'PC_END_ADMIN', 'C0010.wav', 0, 0, 11),
									(12, 1, 12, 0, '손님PC 재시작', 'PC_RESTART', 'C0011.wav', 0, 0, 12),
									(13, 1, 13, 0, '손님 문의', 'ASK', 'C0012.wav', 0, 0, 13),
									(14, 1, 14, 0, '손님 일시정지', 'PCPAUSE', 'C0013.wav', 0, 0, 14),
									(15, 1, 15, 0, '손님 화면잠금', 'SCREEN_LOCK', 'C0014.wav', 0, 0, 15),
									(16, 1, 16, 0, '손님PC 이용종료 ', 'PC_CALC', 'C0015.wav', 1, 0, 16),
									(17, 1, 17, 0, '손님PC 프로그램 차단', 'BLOCK_PROGRAME', 'C0016.wav', 0, 0, 17),
									(18, 1, 18, 0, '손님PC 유료게임 실행', 'PAID_GAME_START', 'C0017.wav', 0, 0, 18),
									(19, 1, 19, 0, '손님PC 유료게임 중복 실행', 'PAID_GAME_START2', 'C0018.wav', 0, 0, 19),
									(20, 1, 20, 0, '손님PC 유료게임 종료 ', 'PAID_GAME_END', 'C0019.wav', 0, 0, 20),
									(21, 1, 21, 0, '손님 이용종료 3분전', 'USAGE_END_3MIN', 'C0020.wav', 0, 0, 21),
									(22, 1, 22, 0, '손님 이용종료 5분전', 'USAGE_END_5MIN', 'C0021.wav', 0, 0, 22),
									(23, 1, 23, 0, '손님 이용종료 후 대기시간 (3분)', 'USAGE_END_WAIT_3MIN', 'C0048.wav', 0, 0, 23),
									(24, 1, 24, 0, '손님 이용종료 후 대기시간 (2분)', 'USAGE_END_WAIT_2MIN', 'C0049.wav', 0, 0, 24),
									(25, 1, 25, 0, '손님 이용종료 후 대기시간 (1분)', 'USAGE_END_WAIT_1MIN', 'C0050.wav', 0, 0, 25),
									(26, 1, 26, 0, '손님 자리 이동 ', 'MOVE_PC', 'C0026.wav', 0, 0, 26),
									(27, 1, 27, 0, '손님 결제 요청 ', 'PAYMENT_REQUEST', 'C0027.wav', 0, 0, 27),
									(28, 1, 28, 0, '손님 요금제 추가 구매', 'CLIENT_TICKET_PAY', 'C0028.wav', 0, 0, 28),
									(29, 1, 29, 0, '손님PC 상품주문', 'CLIENT_ORDER_GOODS', 'C0029.wav', 1, 0, 29),
									(30, 1, 30, 0, '선불기기 상품주문 ', 'KIOSK_ORDER_GOODS', 'C0030.wav', 1, 0, 30),
									(31, 1, 31, 0, '카운터 상품판매', 'COUNTER_SALE_GOODS', 'C0031.wav', 0, 0, 31),
									(32, 1, 32, 0, '상품 주문 30분경과 ', 'ORDER_GOODS_30MIN', 'C0032.wav,C0033.wav', 0, 0, 32),
									(33, 1, 33, 0, '손님 이용시간 종료 30분전 (유료게임 차감)', 'USAGE_END_30MIN', 'C0034.wav', 0, 0, 33),
									(34, 1, 34, 0, '손님 이용시간 종료 10분전 (유료게임 차감)', 'USAGE_END_10MIN', 'C0035.wav', 0, 0, 34),
									(35, 1, 35, 0, '미성년자 출입제한 10분전', 'MINOR_LIMIT_10MIN', 'C0036.wav', 1, 0, 35),
									(36, 1, 36, 0, '미성년자 출입제한 5분전', 'MINOR_LIMIT_5MIN', 'C0037.wav', 1, 0, 36),
									(37, 1, 37, 0, '미성년자 출입제한 3분전', 'MINOR_LIMIT_3MIN', 'C0038.wav', 1, 0, 37),
									(38, 1, 38, 0, '비회원 출입제한 5분전', 'GUEST_LIMIT_5MIN', 'C0044.wav', 0, 0, 38),
									(39, 1, 39, 0, '비회원 출입제한 3분전', 'GUEST_LIMIT_3MIN', 'C0045.wav', 0, 0, 39),
									(40, 1, 40, 0, '미성년자 제한시간에 단골손님만 로그인 가능한 시간 5분전', 'MINOR_LIMIT_REGULAR_ONLY_LOGIN_5MIN', 'C0039.wav', 0, 0, 40),
									(41, 1, 41, 0, '미성년자 제한시간에 단골손님만 로그인 가능한 시간 3분전', 'MINOR_LIMIT_REGULAR_ONLY_LOGIN_3MIN', 'C0040.wav', 0, 0, 41),
									(42, 1, 42, 0, '비회원 제한시간에 단골손님만 로그인 가능한 시간 5분전', 'GUEST_LIMIT_REGULAR_ONLY_LOGIN_5MIN', 'C0041.wav', 0, 0, 42),
									(43, 1, 43, 0, '비회원 제한시간에 단골손님만 로그인 가능한 시간 3분전', 'GUEST_LIMIT_REGULAR_ONLY_LOGIN_3MIN', 'C0042.wav', 0, 0, 43),
									(44, 1, 44, 0, '연소자 출입 제한 시간 5분전', 'YOUTH_LIMIT_5MIN', 'C0043.wav', 0, 0, 44),
									(45, 1, 45, 1, '손님 사용시작', 'CLIENT_START', 'P0001.wav', 1, 0, 45),
									(46, 1, 46, 1, '손님 이용종료 3분전 알림', 'CLIENT_USAGE_END_3MIN', 'P0002.wav', 0, 0, 46),
									(47, 1, 47, 1, '손님 이용종료 5분전 알림', 'CLIENT_USAGE_END_5MIN', 'P0003.wav', 0, 0, 47),
									(48, 1, 48, 1, '손님 이용종료', 'CLIENT_USAGE_END', 'P0004.wav', 1, 0, 48),
									(49, 1, 49, 1, '손님 이용종료 후 대기시간 3분전 알림', 'CLIENT_USAGE_END_WAIT_3MIN', 'P0005.wav', 0, 0, 49),
									(50, 1, 50, 1, '손님 이용종료 후 대기시간 2분전 알림', 'CLIENT_USAGE_END_WAIT_2MIN', 'P0016.wav', 0, 0, 50),
									(51, 1, 51, 1, '손님 이용종료 후 대기시간 1분전 알림', 'CLIENT_USAGE_END_WAIT_1MIN', 'P0015.wav', 0, 0, 51),
									(52, 1, 52, 1, '손님 이용시간 종료 30분전(유료게임 차감)', 'CLIENT_USAGE_END_30MIN', 'P0007.wav', 0, 0, 52),
									(53, 1, 53, 1, '손님 이용시간 종료 10분전(유료게임 차감)', 'CLIENT_USAGE_END_10MIN', 'P0008.wav', 0, 0, 53),
									(54, 1, 54, 1, '문의 답변 알림', 'CLIENT_MESSAGE', 'P0009.wav', 0, 0, 54),
									(55, 1, 55, 1, '서비스시간 지급', 'CLIENT_ADD_SERVICE_TIME', 'P0010.wav', 0, 0, 55),
									(56, 1, 56, 1, '자동 종료 10분전 알림 (미성년자 출입제한)', 'CLIENT_MINOR_LIMIT_10MIN', 'P0011.wav', 0, 0, 56),
									(57, 1, 57, 1, '자동 종료 5분전 알림 (미성년자 출입제한)', 'CLIENT_MINOR_LIMIT_5MIN', 'P0012.wav', 1, 0, 57),
									(58, 1, 58, 1, '자동 종료 3분전 알림 (미성년자 출입제한)', 'CLIENT_MINOR_LIMIT_3MIN', 'P0013.wav', 1, 0, 58),
									(59, 1, 59, 1, '자동 종료 알림 (미성년자 출입제한)', 'CLIENT_MINOR_LIMIT', 'P0014.wav', 1, 0, 59);
                            ";

            // The DELETE and the INSERT are sent together as one multi-statement string in a
            // single Execute call.
            DB.Execute(QUERY);
        }

        /// <summary>
        /// Adds ShopType TINYINT NULL DEFAULT '1' to bralador_nstore when missing; existing rows
        /// get 1.
        /// </summary>
        public static void Migration_2025080701(int shopNo)
        {
            var DB = new DbConnection();

            // 있는지 체크
            string CHECK_QUERY = @"SELECT COUNT(1) FROM INFORMATION_SCHEMA.COLUMNS 
                                WHERE TABLE_NAME = 'bralador_nstore' AND COLUMN_NAME = 'ShopType'";

            int COUNT = DB.ExecuteScalarQuery<int>(CHECK_QUERY);

            // 없을때만 추가한다. 
            if (COUNT == 0)
            {
                string ADD_QUERY = "ALTER TABLE bralador_nstore ADD COLUMN ShopType TINYINT(4) NULL DEFAULT '1';";

                DB.Execute(ADD_QUERY);
            }
        }


        /// <summary>
        /// Creates bralador_check_list only when INFORMATION_SCHEMA.TABLES shows no table of that
        /// name in schema bralador_db.
        /// </summary>
        public static void Migration_2025080702(int shopNo)
        {
            var DB = new DbConnection();

            string CHECK_QUERY = @"SELECT COUNT(1) FROM INFORMATION_SCHEMA.TABLES
                                WHERE TABLE_SCHEMA = 'bralador_db' AND TABLE_NAME = 'bralador_check_list'";

            int COUNT = DB.ExecuteScalarQuery<int>(CHECK_QUERY);

            if (COUNT == 0)
            {
                // CREATE TABLE IF NOT EXISTS is a second guard, so the statement does not fail
                // even when the schema check and the actual schema disagree. The table is keyed by
                // an auto-increment SeqNo and indexed on (ShopNo, CheckDate).
                string QUERY = @"
                                CREATE TABLE IF NOT EXISTS `bralador_check_list` (
                                  `SeqNo` int(11) NOT NULL AUTO_INCREMENT,
                                  `ShopNo` int(11) NOT NULL,
                                  `Title` varchar(255) DEFAULT NULL,
                                  `CheckDate` DATE NOT NULL ,
                                  `CheckTime` varchar(5) DEFAULT NULL,
                                  `CheckAdmin` varchar(100) DEFAULT NULL ,
                                  `Status` TINYINT(4) NOT NULL DEFAULT '0' ,
                                  `IsDelete` TINYINT(4) NOT NULL DEFAULT '0' ,
                                  `RegDate` DATETIME NOT NULL ,
                                  `RegAdmin` varchar(100) DEFAULT NULL ,
                                  PRIMARY KEY (`SeqNo`),
                                  KEY `BRALADOR_CHECK_LIST_IDX1` (`ShopNo`,`CheckDate`)
                                ) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;
                            ";

                DB.Execute(QUERY);


            }
        }

        /// <summary>
        /// Adds LastGradeGoodsMoney INT DEFAULT NULL to bralador_member when absent;
        /// Migration_2025082202 repeats this check and then widens the column.
        /// </summary>
        public static void Migration_2025080703(int shopNo)
        {
            var DB = new DbConnection();

            string CHECK_QUERY = @"SELECT COUNT(1) FROM INFORMATION_SCHEMA.COLUMNS 
                                WHERE TABLE_NAME = 'bralador_member' AND COLUMN_NAME = 'LastGradeGoodsMoney'";

            int COUNT = DB.ExecuteScalarQuery<int>(CHECK_QUERY);

            // 없을때만 추가한다. 
            if (COUNT == 0)
            {
                string ADD_QUERY = "ALTER TABLE bralador_member ADD COLUMN LastGradeGoodsMoney INT(11) DEFAULT NULL;";

                DB.Execute(ADD_QUERY);
            }
        }

        /// <summary>
        /// Creates bralador_member_join_count with an unsigned bigint auto-increment key and an
        /// index on (ShopNo, JoinDate), only when the table is missing.
        /// </summary>
        public static void Migration_2025080801(int shopNo)
        {
            var DB = new DbConnection();

            string CHECK_QUERY = @"SELECT COUNT(1) FROM INFORMATION_SCHEMA.TABLES
                                WHERE TABLE_SCHEMA = 'bralador_db' AND TABLE_NAME = 'bralador_member_join_count'";

            int COUNT = DB.ExecuteScalarQuery<int>(CHECK_QUERY);

            if (COUNT == 0)
            {
                string QUERY = @"
                                CREATE TABLE IF NOT EXISTS `bralador_member_join_count` (
                                  `SeqNo` bigint(20) unsigned NOT NULL AUTO_INCREMENT,
                                  `ShopNo` int(11) NOT NULL,
                                  `JoinDate` DATE NOT NULL ,
                                  `JoinCount` int(11) NOT NULL DEFAULT '0' ,
                                  `RegDate` DATETIME NOT NULL ,
                                  `SendYN` TINYINT(4) NOT NULL DEFAULT '0' ,
                                  PRIMARY KEY (`SeqNo`),
                                  KEY `BRALADOR_MEMBER_JOIN_COUNT_IDX1` (`ShopNo`,`JoinDate`)
                                ) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;
                            ";

                DB.Execute(QUERY);
            }
        }

        /// <summary>
        /// Creates a small bralador_report_log_fc table (SeqNo, ShopNo, SendYN, TmpIdx) only when
        /// none exists. Migration_2025082003 drops this table and recreates it with a much larger
        /// column set.
        /// </summary>
        public static void Migration_2025080802(int shopNo)
        {
            var DB = new DbConnection();

            string CHECK_QUERY = @"SELECT COUNT(1) FROM INFORMATION_SCHEMA.TABLES
                                WHERE TABLE_SCHEMA = 'bralador_db' AND TABLE_NAME = 'bralador_report_log_fc'";

            int COUNT = DB.ExecuteScalarQuery<int>(CHECK_QUERY);

            if (COUNT == 0)
            {
                string QUERY = @"
                                CREATE TABLE IF NOT EXISTS `bralador_report_log_fc` (
                                  `SeqNo` bigint(20) unsigned NOT NULL,
                                  `ShopNo` int(11) NOT NULL,
                                  `SendYN` TINYINT(4) NOT NULL DEFAULT '0' ,
                                  `TmpIdx` bigint(20) unsigned NOT NULL DEFAULT '0',
                                  PRIMARY KEY (`SeqNo`),
                                  KEY `BRALADOR_REPORT_LOG_FC_IDX1` (`ShopNo`,`SendYN`,`TmpIdx`)
                                ) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;
                            ";

                DB.Execute(QUERY);

            }
        }

        /// <summary>
        /// Drops bralador_pcbang_time_limit and builds it again with two seed rows for ShopNo 1;
        /// any rows it held before are lost on every run.
        /// </summary>
        public static void Migration_2025081101(int shopNo)
        {
            var DB = new DbConnection();

            // StartDate and EndDate are char(8), which fits the eight characters of a value such
            // as '22:00:00' exactly. The seed rows set Type 1 and Type 2 with IsUse 0.
            string QUERY = @"
                            DROP TABLE IF EXISTS `bralador_pcbang_time_limit`;
                            CREATE TABLE IF NOT EXISTS `bralador_pcbang_time_limit` (
                              `SeqNo` int(11) NOT NULL AUTO_INCREMENT,
                              `ShopNo` int(11) NOT NULL,
                              `Type` tinyint(4) NOT NULL ,
                              `IsUse` tinyint(4) NOT NULL ,
                              `StartDate` char(8) NOT NULL ,
                              `EndDate` char(8) NOT NULL ,
                              PRIMARY KEY (`SeqNo`),
                              KEY `BRALADOR_PCBANG_TIME_LIMIT_IDX1` (`ShopNo`,`Type`)
                            ) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci; 
                            INSERT INTO BRALADOR_PCBANG_TIME_LIMIT (ShopNo, Type, IsUse, StartDate, EndDate) VALUES
	                            (1, 1, 0, '22:00:00', '09:00:00'),
	                            (1, 2, 0, '20:00:00', '08:00:00');
                        ";

            DB.Execute(QUERY);
                            
        }

        /// <summary>
        /// Ensures bralador_db_manager exists with one seed row, then ensures it has a BackUpDate
        /// column. The table has no primary key, so the seed row is inserted only in the same
        /// branch that creates the table.
        /// </summary>
        public static void Migration_2025081102(int shopNo)
        {
            var DB = new DbConnection();

            string CHECK_QUERY = @"SELECT COUNT(1) FROM INFORMATION_SCHEMA.TABLES
                                WHERE TABLE_SCHEMA = 'bralador_db' AND TABLE_NAME = 'bralador_db_manager'";

            int COUNT = DB.ExecuteScalarQuery<int>(CHECK_QUERY);

            if (COUNT == 0)
            {
                // In this verbatim C# string, the four backslashes reach MySQL unchanged. Under
                // MySQL's default backslash escaping, each pair becomes one character, so the
                // stored BackUpPath is C: followed by two backslashes.
                string QUERY = @"
                                CREATE TABLE IF NOT EXISTS `bralador_db_manager` (
                                  `AutoBackUp` tinyint(4) NOT NULL ,
                                  `BackUpPath` varchar(255) NOT NULL ,
                                  `BackUpTerm` int(11) NOT NULL ,
                                  `BackUpDel` int(11) NOT NULL ,
                                  `AutoEndBackUp` tinyint(4) NOT NULL ,
                                  `DoubleAutoBackUp` tinyint(4) NOT NULL ,
                                  `DoubleBackUpPath` varchar(255) DEFAULT NULL ,
                                  `BackUpDate` datetime DEFAULT NULL ,
                                  `RegDate` datetime DEFAULT NULL ,
                                  `RegAdmin` varchar(100) DEFAULT NULL 
                                ) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;
                                INSERT INTO `bralador_db_manager` (`AutoBackUp`, `BackUpPath`, `BackUpTerm`, `BackUpDel`, `AutoEndBackUp`, `DoubleAutoBackUp`, `DoubleBackUpPath`, `RegDate`, `RegAdmin`) VALUES
	                                (1, 'C:\\\\', 2, 2, 0, 0, NULL, NULL, NULL);
                            ";

                DB.Execute(QUERY);
            }

            // When the table was just created above, BackUpDate is already part of it and the
            // count is 1. The ALTER below matters only for a table that existed earlier without
            // that column.
            string CHECK_QUERY2 = @"SELECT COUNT(1) FROM INFORMATION_SCHEMA.COLUMNS 
                                WHERE TABLE_NAME = 'bralador_db_manager' AND COLUMN_NAME = 'BackUpDate'";

            int COUNT2 = DB.ExecuteScalarQuery<int>(CHECK_QUERY2);

            // 없을때만 추가한다. 
            if (COUNT2 == 0)
            {
                string ADD_QUERY = "ALTER TABLE bralador_db_manager ADD COLUMN BackUpDate datetime NULL DEFAULT NULL;";

                DB.Execute(ADD_QUERY);
            }
        }

        /// <summary>
        /// Adds IsRegNoti tinyint NOT NULL DEFAULT 0 to bralador_check_list when missing, giving
        /// existing checklist rows 0.
        /// </summary>
        public static void Migration_2025081201(int shopNo)
        {
            var DB = new DbConnection();

            string CHECK_QUERY = @"SELECT COUNT(1) FROM INFORMATION_SCHEMA.COLUMNS 
                                WHERE TABLE_NAME = 'bralador_check_list' AND COLUMN_NAME = 'IsRegNoti'";

            int COUNT = DB.ExecuteScalarQuery<int>(CHECK_QUERY);

            // 없을때만 추가한다. 
            if (COUNT == 0)
            {
                string ADD_QUERY = "ALTER TABLE bralador_check_list ADD COLUMN IsRegNoti tinyint NOT NULL DEFAULT 0;";

                DB.Execute(ADD_QUERY);
            }
        }

        /// <summary>
        /// Creates bralador_sales_ticket_deduct_log with indexes on (ShopNo, TicketKey), (ShopNo,
        /// VisitKey) and (ShopNo, Oid), only when the table is absent from bralador_db.
        /// </summary>
        public static void Migration_2025081301(int shopNo)
        {
            var DB = new DbConnection();

            string CHECK_QUERY = @"SELECT COUNT(1) FROM INFORMATION_SCHEMA.TABLES
                                WHERE TABLE_SCHEMA = 'bralador_db' AND TABLE_NAME = 'bralador_sales_ticket_deduct_log'";

            int COUNT = DB.ExecuteScalarQuery<int>(CHECK_QUERY);

            if (COUNT == 0)
            {
                string QUERY = @"
                                CREATE TABLE `bralador_sales_ticket_deduct_log` (
	                                `SeqNo` BIGINT(20) UNSIGNED NOT NULL AUTO_INCREMENT ,
	                                `ShopNo` INT(11) NOT NULL,
	                                `TicketKey` VARCHAR(20) NOT NULL,
	                                `TicketNo` INT(10) NOT NULL,
	                                `TicketName` VARCHAR(100) NOT NULL,
	                                `VisitKey` VARCHAR(20) NULL DEFAULT NULL,
	                                `PcNo` INT(11) NOT NULL,
	                                `MemNo` INT(11) NULL DEFAULT NULL,
	                                `MemName` VARCHAR(50) NULL DEFAULT NULL,
	                                `MemSex` INT(11) NULL DEFAULT NULL,
	                                `MemAge` INT(11) NULL DEFAULT NULL,
	                                `GradeNo` INT(11) NULL DEFAULT NULL,
	                                `GradeName` VARCHAR(30) NULL DEFAULT NULL,
	                                `Oid` VARCHAR(64) NULL DEFAULT NULL,
	                                `TicketPayTime` INT(11) NULL DEFAULT '0',
	                                `RegDate` DATETIME NOT NULL,
	                                PRIMARY KEY (`SeqNo`),
	                                KEY `BRALADOR_SALES_TICKET_DEDUCT_LOG_IDX1` (`ShopNo`, `TicketKey`),
	                                KEY `BRALADOR_SALES_TICKET_DEDUCT_LOG_IDX2` (`ShopNo`, `VisitKey`),
	                                KEY `BRALADOR_SALES_TICKET_DEDUCT_LOG_IDX3` (`ShopNo`, `Oid`)
                                ) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE='utf8mb4_general_ci';
                            ";

                DB.Execute(QUERY);
            }
        }

        /// <summary>
        /// Adds GradeUseMoney and GradeGoodsMoney, both INT NOT NULL DEFAULT 0, to
        /// bralador_member_grade_log, each with its own existence check.
        /// </summary>
        public static void Migration_2025081801(int shopNo)
        {
            var DB = new DbConnection();

            string CHECK_QUERY = @"SELECT COUNT(1) FROM INFORMATION_SCHEMA.COLUMNS 
                                WHERE TABLE_NAME = 'bralador_member_grade_log' AND COLUMN_NAME = 'GradeUseMoney'";

            int COUNT = DB.ExecuteScalarQuery<int>(CHECK_QUERY);

            // 없을때만 추가한다. 
            if (COUNT == 0)
            {
                string ADD_QUERY = "ALTER TABLE bralador_member_grade_log ADD COLUMN GradeUseMoney INT(11) NOT NULL DEFAULT 0;";

                DB.Execute(ADD_QUERY);
            }

            // CHECK_QUERY and COUNT are reassigned for the second column, so the second decision
            // depends only on the second lookup.
            CHECK_QUERY = @"SELECT COUNT(1) FROM INFORMATION_SCHEMA.COLUMNS 
                                WHERE TABLE_NAME = 'bralador_member_grade_log' AND COLUMN_NAME = 'GradeGoodsMoney'";

            COUNT = DB.ExecuteScalarQuery<int>(CHECK_QUERY);

            // 없을때만 추가한다. 
            if (COUNT == 0)
            {
                string ADD_QUERY = "ALTER TABLE bralador_member_grade_log ADD COLUMN GradeGoodsMoney INT(11) NOT NULL DEFAULT 0;";

                DB.Execute(ADD_QUERY);
            }
        }

        /// <summary>
        /// Adds a MoveRequest JSON column to bralador_system_log when it does not exist; the column
        /// has no default, so existing rows hold NULL.
        /// </summary>
        public static void Migration_2025081901(int shopNo)
        {
            var DB = new DbConnection();

            string CHECK_QUERY = @"SELECT COUNT(1) FROM INFORMATION_SCHEMA.COLUMNS 
                                WHERE TABLE_NAME = 'bralador_system_log' AND COLUMN_NAME = 'MoveRequest'";

            int COUNT = DB.ExecuteScalarQuery<int>(CHECK_QUERY);

            // 없을때만 추가한다. 
            if (COUNT == 0)
            {
                string ADD_QUERY = "ALTER TABLE bralador_system_log ADD COLUMN MoveRequest JSON;";

                DB.Execute(ADD_QUERY);
            }
        }

        /// <summary>
        /// Ensures the shop has a config row with ConfigType 9, Kind 900 and sKey
        /// FcGoodsRankInfoPatchDate, starting with an empty sValue.
        /// </summary>
        public static void Migration_2025082001(int shopNo)
        {
            var DB = new DbConnection();

            // ON DUPLICATE KEY UPDATE sValue = sValue assigns the column to itself. When the
            // insert would duplicate a unique key, the stored value is kept and no error is
            // raised, so only a missing row gets the empty value.
            string SP_QUERY = @"
                               INSERT INTO bralador_pcbang_config(ShopNo, ConfigType, Kind, sKey, sValue, Detail)
                                VALUES(@ShopNo, 9, 900, 'FcGoodsRankInfoPatchDate', '', '')
                                ON DUPLICATE KEY UPDATE sValue = sValue
                            ";

            DB.Execute(SP_QUERY, new DynamicParameters(new { ShopNo = shopNo }));
        }

        /// <summary>
        /// Drops and recreates bralador_paid_game_group, seeds group 1 for the given shop and then
        /// clears GroupNo on the shop's paid games. The order matters: the table is rebuilt before
        /// the seed row goes in.
        /// </summary>
        public static void Migration_2025082002(int shopNo)
        {
            var DB = new DbConnection();

            string QUERY = @"
                DROP TABLE IF EXISTS `bralador_paid_game_group`;
                CREATE TABLE IF NOT EXISTS `bralador_paid_game_group` (
                    `ShopNo` int(11) NOT NULL,
                    `GroupNo` int(11) NOT NULL,
                    `GroupName` varchar(100) NOT NULL ,
                    `PaidGameCount` int(11) NOT NULL ,
                    `DuplExeCount` int(11) NOT NULL ,
                    `DeductOnlyOne` tinyint(4) NOT NULL DEFAULT 0 ,
                    `IsUse` tinyint(4) NOT NULL ,
                    `IsDelete` tinyint(4) NOT NULL ,
                    `RegDate` datetime DEFAULT NULL ,
                    `DelDate` datetime DEFAULT NULL ,
                    `RegAdmin` varchar(100) DEFAULT NULL ,
                    `DelAdmin` varchar(100) DEFAULT NULL ,
                    `OrderBy` int(11) DEFAULT NULL ,
                    PRIMARY KEY (`ShopNo`,`GroupNo`)
                ) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;
            ";

            // The DROP and CREATE run as one batch. Every group of every shop is discarded here,
            // and the seed insert below restores group 1 only for this shopNo.
            DB.Execute(QUERY);

            QUERY = @"
                INSERT INTO `bralador_paid_game_group` (`ShopNo`, `GroupNo`, `GroupName`, `PaidGameCount`, `DuplExeCount`, `DeductOnlyOne`, `IsUse`, `IsDelete`, `RegDate`, `DelDate`, `RegAdmin`, `DelAdmin`, `OrderBy`) VALUES
	            (@ShopNo, 1, '넥슨게임', 0, 1, 0, 0, 0, NULL, NULL, NULL, NULL, 1);
            ";

            DB.Execute(QUERY, new DynamicParameters(new { ShopNo = shopNo }));

            // After the rebuild, the old group numbers no longer exist in the group table, so this
            // shop's paid games are detached by setting GroupNo to null. Games of other shops keep
            // their old GroupNo values.
            QUERY = @" UPDATE bralador_paid_game SET GroupNo = null WHERE ShopNo = @ShopNo ";

            DB.Execute(QUERY, new DynamicParameters(new { ShopNo = shopNo }));
        }

        /// <summary>
        /// Drops bralador_report_log_fc and recreates it with the full report columns, plus SendYN
        /// and TmpIdx, indexed on (ShopNo, SendYN, TmpIdx). All rows held before are lost on each
        /// run. The CancelReason column is added later by Migration_2025092401.
        /// </summary>
        public static void Migration_2025082003(int shopNo)
        {
            var DB = new DbConnection();

            string QUERY = @"
                            DROP TABLE IF EXISTS `bralador_report_log_fc`;
                            CREATE TABLE IF NOT EXISTS `bralador_report_log_fc` (
                                `SeqNo` bigint(20) unsigned NOT NULL AUTO_INCREMENT,
                                `ShopNo` int(11) NOT NULL,
                                `VisitKey` varchar(20) NOT NULL,
                                `TicketKey` varchar(20) NOT NULL ,
                                `PcNo` int(11) NOT NULL ,
                                `MemNo` int(11) NOT NULL ,
                                `MemName` varchar(50) NOT NULL ,
                                `MemSex` int(11) NOT NULL DEFAULT 2 ,
                                `MemAge` int(11) NOT NULL DEFAULT 0 ,
                                `GradeNo` int(11) NOT NULL ,
                                `GradeName` varchar(30) NOT NULL ,
                                `Cate` int(11) NOT NULL ,
                                `PayType` int(11) NOT NULL ,
                                `TicketNo` int(11) DEFAULT NULL ,
                                `TicketName` varchar(100) DEFAULT NULL ,
                                `StartTime` datetime NOT NULL ,
                                `EndTime` datetime NOT NULL ,
                                `UseTime` int(11) NOT NULL DEFAULT 0 ,
                                `PauseTime` int(11) NOT NULL DEFAULT 0 ,
                                `ServiceTime` int(11) NOT NULL DEFAULT 0 ,
                                `GameMoney` int(11) NOT NULL DEFAULT 0 ,
                                `PaidGameDeductTime` int(11) NOT NULL DEFAULT 0 ,
                                `SeatDeductTime` int(11) NOT NULL DEFAULT 0 ,
                                `DayDeductTime` int(11) NOT NULL DEFAULT 0 ,
                                `PaymentType` tinyint(4) NOT NULL DEFAULT -1 ,
                                `ProductName` varchar(100) DEFAULT NULL ,
                                `TotalAmount` int(11) NOT NULL DEFAULT 0 ,
                                `Amount` int(11) NOT NULL DEFAULT 0 ,
                                `Cash` int(11) NOT NULL DEFAULT 0 ,
                                `DiscountMoney` int(11) NOT NULL DEFAULT 0 ,
                                `DischargeMoney` int(11) NOT NULL DEFAULT 0 ,
                                `Oid` varchar(64) DEFAULT NULL ,
                                `PaymentInfo` varchar(100) DEFAULT NULL ,
                                `KioskNo` int(11) DEFAULT NULL ,
                                `KioskTid` varchar(30) DEFAULT NULL ,
                                `SalesShopName` varchar(100) NOT NULL ,
                                `FixPayMoney` int(11) DEFAULT NULL ,
                                `JallaFenEventNo` int(11) DEFAULT NULL ,
                                `PcCalcTime` datetime DEFAULT NULL ,
                                `RegAdmin` varchar(100) DEFAULT NULL ,
                                `Detail` varchar(255) NOT NULL ,
                                `RegDate` datetime NOT NULL ,
                                `RegTime` tinyint(4) NOT NULL ,
                                `RegWeek` tinyint(4) NOT NULL ,
                                `SendYN` tinyint(4) NOT NULL DEFAULT '0' ,
                                `TmpIdx` bigint(20) unsigned NOT NULL DEFAULT '0',  
                                PRIMARY KEY (`SeqNo`),
                                KEY `BRALADOR_REPORT_LOG_FC_IDX1` (`ShopNo`, `SendYN`, `TmpIdx`)
                            ) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;
            ";

            DB.Execute(QUERY);

        }

        /// <summary>
        /// Adds a nullable LastAlarmDate datetime column to bralador_pcbang_alarm when it is not
        /// present.
        /// </summary>
        public static void Migration_2025082101(int shopNo)
        {
            var DB = new DbConnection();

            string CHECK_QUERY = @"SELECT COUNT(1) FROM INFORMATION_SCHEMA.COLUMNS 
                                WHERE TABLE_NAME = 'bralador_pcbang_alarm' AND COLUMN_NAME = 'LastAlarmDate'";

            int COUNT = DB.ExecuteScalarQuery<int>(CHECK_QUERY);

            // 없을때만 추가한다. 
            if (COUNT == 0)
            {
                string ADD_QUERY = "ALTER TABLE bralador_pcbang_alarm ADD COLUMN LastAlarmDate datetime DEFAULT NULL;";

                DB.Execute(ADD_QUERY);
            }
        }

        /// <summary>
        /// Drops and recreates bralador_paid_game_group_recommend, then inserts 23 recommended game
        /// entries for ShopNo 1 and GameGroup 1.
        /// </summary>
        public static void Migration_2025082201(int shopNo)
        {
            var DB = new DbConnection();

            // The primary key is (ShopNo, GameGroup, GameID), and every inserted GameID is
            // distinct, so the batch inserts without key conflicts even though several program
            // names and process names repeat across rows.
            string QUERY = @"
                            DROP TABLE IF EXISTS `bralador_paid_game_group_recommend`;
                            CREATE TABLE IF NOT EXISTS `bralador_paid_game_group_recommend` (
                              `ShopNo` int(11) NOT NULL ,
                              `GameGroup` int(11) NOT NULL ,
                              `GameID` int(11) NOT NULL ,
                              `ProgramName` varchar(255) NOT NULL ,
                              `ProcessName` varchar(255) NOT NULL ,
                              PRIMARY KEY (`ShopNo`,`GameGroup`,`GameID`) USING BTREE
                            ) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;
                            INSERT INTO `bralador_paid_game_group_recommend` (`ShopNo`, `GameGroup`, `GameID`, `ProgramName`, `ProcessName`) VALUES
	                            (1, 1, 13, '바람의나라', 'GAMER.EXE'),
	                            (1, 1, 20, '크레이지 아케이드(BNB)', 'CA.EXE'),
	                            (1, 1, 141, '메이플 스토리', 'MAPLESTORY.EXE'),
	                            (1, 1, 418, '던전앤파이터', 'DNF.EXE'),
	                            (1, 1, 422, '서든어택', 'SUDDENATTACK.EXE'),
	                            (1, 1, 450, '서든어택', 'GHSALNCR.EXE'),
	                            (1, 1, 457, '메이플 스토리', '[HIDEPROCESS]'),
	                            (1, 1, 501, '서든어택', '[HIDEPROCESS]'),
	                            (1, 1, 680, '바람의나라', '[HIDEPROCESS]'),
	                            (1, 1, 771, '던전앤파이터', '[HIDEPROCESS]'),
	                            (1, 1, 852, '버블파이터', 'BUBBLEFIGHTER.EXE'),
	                            (1, 1, 1048, '사이퍼즈', '[HIDEPROCESS]'),
	                            (1, 1, 1050, '사이퍼즈', 'CYPHERS.EXE'),
	                            (1, 1, 1094, '크레이지 아케이드(BNB)', '[HIDEPROCESS]'),
	                            (1, 1, 1095, '버블파이터', '[HIDEPROCESS]'),
	                            (1, 1, 1238, '서든어택', '[HIDEPROCESS]'),
	                            (1, 1, 1239, '서든어택', 'SUDDENATTACK.EXE'),
	                            (1, 1, 1417, '메이플스토리2', 'MAPLESTORY2.EXE'),
	                            (1, 1, 1602, '바람의나라', 'GAMET.EXE'),
	                            (1, 1, 1613, '바람의나라', 'GAMET.EXE'),
	                            (1, 1, 1832, '카트라이더: 드리프트', 'KARTDRIFT-WIN64-SHIPPING.EXE'),
	                            (1, 1, 1833, '카트라이더: 드리프트', '[HIDEPROCESS]'),
	                            (1, 1, 1860, 'FC온라인', 'FCZF.EXE');
                        ";

            DB.Execute(QUERY);
        }

        /// <summary>
        /// Makes sure LastGradeGoodsMoney exists on bralador_member, then changes six grade-total
        /// columns to BIGINT(20).
        /// </summary>
        public static void Migration_2025082202(int shopNo)
        {
            var DB = new DbConnection();

            string CHECK_QUERY = @"SELECT COUNT(1) FROM INFORMATION_SCHEMA.COLUMNS 
                                WHERE TABLE_NAME = 'bralador_member' AND COLUMN_NAME = 'LastGradeGoodsMoney'";

            int COUNT = DB.ExecuteScalarQuery<int>(CHECK_QUERY);

            // 없을때만 추가한다. 
            if (COUNT == 0)
            {
                string ADD_QUERY = "ALTER TABLE bralador_member ADD COLUMN LastGradeGoodsMoney INT(11) DEFAULT NULL;";

                DB.Execute(ADD_QUERY);
            }

            // Unlike the add above, these six ALTERs run with no existence check, so each column
            // must already exist or its ALTER fails. In MySQL, MODIFY restates the whole column
            // definition, so with no NULL or DEFAULT clause each column becomes a nullable
            // BIGINT(20) with a NULL default.
            string UPDATE_QUERY = @" ALTER TABLE bralador_member MODIFY COLUMN GradeUseTime BIGINT(20); ";

            DB.Execute(UPDATE_QUERY);

            UPDATE_QUERY = @" ALTER TABLE bralador_member MODIFY COLUMN GradeUseMoney BIGINT(20); ";

            DB.Execute(UPDATE_QUERY);

            UPDATE_QUERY = @" ALTER TABLE bralador_member MODIFY COLUMN GradeGoodsMoney BIGINT(20); ";

            DB.Execute(UPDATE_QUERY);

            UPDATE_QUERY = @" ALTER TABLE bralador_member MODIFY COLUMN LastGradeUseTime BIGINT(20); ";

            DB.Execute(UPDATE_QUERY);

            UPDATE_QUERY = @" ALTER TABLE bralador_member MODIFY COLUMN LastGradeUseMoney BIGINT(20); ";

            DB.Execute(UPDATE_QUERY);

            UPDATE_QUERY = @" ALTER TABLE bralador_member MODIFY COLUMN LastGradeGoodsMoney BIGINT(20); ";

            DB.Execute(UPDATE_QUERY);
        }
        
        /// <summary>
        /// Adds RegAdminNo INT NOT NULL DEFAULT '0' to bralador_cash_in_out when it is missing;
        /// existing cash records get 0.
        /// </summary>
        public static void Migration_2025082601(int shopNo)
        {
            var DB = new DbConnection();

            // 있는지 체크
            string CHECK_QUERY = @"SELECT COUNT(1) FROM INFORMATION_SCHEMA.COLUMNS 
                                WHERE TABLE_NAME = 'bralador_cash_in_out' AND COLUMN_NAME = 'RegAdminNo'";

            int COUNT = DB.ExecuteScalarQuery<int>(CHECK_QUERY);

            // 없을때만 추가한다. 
            if (COUNT == 0)
            {
               string ADD_QUERY = "ALTER TABLE bralador_cash_in_out ADD COLUMN RegAdminNo INT(11) NOT NULL DEFAULT '0';";

                DB.Execute(ADD_QUERY);
            }
        }
    }
}
