-- View/gameHeroManager.lua: the hero-manager scene (FE_GameMyCharacters.OnEnterMap). Start asks the server for the
-- heroes owned (GetPlayers → UsersDataManager.GetCharacterInfo) and lists each with its level and the skin it wears.
local M = {}
M.ReturnMain = SceneUI.ReturnMain -- the back

function M:Start()
	local users = import('UsersDataManager').instance
	import('HttpModule').instance:GetPlayers(Game.Sid(), nil, function(text)
		users:GetCharacterInfo(text)
		for i = 0, users.playerList.Count - 1 do
			local hero = users.playerList[i]
			SceneUI.SetText(self, 'Heroes/Hero' .. (i + 1), string.format('%s  Lv.%d  %d',
				import('I2.Loc.LocalizationManager').GetTranslation('playername_' .. math.tointeger(hero.characterID)), hero.level, math.tointeger(hero.skin)))
		end
	end)
end

return M
