-- View/GameClubNew.lua: the club (GameClub, a panel whose C# calls no Lua: its table starts with the panel). It shows
-- the player's club (GetGuildInfo: its name and members) or, without one, the clubs to join (GetGuildInfoByPage, one
-- under each ClubList slot; a tap on one joins it: ApplyGuild). CreateBtn makes a club of the name in ClubNameInput
-- (CreateGuild; an empty name gets the input error), ExitBtn leaves the club (ExitGuild).
local GameClubNew = {}
local SLOTS = 3

local function Ask(tag, param, done)
	import('HttpModule').instance:CommonAccess(tag, param, nil, function(text)
		local detail = Json.detail(text)
		if detail then done(detail) end
	end)
end

function GameClubNew:Start()
	local transform = self.gameObject.transform
	for i = 1, SLOTS do
		self.luaTarget:AddClick(transform:Find('ClubList/Club' .. i).gameObject, function()
			local club = self.clubs and self.clubs[i]
			if club then Ask('ApplyGuild', math.tointeger(club.id), function() self:Show() end) end
		end)
	end
	self.luaTarget:AddClick(transform:Find('CreateBtn').gameObject, function() self:Create() end)
	self.luaTarget:AddClick(transform:Find('ExitBtn').gameObject, function() Ask('ExitGuild', nil, function() self:Show() end) end)
	self:Show()
end

function GameClubNew:Show()
	Ask('GetGuildInfo', nil, function(club)
		local names = {}
		for _, m in ipairs(club.member_list or {}) do table.insert(names, m.name) end
		Game.SetText(self, 'ClubName', club.name or '')
		Game.SetText(self, 'ClubMembers', table.concat(names, ', '))
		self.clubs = {}
		if club.id > 0 then
			for i = 1, SLOTS do Game.SetText(self, 'ClubList/Club' .. i .. '/Name', '') end
			return
		end
		Ask('GetGuildInfoByPage', 1, function(page)
			self.clubs = page.guild_list
			for i = 1, SLOTS do
				local c = self.clubs[i]
				Game.SetText(self, 'ClubList/Club' .. i .. '/Name', c and c.name or '')
			end
		end)
	end)
end

function GameClubNew:Create()
	local input = self.gameObject.transform:Find('ClubNameInput').gameObject:GetComponent(import('UnityEngine.UI.InputField'))
	if input.text == '' then
		local error = import('I2.Loc.LocalizationManager').GetTranslation('InputError1', true, 0, true, false, nil, nil)
		import('FEPOPWindowUI').instance:ShowOk(error, self.gameObject, nil, nil)
		return
	end
	Ask('CreateGuild', input.text, function() self:Show() end)
end

return GameClubNew
