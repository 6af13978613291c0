-- View/Match3V3Panel.lua: the match-found pop-up (MatchReadyPanel, opened by MatchManager on the server's
-- MatchingReady push; its C# vibrates and plays the sound). Its players come from the slot view
-- (Match_3V3Slot_Panel_SetPlayerSlot: a MatchManager.ReadyUserInfo) as Slot<n>/Name; AcceptBtn accepts the match
-- (MatchingReady with the room's guid); when everyone has, the pick begins and MatchManager sends
-- Match_Panel_StartGame: the pop-up closes.
local Match3V3Panel = {}

-- The slots arrive as the pop-up opens, before its Start; the listeners go with the pop-up.
local function OnSlot(user)
	Game.SetText(Match3V3Panel, 'Slot' .. (user.index + 1) .. '/Name', string.format('%s  Lv.%d', user.name, user.level))
end

local function OnStartGame()
	import('FEPOPWINMgr').ClosePOPWIN(import('MatchReadyPanelContext')(), nil)
end

EventManager.AddListener('Match_3V3Slot_Panel_SetPlayerSlot', OnSlot)
EventManager.AddListener('Match_Panel_StartGame', OnStartGame)

function Match3V3Panel:OnDestroy()
	EventManager.RemoveListener('Match_3V3Slot_Panel_SetPlayerSlot', OnSlot)
	EventManager.RemoveListener('Match_Panel_StartGame', OnStartGame)
end

function Match3V3Panel:Start()
	local accept = self.gameObject.transform:Find('AcceptBtn').gameObject
	accept:GetComponent(import('UnityEngine.UI.Button'))
	self.luaTarget:AddClick(accept, function()
		import('HttpModule').instance:CommonAccess('MatchingReady', import('PublicMatchData').Match_Room_Guid, nil, function()
			Game.SetText(self, 'State', 'Accepted, waiting for the others')
		end)
	end)
end

return Match3V3Panel
