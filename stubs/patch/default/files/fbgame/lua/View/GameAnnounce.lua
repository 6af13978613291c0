-- View/GameAnnounce.lua: the title's notice pop-up (GameAnnounce.prefab, no C# of its own). Start shows the channel
-- server's notice (PublicGameData.notice) in Content; CloseBtn closes the pop-up and goes on as the title's CloseNotice
-- does (to the SDK login when that is on).
local GameAnnounce = {}

function GameAnnounce:Start()
	SceneUI.SetText(self, 'Content', import('PublicGameData').notice)
	SceneUI.Button(self, 'CloseBtn', function()
		import('FEPOPWINMgr').ClosePOPWIN(import('FE_GameAnnounceContext')(), nil)
		import('FBGame_Title').instance:CloseNotice()
	end)
end

return GameAnnounce
