-- View/gameCustomMode.lua: the custom room's scene (FE_GameRookieMode.OnEnterCustomMode): Start opens its panel, the
-- room's six seats (FE_GameCustomModeContext).
local M = {}

function M:Start()
	import('UIContextMgr').Push(import('FE_GameCustomModeContext')(), nil, nil)
end

return M
