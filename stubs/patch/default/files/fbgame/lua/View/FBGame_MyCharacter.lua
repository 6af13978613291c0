-- View/FBGame_MyCharacter.lua: my heroes (FE_GameMyCharacters). Open asks the server for the heroes owned
-- (GetPlayers, read by UsersDataManager.GetCharacterInfo), lists them under Owned (name and level; a tap selects
-- one: FE_GameMyCharacters.charID and CurrentSkinID, the skin it wears), selects the first, and has the C# fill the
-- All tab, which lists the heroes' table rows (CharacterDataManager.characterList).
-- Skins lists the skins bought (UsersDataManager.skinList); a tap on one has the selected hero wear it
-- (HttpModule.ChangePlaySkin; the server refuses a skin of another hero).
-- Info opens the selected hero's story and reviews (MyPlayerInfoContext); Mark marks the selected hero as often
-- used, or unmarks it (MarkPlayer, then UsersDataManager.ParseMarkPlayerInfo and the C#'s list, UpdateSwipe).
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

-- The selected hero (a tap on its row): FE_GameMyCharacters.charID and CurrentSkinID (the skin it wears).
local function Select(self, hero)
	local MyCharacters = import('FE_GameMyCharacters')
	MyCharacters.charID = hero.characterID
	MyCharacters.CurrentSkinID = hero.skin
	self.hero = hero
	Game.SetText(self, 'Selected', string.format('%s  %d', Tr('playername_' .. math.tointeger(hero.characterID)), math.tointeger(hero.skin)))
end

-- The skins owned (UsersDataManager.skinList); a tap has the selected hero wear one.
local function ShowSkins(self)
	local users = import('UsersDataManager').instance
	for j = 0, users.skinList.Count - 1 do
		local skin = math.tointeger(users.skinList[j])
		local item = 'Skins/Skin' .. (j + 1)
		Game.SetText(self, item .. '/Name', tostring(skin))
		self.luaTarget:RegisterClick(self.gameObject.transform:Find(item).gameObject, function()
			local hero = self.hero
			import('HttpModule').instance:ChangePlaySkin(Game.Sid(), math.tointeger(hero.characterID), skin, nil, function(text)
				hero.skin = Json.detail(text).skin
				Select(self, hero)
			end, nil)
		end)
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
		for i = 0, users.playerList.Count - 1 do
			local hero = users.playerList[i]
			local item = 'Owned/Hero' .. (i + 1)
			Game.SetText(self, item, string.format('%s  Lv.%d', Tr('playername_' .. math.tointeger(hero.characterID)), hero.level))
			self.luaTarget:RegisterClick(self.gameObject.transform:Find(item).gameObject, function() Select(self, hero) end)
			if i == 0 then Select(self, hero) end
		end
		ShowSkins(self)
		self.luaTarget:RegisterClick(self.gameObject.transform:Find('Info').gameObject, function()
			import('FEPOPWINMgr').ShowPOPWin(import('MyPlayerInfoContext')(import('FE_GameMyCharacters').charID, nil), nil)
		end)
		self.luaTarget:RegisterClick(self.gameObject.transform:Find('Mark').gameObject, function()
			local id = math.tointeger(self.hero.characterID)
			local set = not users.oftenUseList:Contains(id)
			import('HttpModule').instance:MarkPlayer(Game.Sid(), id, nil, function(reply)
				users:ParseMarkPlayerInfo(reply, set)
				Game.SetText(self, 'Marked', string.format('%s: %s', Tr('playername_' .. id), set and 'marked' or 'not marked'))
				panel:UpdateSwipe(false)
			end, nil, nil)
		end)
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
