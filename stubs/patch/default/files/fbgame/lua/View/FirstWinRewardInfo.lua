-- View/FirstWinRewardInfo.lua: the first-win (or win) box's preview (FirstWinRewardInfo.prefab, no C# of its own;
-- FBGame_Main.OnShowFirstWinReward opens it for a box not yet won): Start shows the title and the box's rewards of
-- its FirstWinRewardInfoContext under Title and RewardList.
local FirstWinRewardInfo = {}

function FirstWinRewardInfo:Start()
	local context = Game.Panel(self, 'FEWINUIBehaviour').context
	SceneUI.SetText(self, 'Title', context.title)
	for n = 1, context.rewards.Count do
		SceneUI.SetText(self, 'RewardList/Reward' .. n, tostring(math.tointeger(context.rewards[n - 1].RewardValue)))
	end
end

return FirstWinRewardInfo
