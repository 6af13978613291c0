-- View/GameCrest.lua: the crest screen (GameCrest). On opening it lists the crests the lobby fetched
-- (HandleDataCommonCtrl.crests: {"rune_list":[{"insid","dataid","type","pos"}],"page_name"}) with their names and
-- the slot each is in; a tap on a crest puts it in the first slot of its page (HttpModule.EquipRune) or takes it off
-- (TakeOffRune). Rename opens the name window for the crest page (ChangeNameContext type 2).
local GameCrest = {}

local function Show(self, detail)
	if detail == nil then return end
	HandleDataCommonCtrl.crests = detail
	local http = import('HttpModule').instance
	for i, r in ipairs(detail.rune_list or {}) do
		local item = 'Crests/Crest' .. i
		local name = import('I2.Loc.LocalizationManager').GetTranslation('rune_name_' .. math.tointeger(r.dataid))
		Game.SetText(self, item .. '/Name', r.pos > 0 and string.format('%s (slot %d)', name, math.tointeger(r.pos)) or name)
		self.luaTarget:RegisterClick(self.gameObject.transform:Find(item).gameObject, function()
			local shown = function(text) Show(self, Json.detail(text)) end
			if r.pos > 0 then
				http:TakeOffRune(Game.Sid(), r.insid, nil, shown)
			else
				http:EquipRune(Game.Sid(), r.insid, 1, nil, shown)
			end
		end)
	end
	if detail.page_name and detail.page_name ~= '' then
		Game.SetText(self, 'PageName', detail.page_name)
	end
end

function GameCrest:Open()
	Show(self, HandleDataCommonCtrl.crests)
	self.luaTarget:RegisterClick(self.gameObject.transform:Find('Rename').gameObject, function()
		import('FEPOPWINMgr').ShowPOPWin(import('ChangeNameContext')('Crest page', 2, 1, nil, function()
			import('HttpModule').instance:GetRuneInfo(Game.Sid(), nil, function(text) Show(self, Json.detail(text)) end)
		end), nil)
	end)
end

-- GameCrest has no LuaTarget of its own: the screen's opening reaches its table through UIContextGlobal.
EventManager.AddListener('UIContext_Open', function(context)
	if context.name == 'GameCrest' and GameCrest.gameObject ~= nil then
		GameCrest:Open()
	end
end)

return GameCrest
