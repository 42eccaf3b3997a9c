-- Stand-in for the Account database of SQL Server, in PostgreSQL: the users and the login procedure.
CREATE TABLE Users
(
	UserNo serial PRIMARY KEY,
	UserID varchar(36) NOT NULL UNIQUE,
	UserPW varchar(36) NOT NULL,
	Block int NOT NULL DEFAULT 0,
	IsLoginable int NOT NULL DEFAULT 1
);

CREATE FUNCTION usp_User_loginGame_US( userID varchar, userPW varchar )
RETURNS TABLE ( UserNo int, Block int, IsLoginable int ) AS $$
	SELECT UserNo, Block, IsLoginable FROM Users WHERE UserID = $1 AND UserPW = $2;
$$ LANGUAGE sql;
