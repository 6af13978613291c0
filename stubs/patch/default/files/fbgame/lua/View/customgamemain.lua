-- View/customgamemain.lua: the custom games' main panel (FE_CustomGameMain). Open asks the server for the player's
-- room (GetTeamList, team PublicGameData.teamId) and lists its seats under SeatList from each team list the server
-- sends (the reply and the pushes when someone joins or leaves): the member's name and level by seat.
-- Team list: [{"detail":{"teamId","members":[{"uid","name","level","pos"}]}}]
local customgamemain = {}

local function ShowTeam(self, text)
	local detail = Json.detail(text)
	if detail == nil then return end
	for _, m in ipairs(detail.members or {}) do
		local seat = 'SeatList/Seat' .. math.tointeger(m.pos + 1) .. '/'
		Game.SetText(self, seat .. 'Name', m.name or '')
		Game.SetText(self, seat .. 'Level', tostring(math.tointeger(m.level) or m.level))
	end
end

function customgamemain:Open()
	if self.onTeam == nil then
		self.onTeam = function(text) ShowTeam(self, text) end
		import('CHFuncSocket').instance:AddMatchSocketMsg(import('FuncNetTag').GetTeamList, self.gameObject, self.onTeam, nil, nil, true)
	end
	import('HttpModule').instance:GetRankGameTeamInfo(import('PublicGameData').teamId)
end

function customgamemain:Reopen()
	self:Open()
end

return customgamemain
