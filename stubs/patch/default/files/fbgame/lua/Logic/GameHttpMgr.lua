-- Logic/GameHttpMgr.lua: requests the C# leaves to the scripts. GetAccountInfo(uid): a player's profile
-- (GameUserInfoTool.GetUserDetailInfo, GetUserAccountInfo), then the profile card (MyUserInfo) with it.
GameHttpMgr = {}

function GameHttpMgr.GetAccountInfo(uid)
	import('GameUserInfoTool').Instance:GetUserDetailInfo(uid, function(userData)
		import('FEPOPWINMgr').ShowPOPWin(import('MyUserInfoContext')(userData), nil)
	end)
end
