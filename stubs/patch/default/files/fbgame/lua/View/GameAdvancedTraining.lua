-- View/GameAdvancedTraining.lua: the beginner's advanced-training track (GameAdvancedTraining), opened by the lobby's
-- train button. Open asks the server for the three sections (GameAdvancedTrainingContext.GetAdvancedTrainingInfo
-- fills UsersDataManager.advancelist) and, once that reply is in, shows them on the base, normal and high slots.
local GameAdvancedTraining = {}

function GameAdvancedTraining:Open()
	local panel = Game.Panel(self, 'GameAdvancedTraining')
	import('GameAdvancedTrainingContext').GetAdvancedTrainingInfo()
	-- Replies come back in the order asked, so advancelist is filled when this one arrives.
	import('HttpModule').instance:GetAdvanceTrainningInfo(nil, function()
		local list = import('UsersDataManager').advancelist
		local slots = { panel.baseTrainSlot, panel.normalTrainSlot, panel.highTrainSlot }
		for i = 0, math.min(list.Count, 3) - 1 do
			slots[i + 1]:SetData(list[i])
		end
	end, nil, nil)
end

function GameAdvancedTraining:ReOpen()
	self:Open()
end

return GameAdvancedTraining
