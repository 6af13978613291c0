-- View/CustomModeMatchSlot.lua: a seat of the custom room (CustomModeMatchSlot.SetData): the seated player's or AI's
-- name in Seat<n>Name (empty for a free seat), "(master)" marking the room's master.
local CustomModeMatchSlot = {}

function CustomModeMatchSlot:SetData(data, isMaster, index)
	local label = 'Seat' .. math.tointeger(index + 1) .. 'Name'
	if data == nil then
		SceneUI.SetText(self, label, '')
		return
	end
	SceneUI.SetText(self, label, data.name .. (data.master == 1 and ' (master)' or ''))
end

return CustomModeMatchSlot
