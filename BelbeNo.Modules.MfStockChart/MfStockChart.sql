-- MariaDB schema of the MfStockChart module: its tables and the stored procedures that
-- SqlDataProvider calls, parameters in the order it passes them. Safe to run again.
CREATE TABLE IF NOT EXISTS MfStockChart (
  ItemId INT AUTO_INCREMENT PRIMARY KEY,
  ModuleId INT NOT NULL,
  Content TEXT NOT NULL,
  CreatedByUser INT NOT NULL,
  CreatedDate DATETIME NOT NULL
);
CREATE TABLE IF NOT EXISTS UserPortfolio (
  UserPortfolioID INT AUTO_INCREMENT PRIMARY KEY,
  UserID INT NOT NULL,
  Symbol VARCHAR(20) NOT NULL,
  Companyname VARCHAR(200) NOT NULL,
  UNIQUE (UserID, Symbol)
);
CREATE TABLE IF NOT EXISTS StockSettings (
  ModuleID INT PRIMARY KEY,
  iSearch INT NOT NULL,
  idivService1 INT NOT NULL,
  idivService INT NOT NULL
);

CREATE OR REPLACE PROCEDURE GetMfStockCharts(pModuleId INT)
  SELECT ModuleId, ItemId, Content, CreatedByUser, CreatedDate FROM MfStockChart WHERE ModuleId = pModuleId ORDER BY ItemId;
CREATE OR REPLACE PROCEDURE GetMfStockChart(pModuleId INT, pItemId INT)
  SELECT ModuleId, ItemId, Content, CreatedByUser, CreatedDate FROM MfStockChart WHERE ModuleId = pModuleId AND ItemId = pItemId;
CREATE OR REPLACE PROCEDURE AddMfStockChart(pModuleId INT, pContent TEXT, pUserId INT)
  INSERT INTO MfStockChart (ModuleId, Content, CreatedByUser, CreatedDate) VALUES (pModuleId, pContent, pUserId, NOW());
CREATE OR REPLACE PROCEDURE UpdateMfStockChart(pModuleId INT, pItemId INT, pContent TEXT, pUserId INT)
  UPDATE MfStockChart SET Content = pContent, CreatedByUser = pUserId, CreatedDate = NOW() WHERE ModuleId = pModuleId AND ItemId = pItemId;
CREATE OR REPLACE PROCEDURE DeleteMfStockChart(pModuleId INT, pItemId INT)
  DELETE FROM MfStockChart WHERE ModuleId = pModuleId AND ItemId = pItemId;

-- Affects one row, or none where the user already holds the symbol.
CREATE OR REPLACE PROCEDURE mfs_InsertUserPortfolio(pFlag INT, pUserID INT, pSymbol VARCHAR(20), pCompanyname VARCHAR(200))
  INSERT IGNORE INTO UserPortfolio (UserID, Symbol, Companyname) VALUES (pUserID, pSymbol, pCompanyname);
CREATE OR REPLACE PROCEDURE mfs_GetUserPortfolio(pUserID INT)
  SELECT UserPortfolioID, Symbol, Companyname FROM UserPortfolio WHERE UserID = pUserID ORDER BY Symbol;
CREATE OR REPLACE PROCEDURE mfs_DeleteUserPortfolio(pUserPortfolioID INT)
  DELETE FROM UserPortfolio WHERE UserPortfolioID = pUserPortfolioID;
CREATE OR REPLACE PROCEDURE mfs_SymbolLookUp(pCompanyName VARCHAR(200))
  SELECT DISTINCT Symbol, Companyname FROM UserPortfolio WHERE Companyname LIKE CONCAT('%', pCompanyName, '%') ORDER BY Symbol;

CREATE OR REPLACE PROCEDURE mfs_InsertStockSettings(pModuleID INT, piSearch INT, pidivService1 INT, pidivService INT)
  REPLACE INTO StockSettings (ModuleID, iSearch, idivService1, idivService) VALUES (pModuleID, piSearch, pidivService1, pidivService);
CREATE OR REPLACE PROCEDURE mfs_GetDivSettings(pModuleID INT)
  SELECT iSearch, idivService1, idivService FROM StockSettings WHERE ModuleID = pModuleID;
