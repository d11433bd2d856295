-- Catalog "Demo" of the SQL Server stand-in: run by SQLite to make Demo.db when that file is missing.
CREATE TABLE Orders(Id INTEGER PRIMARY KEY, Number NVARCHAR(20), Customer NVARCHAR(100), OrderDate DATETIME, Amount DECIMAL(18,2), Closed BIT);
INSERT INTO Orders VALUES(1, 'A-001', 'Northwind', '2024-01-05 00:00:00', 120.50, 1);
INSERT INTO Orders VALUES(2, 'A-002', 'Contoso', '2024-02-11 09:30:00', 75.00, 0);
INSERT INTO Orders VALUES(3, 'A-003', 'Fabrikam', '2024-03-20 16:45:00', 310.25, 0);
INSERT INTO Orders VALUES(4, 'A-004', NULL, NULL, NULL, NULL);
