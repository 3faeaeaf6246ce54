-- Tables of the AlvafenUltimatum source (MS SQL Server) that MiveRo reads, with the columns it reads, for the
-- SQLite stand-in: sqlite3 FILE < source-schema.sql, then point MIVERO_SOURCE at FILE.
CREATE TABLE CounterOption (sKey NVARCHAR(255), sValue NVARCHAR(4000));
CREATE TABLE ClientOption (sKey NVARCHAR(255), sValue NVARCHAR(4000));
CREATE TABLE PaymentOption (sKey NVARCHAR(255), sValue NVARCHAR(4000));
CREATE TABLE GoodsOrderOption (sKey NVARCHAR(255), sValue NVARCHAR(4000));
CREATE TABLE VersionInfo (sKey NVARCHAR(255), sValue NVARCHAR(4000));
CREATE TABLE PcInfo (IP NVARCHAR(50), PcNo INT, sCharacter NVARCHAR(50), nLeft INT, nTop INT, MacAddr NVARCHAR(50), Trouble INT,
  Reserve INT, AdminLogin INT, Connected INT, ReserveSeat INT, ClientVersion NVARCHAR(50), TableColor NVARCHAR(20));
CREATE TABLE MultiCounterInfo (MultiID INT, MultiName NVARCHAR(50), UseFlag INT, PCNoFlag INT, CounterType INT, StartPcNo INT, EndPcNo INT);
CREATE TABLE CutOffGameInfo (GameID INT, ProgramName NVARCHAR(255), ProcessName NVARCHAR(255), Caption NVARCHAR(255),
  ClassName NVARCHAR(255), CheckType INT, RegDate DATETIME, AgeLevel INT, GameType INT);
CREATE TABLE PcAddPayment (PcNo INT, Money INT, UseFlag INT);
CREATE TABLE DayAddPayment (GradeNo INT, UseFlag INT, Day0 INT, Day1 INT, Day2 INT, Day3 INT, Day4 INT, Day5 INT, Day6 INT, DayAddDesc NVARCHAR(255));
CREATE TABLE MemberInfo (MemNo INT, MemName NVARCHAR(50), MemID NVARCHAR(50), Pwd NVARCHAR(255), Birth NVARCHAR(255), BirthType INT,
  Sex NVARCHAR(10), ZipCode NVARCHAR(10), Address1 NVARCHAR(255), Address2 NVARCHAR(255), Hp NVARCHAR(50), Tel NVARCHAR(50),
  Email NVARCHAR(255), SmsReceive INT, EmailReceive INT, Memo NVARCHAR(4000), RegDate DATETIME, RecentDate DATETIME, GradeNo INT,
  LoginBlock INT, TotUseTime INT, TotUseMoney INT, RestFixTime INT, CreditMoney INT, VisitCount INT, State INT, RealName INT,
  GradeUseTime INT, LastUseTime INT, LastUseMoney INT, LastGradeNo INT, LastGradeUseTime INT, ApproveDate DATETIME,
  LeaveDate DATETIME, AgeLevel INT, Hp1 NVARCHAR(50), Hp2 NVARCHAR(50), BirthYear NVARCHAR(4), Search_ID NVARCHAR(50),
  Search_Email NVARCHAR(255), PrivateReceive INT, RealHP NVARCHAR(50), LastUpdateDate DATETIME, UnionMemNo INT,
  RemainTimeSend INT, JallaFenAgree INT, BlackList INT, Regular INT);
CREATE TABLE Grade (GradeNo INT, GradeName NVARCHAR(50), LevelUp INT, NextGrade INT, UseTime INT, SaleRate INT, SeatPayment INT,
  Memo NVARCHAR(255), Icon INT, GoodsOrder INT, PrepayStop INT, AlvafenPayUseFlag INT, BeforeGrade INT, UnUseDate INT, LevelDown INT);
CREATE TABLE DisChargeLog (MemNo INT, MemName NVARCHAR(50), DisChargeMoney INT, ChargeMoney INT);
CREATE TABLE MemberFix (CpNo INT, CpName NVARCHAR(50), UseTime INT, Money INT, ExpireDate INT, SaleType INT, SetFlag INT);
CREATE TABLE NormalFix (CpNo INT, CpName NVARCHAR(50), UseTime INT, Money INT, ExpireDate INT, SaleType INT, SetFlag INT);
CREATE TABLE FixPaymentGrade (CpType INT, CpNo INT, GradeNo INT, UseFlag INT, CounterSaleFlag INT);
CREATE TABLE CouponPublishLog (MemNo INT, GradeNo INT, CouponTime INT, ServiceTime INT, UseTime INT, CouponMoney INT, CardMoney INT,
  AlvafenPayMoney INT, Complete INT);
CREATE TABLE FeeGameCheck (GameID INT, ProgramName NVARCHAR(255), ProcessName NVARCHAR(255));
CREATE TABLE FeeGameInfo (GameID INT, ProgramName NVARCHAR(255), ProcessName NVARCHAR(255), Caption NVARCHAR(255), ClassName NVARCHAR(255),
  CheckType NVARCHAR(10), PayType INT, RegDate DATETIME, BaseTime INT, MultiFlag INT, MultiCount INT, OnePay INT, OnePayCount INT,
  PrivateSetting INT);
CREATE TABLE FeeGamePayment (GameID INT, TimeMoney INT);
CREATE TABLE DisMetric (ID INT, ProcessName NVARCHAR(255), ProgramName NVARCHAR(255), Caption NVARCHAR(255), DIR NVARCHAR(255),
  CN NVARCHAR(255), CheckType INT, NewCheckType INT);
CREATE TABLE Metric (ID INT, ProcessName NVARCHAR(255), ProgramName NVARCHAR(255), Caption NVARCHAR(255), UseTime INT, CN NVARCHAR(255),
  CheckType INT, Dir NVARCHAR(255), CC INT, PU NVARCHAR(255), UP INT, PMT INT, EPTYPE INT, NewCheckType NVARCHAR(10), GameType NVARCHAR(10));
CREATE TABLE AlvafenGameList (ID INT, Caption NVARCHAR(255), CC INT, CheckType INT, CN NVARCHAR(255), Dir NVARCHAR(255),
  ProcessName NVARCHAR(255), ProgramName NVARCHAR(255), UseTime INT, NewCheckType NVARCHAR(10));
CREATE TABLE MenuGoodsInfo (GoodsNo INT, GoodsName NVARCHAR(255), GoodsBarCode NVARCHAR(50), GoodsPrice INT, GoodsCount INT,
  TotSaleCount INT, TotSalePrice INT, RegDate DATETIME, EditDate DATETIME, SortNum INT, GoodsCate INT, GoodsCateName NVARCHAR(50),
  BaseCount INT, BaseUnitCount INT, BaseFlag INT, SaleFlag INT, Detail NVARCHAR(4000), GoodsBasePrice INT, SetFlag INT,
  BoxUnitCount INT, BaseDisplayCount INT, DisplayCount INT, AdminID NVARCHAR(50), MetricID INT, ImageURL NVARCHAR(255),
  CounterSaleFlag INT, POSPrinterUseFlag INT, Character1 INT, Character2 INT, TotalFlag INT, OptionCode1 INT, OptionCode2 INT,
  OptionCode3 INT, ServiceTime INT, StockCheck INT, OptionCode1Use INT, OptionCode2Use INT, OptionCode3Use INT, OptionFlag INT,
  RecommendGoodsUse INT, SoldOutFlag INT, ShowTime NVARCHAR(50), ShowDay NVARCHAR(50), ShowType INT);
CREATE TABLE MenuGoodsSetInfo (PGoodsNo INT, SetOrderIDX INT, SetGoodsNo INT, GoodsPrice INT);
CREATE TABLE GoodsCate (GoodsCate INT, GoodsCateName NVARCHAR(50), SortNum INT);
CREATE TABLE MenuRecommandGoodsInfo (RecommandUGoodsNo INT, RecommandDGoodsNo INT, UseFlag INT);
CREATE TABLE MenuOptionInfo (OptionMenuCode INT, OptionMenuName NVARCHAR(50), OptionEssential INT, OptionMenuCount INT);
CREATE TABLE MenuOptionGoodsList (OptionMenuCode INT, GoodsNo INT, UseFlag INT, SortNo INT);
CREATE TABLE RestTime (Idx INT, RestTimeNM NVARCHAR(50), UseFlag INT, StartTime INT, EndTime INT, Mon INT, Tue INT, Wed INT, Thu INT,
  Fri INT, Sat INT, Sun INT);
CREATE TABLE ManlessTime (Idx INT, ManlessTimeNM NVARCHAR(50), GoodsCates NVARCHAR(255), UseFlag INT, StartTime INT, EndTime INT,
  Mon INT, Tue INT, Wed INT, Thu INT, Fri INT, Sat INT, Sun INT);
CREATE TABLE ManlessTimeGoodsInfo (ManlessTimeIdx INT, GoodsNo INT);
CREATE TABLE GoodsOrderInfo (GoodsNo INT, GoodsOrderNum INT, GoodsImageUrl NVARCHAR(255), GoodsName NVARCHAR(255), GoodsDetail NVARCHAR(4000),
  GoodsPrice INT, GoodsOrderType INT);
CREATE TABLE GoodsRecommendInfo (MetricID INT, GoodsName NVARCHAR(255), GoodsBarCode NVARCHAR(50), GoodsImgUrl NVARCHAR(255), GoodsMemo NVARCHAR(4000));
CREATE TABLE AdminInfo (AdminID NVARCHAR(50), Pwd NVARCHAR(255), RegDate DATETIME, LastAccess DATETIME, AdminGradeNo INT, Hp NVARCHAR(50),
  EditDate DATETIME);
CREATE TABLE AdminGrade (GradeNo INT, GradeName NVARCHAR(50), RegDate DATETIME, EditDate DATETIME, GradeAuthLevel INT);
CREATE TABLE AdminMemo (AdminID NVARCHAR(50), Memo NVARCHAR(4000), RegDate DATETIME);
CREATE TABLE CashItem (Cate INT, Item NVARCHAR(255));
CREATE TABLE WatchList (Idx INT, Program NVARCHAR(255), Process NVARCHAR(255), Caption NVARCHAR(255), Msg NVARCHAR(255));
CREATE TABLE CutOffMetric (ID INT, ProcessName NVARCHAR(255), ProgramName NVARCHAR(255), Caption NVARCHAR(255), CN NVARCHAR(255), NewCheckType NVARCHAR(10));
