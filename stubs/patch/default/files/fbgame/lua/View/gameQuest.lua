-- View/gameQuest.lua: the quests' scene (FBGame_Main.EnterQuest): Start opens its panel, the daily and weekly quests
-- (FBGameQuestContext).
local M = {}

function M:Start()
	import('UIContextMgr').Push(import('FBGameQuestContext')(), nil, nil)
end

-- The back: the quests leave the screen stack (their scene goes), and the lobby comes back.
function M:ReturnMain()
	import('UIContextMgr').RemoveCurrentContxt()
	SceneUI.ReturnMain()
end

return M
