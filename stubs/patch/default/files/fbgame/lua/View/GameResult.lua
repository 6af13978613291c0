-- View/GameResult.lua: the result panel (FE_GameResult). Open starts the panel's result display (ResultDataInit),
-- which waits for the loader's data and then shows the result and the players' lines.
local GameResult = {}

function GameResult:Open()
	Game.Panel(self, 'FE_GameResult'):StartCoroutine('ResultDataInit')
end

return GameResult
