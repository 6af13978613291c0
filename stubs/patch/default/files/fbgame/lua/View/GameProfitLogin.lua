-- View/GameProfitLogin.lua: the seven-day login bonus pop-up (GameProfitLogin.prefab, no C# of its own). Start asks
-- the server for the days (GetLoginRewardInfo) and lists them under DayList (Day<n>/Coin, Day<n>/State); GetBtn takes
-- today's day (GetLoginReward): the top bar shows the coins, the lobby for its red dots (the login bonus's).
-- Reply: [{"detail":{"day_list":[{"day","coin","state"}],"all_received","coin"}}] (state 0 not yet, 1 today, 2 taken)
local GameProfitLogin = {}

local states = { [0] = '-', 'Get', 'Taken' }

local function Show(self, text)
	local detail = Json.detail(text)
	if detail == nil then return end
	for _, d in ipairs(detail.day_list or {}) do
		local item = 'DayList/Day' .. math.tointeger(d.day)
		SceneUI.SetText(self, item .. '/Coin', tostring(math.tointeger(d.coin)))
		SceneUI.SetText(self, item .. '/State', states[d.state])
	end
	GameActivityCtrl.ifProfitLoginAll = detail.all_received == 1
	return detail
end

function GameProfitLogin:Start()
	local http = import('HttpModule').instance
	http:CommonAccess('GetLoginRewardInfo', nil, self.gameObject, function(text) Show(self, text) end)
	SceneUI.Button(self, 'GetBtn', function()
		http:CommonAccess('GetLoginReward', nil, self.gameObject, function(text)
			import('UsersDataManager').instance.playUserData.coin = math.tointeger(Show(self, text).coin)
			import('TopMain').NotifyTopMainUpdate()
			import('FBGame_Main').instance:GetGameMainInfo(nil)
		end)
	end)
end

return GameProfitLogin
