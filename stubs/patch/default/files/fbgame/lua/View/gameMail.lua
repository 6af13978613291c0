-- View/gameMail.lua: the mail's scene (FBGame_Main.OnEnterMail): Start opens its panel, the mail list (FBGameMailContext).
local M = {}

function M:Start()
	import('UIContextMgr').Push(import('FBGameMailContext')(), nil, nil)
end

return M
