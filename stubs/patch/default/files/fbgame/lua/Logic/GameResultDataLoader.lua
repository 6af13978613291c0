-- Logic/GameResultDataLoader.lua: when a match ends, the lobby (UISceneMgr) asks for the result to be loaded:
-- StartLoader gives GameManager the result loader (the one made before the match, else a new one) and starts it,
-- so it reads the result from the server (multiplayer) or from the match just played (single play).
GameResultDataLoader = {}

function GameResultDataLoader.StartLoader()
	local gameManager = import('LuaFramework.GameManager').Instance
	local loader = gameManager.resultDataLoader
	if loader == nil then
		loader = import('FEGameResultDataLoader')()
		loader:SaveHeroDataBeforGetResultData()
		gameManager.resultDataLoader = loader
	end
	loader:GetResultData()
end
