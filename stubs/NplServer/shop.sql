-- A small shop for the NPL server stand-in (shop 1): admins (password stored encoded, MD5 hex), a counter, a zone of 8 PCs,
-- guest cards, members, goods (barcodes: the counter's reader sends %$<barcode>!@; 라면 goes on the order print) and the goods stock setting.
-- Load into npl_db after 004_VallaVia/db/schema.sql:  mariadb --socket=/tmp/npl-mariadb/mysqld.sock -uroot npl_db < stubs/NplServer/shop.sql
INSERT INTO bralador_nstore (ShopNo, ShopName, PKey) VALUES (1, '샘플 PC방', HEX('SAMPLE-SHOP-1'));
INSERT INTO bralador_admin_grade (ShopNo, GradeAuthLevel, GradeNo, GradeName) VALUES (1, 1, 1, '사장'), (1, 2, 2, '직원');
INSERT INTO bralador_admin (ShopNo, AdminNo, AdminName, AdminGradeNo, AdminType, Pwd) VALUES (1, 1, 'admin', 1, 1, MD5('admin1234')), (1, 2, 'staff', 2, 2, MD5('staff1234'));
INSERT INTO bralador_counter (ShopNo, CounterType, CounterNo) VALUES (1, 1, 1);
INSERT INTO bralador_pcbang_config (ShopNo, sKey, sValue) VALUES (1, 'IsGoodsMinusStock', '0');
INSERT INTO bralador_zone (ShopNo, ZoneNo, ZoneName, IsUse, StartPcNo, EndPcNo) VALUES (1, 1, 'A', 1, 1, 8);
INSERT INTO bralador_pc_info (ShopNo, PcNo, IP, `Left`, `Top`) VALUES
  (1, 1, '127.0.0.101', 10, 10), (1, 2, '127.0.0.102', 100, 10), (1, 3, '127.0.0.103', 190, 10), (1, 4, '127.0.0.104', 280, 10),
  (1, 5, '127.0.0.105', 10, 100), (1, 6, '127.0.0.106', 100, 100), (1, 7, '127.0.0.107', 190, 100), (1, 8, '127.0.0.108', 280, 100);
INSERT INTO npl_guest_info (ShopNo, MemNo, IsUse) VALUES (1, 1, 0), (1, 2, 0), (1, 3, 0), (1, 4, 0), (1, 5, 0), (1, 6, 0), (1, 7, 0), (1, 8, 0);
-- Member grades as the code numbers them: 1 guest, 2 free use (MemberSrl.FreeGrade), 3 regular member (the first grade MiveRo writes members to)
INSERT INTO npl_member_grade (ShopNo, GradeNo, GradeName) VALUES (1, 1, '비회원'), (1, 2, '무료회원'), (1, 3, '일반회원');
INSERT INTO bralador_member (ShopNo, MemNo, MemID, MemName, MemGrade, MemBirthYear, MemSex) VALUES (1, 1001, 'kim', '김하나', 3, 1990, 1), (1, 1002, 'lee', '이두리', 3, 1995, 2);
INSERT INTO bralador_goods (ShopNo, GoodsNo, GoodsName, GoodsCount, DisplayCount, IsStockCheck, Barcode, IsPOSPrinter, CategoryNo, CategoryName, GoodsType, GoodsMoney, IsSale, IsSaleCounter) VALUES
  (1, 1, '라면', 20, 20, 1, '8801001', 1, 1, '식품', 1, 3000, 1, 1), (1, 2, '콜라', 30, 30, 1, '8801002', 0, 2, '음료', 1, 2000, 1, 1),
  (1, 3, '1시간 이용권', 0, 0, 0, '', 0, 3, '이용권', 2, 1000, 1, 1);
-- The owner grade's authorities: every code the counter checks (AuthorityMap), sent to the counter after a login (31346).
INSERT INTO bralador_admin_grade_authority (ShopNo, AdminGradeNo, AuthorityCode) VALUES
  (1, 1, 'M01-001'), (1, 1, 'M01-003'), (1, 1, 'M01-004'), (1, 1, 'M01-005'), (1, 1, 'M01-006'), (1, 1, 'M01-009'), (1, 1, 'M01-010'), (1, 1, 'M01-011'), (1, 1, 'M01-012'),
  (1, 1, 'M01-013'), (1, 1, 'M01-014'), (1, 1, 'M01-015'), (1, 1, 'M01-016'), (1, 1, 'M01-017'), (1, 1, 'M01-018'), (1, 1, 'M01-019'), (1, 1, 'M01-020'),
  (1, 1, 'M01-021'), (1, 1, 'M01-022'), (1, 1, 'M01-023'), (1, 1, 'M01-024'), (1, 1, 'M01-025'), (1, 1, 'M01-026'), (1, 1, 'M01-027'), (1, 1, 'M01-030'),
  (1, 1, 'M01-034'), (1, 1, 'M01-035'), (1, 1, 'M01-036'), (1, 1, 'M01-037'), (1, 1, 'M01-038'), (1, 1, 'M01-039'), (1, 1, 'M01-041'), (1, 1, 'M01-044');
