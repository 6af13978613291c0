-- View/GameThreeMatchReady.lua: the hero pick once everyone accepted the match found (FBGameThreeMatchReady). Open
-- asks for the heroes owned (GetPlayers, read by UsersDataManager.GetCharacterInfo) and lists them under HeroList
-- (name and level); a tap picks one (CallThreeSelectPlayer: SelectPlayer3v3ai). The room's picks and readies come back
-- to OnSelectPlayer ({"uid","name","playerID"} or {"uid","name","skin","ready"}) and show under Picks; the user's own
-- pick lists the skin its hero wears under SkinList, and a tap on it is the ready (GameReady3v3ai with the skin).
-- Then the server makes the room (CreateGameRoomSuccess, the C#).
local GameThreeMatchReady = {}

local function Name(id)
	return import('I2.Loc.LocalizationManager').GetTranslation('playername_' .. math.tointeger(id))
end

function GameThreeMatchReady:Open()
	local panel = Game.Panel(self, 'FBGameThreeMatchReady')
	local users = import('UsersDataManager').instance
	import('HttpModule').instance:GetPlayers(Game.Sid(), nil, function(text)
		users:GetCharacterInfo(text)
		for i = 0, users.playerList.Count - 1 do
			local hero = users.playerList[i]
			local item = 'HeroList/Hero' .. (i + 1)
			Game.SetText(self, item, string.format('%s  Lv.%d', Name(hero.characterID), hero.level))
			self.luaTarget:RegisterClick(self.gameObject.transform:Find(item).gameObject, function()
				panel:CallThreeSelectPlayer(math.tointeger(hero.characterID), hero.level)
			end)
		end
	end)
end

function GameThreeMatchReady:OnSelectPlayer(text)
	local d = Json.detail(text)
	if d == nil or d.uid == nil then return end
	local users = import('UsersDataManager').instance
	if d.skin ~= nil then
		Game.SetText(self, 'Picks/' .. d.name, string.format('%s: ready (%d)', d.name, math.tointeger(d.ready)))
		return
	end
	Game.SetText(self, 'Picks/' .. d.name, d.name .. ': ' .. Name(d.playerID))
	local hero = users:GetPlayerById(math.tointeger(d.playerID))
	if math.tointeger(d.uid) ~= users.playUserData.uid or hero == nil then return end
	local skin = math.tointeger(hero.skin)
	Game.SetText(self, 'SkinList/Skin1', tostring(skin))
	self.luaTarget:RegisterClick(self.gameObject.transform:Find('SkinList/Skin1').gameObject, function()
		import('HttpModule').instance:CommonAccess('GameReady3v3ai', skin, nil, nil)
	end)
end

return GameThreeMatchReady
