-- View/FirstCharge.lua: the first-charge pop-up (FirstCharge.prefab, no C# of its own). Start asks the server
-- (GetPayActivityInfo) for the reward and whether the player has paid and taken it, keeps that in GameActivityCtrl
-- (the lobby's first-charge button reads it) and shows the reward under RewardList. Until a first payment its
-- RechargeBtn goes to the recharge shop, as the top bar's recharge does.
-- Reply: [{"detail":{"first_pay","received","reward_list":[{"type","key","value"}]}}]
local FirstCharge = {}

function FirstCharge:Start()
	import('HttpModule').instance:CommonAccess('GetPayActivityInfo', nil, self.gameObject, function(text)
		local detail = Json.detail(text)
		if detail == nil then return end
		GameActivityCtrl.ifFirstPay, GameActivityCtrl.ifReceivedFirstReward = detail.first_pay == 1, detail.received == 1
		import('FBGame_Main').instance:SetFirstPayActive()
		for n, r in ipairs(detail.reward_list or {}) do
			SceneUI.SetText(self, 'RewardList/Reward' .. n, tostring(math.tointeger(r.value)))
		end
	end)
	SceneUI.Button(self, 'RechargeBtn', function() import('TopMain').Instance:OnClickRecharge() end)
end

return FirstCharge
