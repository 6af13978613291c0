-- View/gamePlayerSkillManager.lua: the skill manager scene (FBGame_Main.EnterSkillManager). Start reads the skills
-- every hero learned (GetAllSkillInfo → UsersDataManager.ParseAllLearnedSkillInfo) and asks for the heroes owned
-- (GetPlayers → UsersDataManager.GetCharacterInfo), then lists them; a tap on
-- a hero shows its skills (GetPlayerSkillInfo: {"coin","slots","skill_list":[{"id","equip"}],"study_list":[id]}).
-- A skill under Study (Learn<n>) is learned for coins (LearnSkill), one under Learned (Equip<n>) is equipped in a free slot or taken off
-- (EquipOrOffSkill); BuySlot buys the hero one more slot (BuySkillSlot).
local M = {}
M.ReturnMain = SceneUI.ReturnMain -- the back

local function Tr(term)
	return import('I2.Loc.LocalizationManager').GetTranslation(term)
end

local function ShowSkills(self, text)
	local detail = Json.detail(text)
	if detail == nil then return end
	local http, hero = import('HttpModule').instance, math.tointeger(detail.playerid)
	local shown = function(reply) ShowSkills(self, reply) end
	SceneUI.SetText(self, 'Hero', string.format('%s  coin %d  slots %d', Tr('playername_' .. hero), math.tointeger(detail.coin), math.tointeger(detail.slots)))
	for i, k in ipairs(detail.skill_list or {}) do
		local item = 'Learned/Equip' .. i
		SceneUI.SetText(self, item .. '/Name', Tr('skill_name_' .. math.tointeger(k.id)) .. (k.equip == 1 and ' (equipped)' or ''))
		SceneUI.Button(self, item, function()
			http:CommonAccess('EquipOrOffSkill', hero .. '|' .. math.tointeger(k.id), nil, shown)
		end)
	end
	for i, k in ipairs(detail.study_list or {}) do
		local item = 'Study/Learn' .. i
		SceneUI.SetText(self, item .. '/Name', Tr('skill_name_' .. math.tointeger(k)))
		SceneUI.Button(self, item, function()
			http:CommonAccess('LearnSkill', hero .. '|' .. math.tointeger(k), nil, shown)
		end)
	end
	local learned = self.gameObject.transform:Find('Study/Learn' .. (#(detail.study_list or {}) + 1))
	if learned ~= nil then learned.gameObject:SetActive(false) end
	SceneUI.Button(self, 'BuySlot', function()
		http:CommonAccess('BuySkillSlot', hero, nil, shown)
	end)
end

local function ShowHero(self, id)
	import('HttpModule').instance:CommonAccess('GetPlayerSkillInfo', id, nil, function(text) ShowSkills(self, text) end)
end

function M:Start()
	local users = import('UsersDataManager').instance
	import('HttpModule').instance:GetAllSkillInfo(Game.Sid(), function(text) users:ParseAllLearnedSkillInfo(text) end, nil)
	import('HttpModule').instance:GetPlayers(Game.Sid(), nil, function(text)
		users:GetCharacterInfo(text)
		for i = 0, users.playerList.Count - 1 do
			local id = math.tointeger(users.playerList[i].characterID)
			local item = 'Heroes/Hero' .. (i + 1)
			SceneUI.SetText(self, item, Tr('playername_' .. id))
			SceneUI.Button(self, item, function() ShowHero(self, id) end)
		end
		if users.playerList.Count > 0 then
			ShowHero(self, math.tointeger(users.playerList[0].characterID))
		end
	end)
end

return M
