-- params: @HUserName
-- The K/3 user that the WMS user is bound to (table Xt_User_K3), no rows when the user is not bound.
select HUserName, HK3UserID, HK3UserName from Xt_User_K3 where HUserName = @HUserName;
