-- View/PuzzleDraw.lua: the lucky draw pop-up (PuzzleDraw.prefab, no C# of its own; opened by the lobby's button
-- FBGame_Main.OnOpenPuzzleDraw and its automatic pop-up). Start asks the server for the rewards and today's draws
-- (GetLuckDrawInfo) and shows them under RewardList and Draws; DrawBtn draws (PumpLuckDraw): the server picks the
-- reward, shown in Result, and the top bar shows the coins.
-- Reply: [{"detail":{"reward_list":[{"type","key","value"}],"draws","coin","index" (the reward drawn, from 1)}}]
local PuzzleDraw = {}

local function Show(self, text)
	local detail = Json.detail(text)
	if detail == nil then return end
	for n, r in ipairs(detail.reward_list or {}) do
		SceneUI.SetText(self, 'RewardList/Reward' .. n, tostring(math.tointeger(r.value)))
	end
	SceneUI.SetText(self, 'Draws', tostring(math.tointeger(detail.draws)))
	return detail
end

function PuzzleDraw:Start()
	local http = import('HttpModule').instance
	http:CommonAccess('GetLuckDrawInfo', nil, self.gameObject, function(text) Show(self, text) end)
	SceneUI.Button(self, 'DrawBtn', function()
		http:CommonAccess('PumpLuckDraw', nil, self.gameObject, function(text)
			local detail = Show(self, text)
			SceneUI.SetText(self, 'Result', 'Reward' .. math.tointeger(detail.index) .. ': ' .. math.tointeger(detail.reward_list[detail.index].value))
			import('UsersDataManager').instance.playUserData.coin = math.tointeger(detail.coin)
			import('TopMain').NotifyTopMainUpdate()
		end)
	end)
end

return PuzzleDraw
