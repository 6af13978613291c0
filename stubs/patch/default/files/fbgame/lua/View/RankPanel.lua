-- View/RankPanel.lua: the leaderboards (RankPanel). Open selects the rank tab and the position the opener asked for,
-- which asks the server for that list.
local RankPanel = {}

function RankPanel:Open(tabIndex, positionIndex)
	Game.Panel(self, 'RankPanel'):ShowWinRank()
end

return RankPanel
