-- Logic/GameHttpMgr.lua: the scripts' requests that the C# asks for. GetAccountInfo (the top bar's and the lobby's
-- "show player" taps) asks the server for a player's profile (GetUserAccountInfo) and shows it in the profile pop-up.
GameHttpMgr = {}

function GameHttpMgr.GetAccountInfo(uid)
	import('GameUserInfoTool').Instance:GetUserDetailInfo(uid, function(userData)
		import('FEPOPWINMgr').ShowPOPWin(import('MyUserInfoContext')(userData), nil)
	end)
end
