-- View/gameQuest.lua: the quests' scene (FBGame_Main.EnterQuest): Start opens its panel, the daily and weekly quests
-- (FBGameQuestContext).
local M = {}

function M:Start()
	import('UIContextMgr').Push(import('FBGameQuestContext')(), nil, nil)
end

return M
