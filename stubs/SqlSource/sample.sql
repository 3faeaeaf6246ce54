-- A small AlvafenUltimatum source for a trial run of MiveRo (after source-schema.sql).
INSERT INTO CounterOption VALUES ('PcCount', '2'), ('STOREINFONAME', 'Sample PC'), ('STOREINFOTELEPHONE', '0212345678');
INSERT INTO ClientOption VALUES ('Answer', '1');
INSERT INTO PcInfo VALUES ('127.0.0.11', 1, 'A1', 0, 0, '00-11-22-33-44-01', 0, 0, 0, 0, 0, '1.0', ''),
                          ('127.0.0.12', 2, 'A2', 80, 0, '00-11-22-33-44-02', 0, 0, 0, 0, 0, '1.0', '');
INSERT INTO MultiCounterInfo VALUES (1, 'Counter 1', 1, 1, 1, 1, 2), (2, 'Counter 2', 0, 1, 2, 0, 0),
                                    (3, 'Counter 3', 0, 1, 3, 0, 0), (4, 'Counter 4', 0, 1, 4, 0, 0);
INSERT INTO Grade VALUES (1, '비회원', 0, 0, 0, 0, 0, '', 0, 0, 0, 0, 0, 0, 0), (2, '일반회원', 0, 0, 0, 0, 0, '', 0, 0, 0, 0, 0, 0, 0),
                         (3, 'VIP', 0, 0, 0, 0, 0, '', 0, 0, 0, 0, 0, 0, 0);
INSERT INTO MemberInfo (MemNo, MemName, MemID, Pwd, Birth, Sex, Hp, Memo, RegDate, RecentDate, GradeNo, LoginBlock, TotUseTime,
  TotUseMoney, RestFixTime, VisitCount, State, AgeLevel, BirthYear, PrivateReceive, UnionMemNo, JallaFenAgree, BlackList, Regular)
  VALUES (1, 'Kim', 'kim01', 'pw1', '20000101', '1', '010-0000-0001', '', '2024-01-02 10:00:00', '2024-05-01 12:00:00', 3, 0, 600,
          6000, 0, 5, 1, 0, '2000', 0, 0, 0, 0, 1);
INSERT INTO MemberFix VALUES (1, '10h ticket', 600, 10000, -1, 0, 0);
INSERT INTO FixPaymentGrade VALUES (1, 1, 3, 1, 3);
INSERT INTO CouponPublishLog VALUES (1, 3, 600, 0, 300, 10000, 0, 0, 0);
INSERT INTO GoodsCate VALUES (1, 'Drinks', 1);
INSERT INTO MenuGoodsInfo (GoodsNo, GoodsName, GoodsPrice, GoodsCount, RegDate, EditDate, SortNum, GoodsCate, GoodsCateName, SaleFlag,
  SetFlag, DisplayCount, AdminID, MetricID, CounterSaleFlag, Character1, OptionFlag, StockCheck)
  VALUES (1, 'Cola', 1500, 10, '2024-01-02 10:00:00', '2024-01-02 10:00:00', 1, 1, 'Drinks', 1, 0, 0, 'admin', 0, 0, 2, 0, 0);
INSERT INTO AdminGrade VALUES (1, 'Owner', '2024-01-02 10:00:00', '2024-01-02 10:00:00', 1);
INSERT INTO AdminInfo VALUES ('admin', 'adminpw', '2024-01-02 10:00:00', '2024-05-01 12:00:00', 1, '010-0000-0009', '2024-01-02 10:00:00');
