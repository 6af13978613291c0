-- View/FBGame_MyCharacter.lua: my heroes (FE_GameMyCharacters). Open asks the server for the heroes owned
-- (GetPlayers, read by UsersDataManager.GetCharacterInfo), lists them under Owned (name and level), selects the
-- first one (FE_GameMyCharacters.charID and CurrentSkinID, its worn skin) and has the C# fill the All tab, which
-- lists the heroes' table rows (CharacterDataManager.characterList).
-- Skins lists the owned heroes' skins (the first skin has the hero's id, the skins bought are in
-- UsersDataManager.skinList); a tap on one has the hero wear it (HttpModule.ChangePlaySkin).
-- The panel's buttons open the hero's accessories (OnEnterAccessory → "PlayerAccessory_ShowInfo") and its training
-- (OnEnterCharacterTrain → "OpenTrain"): both are shown here, under Accessory and Train.
local FBGame_MyCharacter = {}

local function Tr(term)
	return import('I2.Loc.LocalizationManager').GetTranslation(term)
end

-- GetOrnamentInfo / TakeOffOrEquipOrnament reply: {"skin","ornament_list":[{"id","equip"}]}; a tap on an
-- ornament puts it on the skin or takes it off.
local function ShowOrnaments(self, text)
	local detail = Json.detail(text)
	if detail == nil then return end
	for i, o in ipairs(detail.ornament_list or {}) do
		local item = 'Accessory/Ornament' .. i
		Game.SetText(self, item .. '/Name', string.format('%d: %s', math.tointeger(o.id), o.equip == 1 and 'on' or 'off'))
		self.luaTarget:RegisterClick(self.gameObject.transform:Find(item).gameObject, function()
			import('HttpModule').instance:CommonAccess('TakeOffOrEquipOrnament', string.format('%d|%d', math.tointeger(detail.skin), math.tointeger(o.id)), nil, function(reply) ShowOrnaments(self, reply) end)
		end)
	end
end

-- The hero's training: its level and exp (GetPlayerTrainingInfo), the books held (GetTrainingBooks), then the
-- books' table rows (Config.TrainingBook, a hidden table group).
local function OpenTrain(self, charID)
	local http = import('HttpModule').instance
	http:CommonAccess('GetPlayerTrainingInfo', charID, nil, function(text)
		local info = Json.detail(text)
		Game.SetText(self, 'Train/Level', string.format('Lv.%d  %d/100', math.tointeger(info.level), math.tointeger(info.exp)))
		http:CommonAccess('GetTrainingBooks', nil, nil, function(books)
			for i, b in ipairs(Json.detail(books).book_list or {}) do
				Game.SetText(self, 'Train/Book' .. i, string.format('%d x%d', math.tointeger(b.id), math.tointeger(b.num)))
			end
			local Loader = import('Config.Loader')
			Loader.LoadGroup(Loader.Group.TrainingBook)
		end)
	end)
end

local function ShowSkins(self)
	local users = import('UsersDataManager').instance
	local n = 0
	for i = 0, users.playerList.Count - 1 do
		local hero = users.playerList[i]
		local id = math.tointeger(hero.characterID)
		local skins = { id }
		for j = 0, users.skinList.Count - 1 do
			if users.skinList[j] // 100 == id then table.insert(skins, math.tointeger(users.skinList[j])) end
		end
		for _, skin in ipairs(skins) do
			n = n + 1
			local item = 'Skins/Skin' .. n
			Game.SetText(self, item .. '/Name', string.format('%s %d%s', Tr('playername_' .. id), skin, hero.skin == skin and ' (worn)' or ''))
			self.luaTarget:RegisterClick(self.gameObject.transform:Find(item).gameObject, function()
				import('HttpModule').instance:ChangePlaySkin(Game.Sid(), id, skin, nil, function(text)
					hero.skin = Json.detail(text).skin
					ShowSkins(self)
				end, nil)
			end)
		end
	end
end

function FBGame_MyCharacter:Open()
	local panel = Game.Panel(self, 'FE_GameMyCharacters')
	local users = import('UsersDataManager').instance
	if self.onAccessory == nil then
		self.onAccessory = function(skinID, text) ShowOrnaments(self, text) end
		self.onTrain = function(charID) OpenTrain(self, charID) end
		EventManager.AddListener('PlayerAccessory_ShowInfo', self.onAccessory)
		EventManager.AddListener('OpenTrain', self.onTrain)
	end
	import('HttpModule').instance:GetPlayers(Game.Sid(), nil, function(text)
		users:GetCharacterInfo(text)
		local MyCharacters = import('FE_GameMyCharacters')
		for i = 0, users.playerList.Count - 1 do
			local hero = users.playerList[i]
			Game.SetText(self, 'Owned/Hero' .. (i + 1), string.format('%s  Lv.%d', Tr('playername_' .. math.tointeger(hero.characterID)), hero.level))
			if i == 0 then
				MyCharacters.charID = hero.characterID
				MyCharacters.CurrentSkinID = hero.skin
			end
		end
		ShowSkins(self)
		panel:OnClickHeroAll()
	end)
end

function FBGame_MyCharacter:ReOpen()
	self:Open()
end

function FBGame_MyCharacter:Close()
	EventManager.RemoveListener('PlayerAccessory_ShowInfo', self.onAccessory)
	EventManager.RemoveListener('OpenTrain', self.onTrain)
	self.onAccessory = nil
end

return FBGame_MyCharacter
