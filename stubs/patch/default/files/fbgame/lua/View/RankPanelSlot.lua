-- View/RankPanelSlot.lua: a row of the leaderboards (RankPanelSlot): shows the row the list gave it.
local RankPanelSlot = {}

function RankPanelSlot:Show(info)
	Game.Panel(self, 'RankPanelSlot'):SetInfo()
end

return RankPanelSlot
