-- View/FE_GameLadderTournamentMain.lua: the ladder's season hub. Open shows the player's division, stars and streak
-- (the record the lobby fetched before opening) and asks for the recent ranked games.
local FE_GameLadderTournamentMain = {}

function FE_GameLadderTournamentMain:Open()
	Game.Panel(self, 'FE_GameLadderTournamentMain'):ShowPanel()
end

return FE_GameLadderTournamentMain
