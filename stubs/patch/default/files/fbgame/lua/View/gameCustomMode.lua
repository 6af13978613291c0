-- View/gameCustomMode.lua: the custom room's scene (FE_GameRookieMode.OnEnterCustomMode): Start opens its panel, the
-- room's six seats (FE_GameCustomModeContext).
local M = {}

function M:Start()
	import('UIContextMgr').Push(import('FE_GameCustomModeContext')(), nil, nil)
end

-- The back: the room's own return leaves the team (FE_GameCustomMode.OnReturnMain, ExitRankTeam), the room leaves the
-- screen stack, and the lobby comes back.
function M:ReturnMain()
	import('FE_GameCustomMode').instance:OnReturnMain()
	import('UIContextMgr').RemoveCurrentContxt()
	SceneUI.ReturnMain()
end

return M
