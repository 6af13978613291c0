-- View/GameCoach.lua: the coaches (FE_GameCoach). On opening it asks the server for the coaches held
-- (GetCoachInfo: {"coin","coach_list":[{"id","equip"}]}) and lists them; a tap on a coach puts it on the page
-- (EquipAssistCoach), BuyCoach buys the next coach (BuyCoach, for coins).
local GameCoach = {}

local function Show(self, text)
	local detail = Json.detail(text)
	if detail == nil then return end
	local http = import('HttpModule').instance
	local shown = function(reply) Show(self, reply) end
	Game.SetText(self, 'Coin', tostring(math.tointeger(detail.coin)))
	for i, c in ipairs(detail.coach_list or {}) do
		local item = 'Coaches/Coach' .. i
		Game.SetText(self, item .. '/Name', string.format('Coach %d%s', math.tointeger(c.id), c.equip == 1 and ' (on the page)' or ''))
		self.luaTarget:RegisterClick(self.gameObject.transform:Find(item).gameObject, function()
			http:CommonAccess('EquipAssistCoach', c.id, nil, shown)
		end)
	end
	self.luaTarget:RegisterClick(self.gameObject.transform:Find('BuyCoach').gameObject, function()
		http:CommonAccess('BuyCoach', #detail.coach_list + 1, nil, shown)
	end)
end

function GameCoach:Open()
	import('HttpModule').instance:CommonAccess('GetCoachInfo', nil, nil, function(text) Show(self, text) end)
end

-- FE_GameCoach has no LuaTarget of its own: the screen's opening reaches its table through UIContextGlobal.
EventManager.AddListener('UIContext_Open', function(context)
	if context.name == 'GameCoach' and GameCoach.gameObject ~= nil then
		GameCoach:Open()
	end
end)

return GameCoach
