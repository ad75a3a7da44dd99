-- Schema of the BilliardsCE database (SQL Server / LocalDB), one table per entity set of
-- Models/Model.edmx, and the rows the program assumes: the club's opening hours, role 1 with
-- every module, and one director account (admin / admin) to log in with.
-- Apply: sqlcmd -S "(localdb)\MSSQLLocalDB" -f 65001 -i src\Database\BilliardsCE.sql
-- (the file is UTF-8 without a byte-order mark; -f 65001 makes sqlcmd read it as UTF-8)
IF DB_ID(N'BilliardsCE') IS NULL CREATE DATABASE BilliardsCE;
GO
USE BilliardsCE;
GO
CREATE TABLE dbo.[Accumulates] (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Id_Table] int NULL,
    [Id_Game] nvarchar(255) NULL,
    [Id_Customer] int NULL,
    [Play_Date] datetime NULL,
    [Play_Paid] datetime NULL,
    [A_Start] int NULL,
    [A_Plus] int NULL,
    [A_Minus] int NULL,
    [A_Current] int NULL,
    [Discount] int NULL,
    [Id_Staff] int NULL,
    [Created_Date] datetime NULL,
    [Discount_Product] int NULL
);
GO
CREATE TABLE dbo.[CheckOut_Historys] (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Id_Staff] int NULL,
    [Staff_Name] nvarchar(255) NULL,
    [Id_Staff_Transform] int NULL,
    [Name_Staff_Transform] nvarchar(255) NULL,
    [Staff_Current_Money] int NULL,
    [Computer_Current_Money] int NULL,
    [Created_Date] datetime NULL,
    [Checkout_Note] nvarchar(max) NULL,
    [Computer_Wallet_Money] int NULL,
    [Lost_Money] int NULL,
    [Excess_Money] int NULL
);
GO
CREATE TABLE dbo.[Club_Info] (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Club_Name] nvarchar(255) NULL,
    [Club_Hotline] nvarchar(255) NULL,
    [Club_Director_Phone] nvarchar(255) NULL,
    [Club_Address] nvarchar(255) NULL,
    [Club_Website] nvarchar(255) NULL,
    [Created_Date] datetime NULL,
    [Club_Logo] nvarchar(max) NULL,
    [Start_Time] datetime NULL,
    [End_Time] datetime NULL
);
GO
CREATE TABLE dbo.[Customers] (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Accounnt] nvarchar(255) NULL,
    [Password] nvarchar(255) NULL,
    [Real_Name] nvarchar(255) NULL,
    [Display_Name] nvarchar(255) NULL,
    [Number_Phone] nvarchar(255) NULL,
    [Date_Of_Birth] datetime NULL,
    [Fiendly] tinyint NULL,
    [Accumulate] tinyint NULL,
    [Discount] tinyint NULL,
    [Created_Date] datetime NULL,
    [Discount_Product] tinyint NULL
);
GO
CREATE TABLE dbo.[Error_Users] (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Error_Name] nvarchar(255) NULL,
    [Error_Price] int NULL,
    [Error_Note] nvarchar(max) NULL,
    [Created_Date] datetime NULL,
    [Type] tinyint NULL
);
GO
CREATE TABLE dbo.[Event_Discounts] (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Start_Date] datetime NULL,
    [End_Date] datetime NULL,
    [Discount_Game] int NULL,
    [Discount_Product] int NULL,
    [Event_Type] int NULL,
    [Create_Date] datetime NULL,
    [Id_Staff] int NULL,
    [Event_Name] nvarchar(255) NULL
);
GO
CREATE TABLE dbo.[Event_Register] (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Id_Customer] int NULL,
    [Id_Event] int NULL,
    [Id_Staff] int NULL,
    [Event_Name] nvarchar(255) NULL,
    [Event_Price] int NULL,
    [Paid_Or_No] tinyint NULL,
    [Created_Date] datetime NULL
);
GO
CREATE TABLE dbo.[Fixed_Cost] (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Reason_Name] nvarchar(255) NULL,
    [Reason_Price] int NULL,
    [Created_Date] datetime NULL
);
GO
CREATE TABLE dbo.[Game_Orders] (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Id_Table] int NULL,
    [Id_Table_Transform] int NULL,
    [Start_Time] datetime NULL,
    [End_Time] datetime NULL,
    [Count_Minutes] int NULL,
    [Price_Unit] int NULL,
    [Price_Game] int NULL,
    [Id_Customer] nvarchar(255) NULL,
    [Id_Staff] int NULL,
    [Paid_Date] datetime NULL,
    [Created_Date] datetime NULL,
    [ModifiedDate] datetime NULL,
    [Id_Game] int NULL,
    [Type_Paid] tinyint NULL
);
GO
CREATE TABLE dbo.[League_Tournament] (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Event_Name] nvarchar(255) NULL,
    [Event_Type] tinyint NOT NULL,
    [Start_Time] datetime NOT NULL,
    [Start_End] datetime NOT NULL,
    [Event_Quantity] int NOT NULL,
    [Event_Price] int NOT NULL,
    [Created_Dated] datetime NOT NULL
);
GO
CREATE TABLE dbo.[Module_Access] (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Module_Name] nvarchar(255) NULL
);
GO
CREATE TABLE dbo.[Ouput_Orders] (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Id_Product] int NULL,
    [Id_Customer] int NULL,
    [Id_Staff] int NULL,
    [Id_Table] int NULL,
    [Product_Name] nvarchar(255) NULL,
    [Price_Unit] int NULL,
    [Product_Quantity] int NULL,
    [Product_Price] int NULL,
    [Paid_Date] datetime NULL,
    [Created_Date] datetime NULL,
    [Staff_Name] nvarchar(255) NULL,
    [Id_Game] int NULL,
    [Id_Table_Transform] int NULL,
    [Type_Paid] tinyint NULL,
    [Active] int NULL,
    [Status] int NULL
);
GO
CREATE TABLE dbo.[Product_Categorys] (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Vn_Product_Name] nvarchar(255) NULL,
    [Kr_Product_Name] nvarchar(255) NULL,
    [Price_Input] int NULL,
    [Price_Ouput] int NULL,
    [Quantity] int NULL,
    [Unit_Product] nvarchar(255) NULL,
    [Active] tinyint NULL,
    [Category_Id] int NULL,
    [Product_Image] nvarchar(max) NULL,
    [Created_Date] datetime NULL
);
GO
CREATE TABLE dbo.[Server_Accounts] (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Account_Active] int NULL,
    [Reg_Start] nvarchar(255) NULL,
    [Reg_End] nvarchar(255) NULL,
    [Device_Id] nvarchar(255) NULL
);
GO
CREATE TABLE dbo.[Setting_Coms] (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Setting_Com] nvarchar(255) NULL
);
GO
CREATE TABLE dbo.[Suppliers] (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Supplier_Name] nvarchar(255) NULL,
    [Supplier_Phone] nvarchar(255) NULL,
    [Supplier_Address] nvarchar(255) NULL,
    [Suppiler_Note] nvarchar(max) NULL,
    [Active] tinyint NULL,
    [Created_Date] datetime NULL
);
GO
CREATE TABLE dbo.[Tables] (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Vn_Table_Name] nvarchar(255) NULL,
    [Kr_Table_Name] nvarchar(255) NULL,
    [Id_Table_Type] int NULL,
    [Table_Price] int NULL,
    [Active] tinyint NULL,
    [Background_Color] nvarchar(255) NULL,
    [Mobile_Mac] nvarchar(255) NULL,
    [Table_Mac] nvarchar(255) NULL
);
GO
CREATE TABLE dbo.[TableTypes] (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Vn_Table_Name] nvarchar(255) NULL,
    [Kr_Table_Name] nvarchar(255) NULL
);
GO
CREATE TABLE dbo.[Transform_Shifts] (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY
);
GO
CREATE TABLE dbo.[Unit_Product] (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Unit_Name] nvarchar(255) NULL
);
GO
CREATE TABLE dbo.[User_Check_Errors] (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Id_Staff] int NULL,
    [Staff_Name] nvarchar(255) NULL,
    [Id_Error] int NULL,
    [Error_Name] nvarchar(255) NULL,
    [Error_Price] int NULL,
    [Error_Note] nvarchar(max) NULL,
    [Id_Manager] int NULL,
    [Admin_Name] nvarchar(255) NULL,
    [Type] tinyint NULL,
    [Created_Date] datetime NULL
);
GO
CREATE TABLE dbo.[User_Check_Times] (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY
);
GO
CREATE TABLE dbo.[UserRoles] (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Role_Name] nvarchar(255) NULL,
    [Module_Access] nvarchar(255) NULL,
    [Active] tinyint NULL
);
GO
CREATE TABLE dbo.[Users] (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Account] nvarchar(255) NULL,
    [Password] nvarchar(255) NULL,
    [Real_Name] nvarchar(255) NULL,
    [Number_Phone] nvarchar(255) NULL,
    [Address] nvarchar(255) NULL,
    [Date_Of_Birth] datetime NULL,
    [Role] tinyint NULL,
    [Salary] int NULL,
    [Type_Salary] int NULL,
    [Non_Working_Day] int NULL,
    [Start_Time] datetime NULL,
    [End_Time] datetime NULL,
    [Active] tinyint NULL,
    [Created_Date] datetime NULL
);
GO
CREATE TABLE dbo.[Zones] (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY
);
GO
CREATE TABLE dbo.[Input_Orders] (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Id_Product] int NULL,
    [Product_Name] nvarchar(255) NULL,
    [Price_Unit] int NULL,
    [Product_Quantity] int NULL,
    [Price_Order] int NULL,
    [Id_Supplier] int NULL,
    [Suppier_Name] nvarchar(255) NULL,
    [Id_Staff] int NULL,
    [Paid_Or_No] tinyint NULL,
    [Created_Date] datetime NULL,
    [Unit_Product] nvarchar(255) NULL,
    [Staff_Name] nvarchar(255) NULL
);
GO
CREATE TABLE dbo.[Table_Detail_Prices] (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Id_Table] int NOT NULL,
    [Start_Time] datetime NOT NULL,
    [End_Time] datetime NOT NULL,
    [Price] int NOT NULL
);
GO
CREATE TABLE dbo.[Menu_Categorys] (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Vn_Category_Name] nvarchar(255) NULL,
    [Kr_Category_Name] nvarchar(255) NULL,
    [Parent_Id] int NULL,
    [Image] nvarchar(255) NULL,
    [Actived] int NULL
);
GO
INSERT INTO dbo.[Club_Info] (Club_Name, Club_Logo, Start_Time, End_Time, Created_Date)
VALUES (N'Billiards Club', N'0', '1900-01-01 08:00', '1900-01-01 23:59', GETDATE());
INSERT INTO dbo.[UserRoles] (Role_Name, Module_Access, Active) VALUES (N'Giám đốc', N'1,2,3,4,5,6,7,', NULL);
INSERT INTO dbo.[Users] (Account, Password, Real_Name, Date_Of_Birth, Role, Start_Time, End_Time, Active, Created_Date)
VALUES (N'admin', N'admin', N'Giám đốc', '1990-01-01', 1, '1900-01-01 08:00', '1900-01-01 23:59', 0, GETDATE());
GO
