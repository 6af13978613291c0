-- View/customgamemain.lua: the custom games' main panel (FE_CustomGameMain). Open asks the server for the open
-- custom rooms (GetTeamList) and lists them under RoomList, each with its name and how many seats are taken.
-- Reply: [{"detail":{"team_list":[{"teamId","name","count","max"}]}}]
local customgamemain = {}

function customgamemain:Open()
	import('HttpModule').instance:CommonAccess('GetTeamList', nil, self.gameObject, function(text)
		local detail = Json.detail(text)
		if detail == nil then return end
		self.rooms = detail.team_list or {}
		for i, room in ipairs(self.rooms) do
			local item = 'RoomList/Room' .. i .. '/'
			Game.SetText(self, item .. 'Name', room.name or tostring(room.teamId))
			Game.SetText(self, item .. 'Count', string.format('%d/%d', room.count or 0, room.max or 6))
		end
	end)
end

function customgamemain:Reopen()
	self:Open()
end

return customgamemain
