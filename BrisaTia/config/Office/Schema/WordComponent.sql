-- 报告组件库 (WordComponentDao): the tables its given SQL reads, with a few components. Run once into the SQLite
-- file that OfficeSettings names (EntityDaoProvider Mono.Data.Sqlite, EntityDaoConnectionString).
CREATE TABLE WordCategroyForIndex (UnitTypeCode FLOAT, CategoryCode VARCHAR(20), CategoryName VARCHAR(50));
CREATE TABLE WordComponent (ID VARCHAR(20), IndicatorCode VARCHAR(20), IndicatorName VARCHAR(50), RefIndicatorCode VARCHAR(20),
  FieldName VARCHAR(50), DataSourceEngName VARCHAR(50), Parameters VARCHAR(200), IndexType INTEGER, IndexDescription VARCHAR(200),
  ConfigXml TEXT, DefaultValue VARCHAR(50), OrderNum INTEGER, UpdatePerson FLOAT, UintType FLOAT, IsusAble INTEGER);
INSERT INTO WordCategroyForIndex VALUES (1, '100', '行情');
INSERT INTO WordCategroyForIndex VALUES (2, '201', '每股指标');
INSERT INTO WordComponent VALUES ('1', '100000000101', '收盘价', '', 'CLOSE', 'IND_STOCKDAILYPRICE', '', 0, '交易日的收盘价', '', '', 1, 0, 1, 1);
INSERT INTO WordComponent VALUES ('2', '100000000102', '开盘价', '', 'OPEN', 'IND_STOCKDAILYPRICE', '', 0, '交易日的开盘价', '', '', 2, 0, 1, 1);
INSERT INTO WordComponent VALUES ('3', '100000000201', '每股收益', '', 'EPS', 'EM_STK_EPS', '', 0, '报告期基本每股收益', '', '', 3, 0, 2, 1);
