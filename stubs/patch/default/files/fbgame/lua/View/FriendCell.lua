-- View/FriendCell.lua: a cell of the friend panel's lists (LuaCommonSlot; its data a FriendData: a friend, a request,
-- a suggested or found player): name and level. A tap opens the player's profile card (GameHttpMgr.GetAccountInfo);
-- the letter button opens the panel's letter form (SendPaper) to the player.
local FriendCell = {}

function FriendCell:OnUpdateUI(cell)
	Game.SetText(self, 'Name', cell.luaTable.name)
	Game.SetText(self, 'Level', 'Lv.' .. math.tointeger(cell.luaTable.level))
end

function FriendCell:OnClick(cell)
	GameHttpMgr.GetAccountInfo(cell.luaTable.uid)
end

function FriendCell:OnButtonPress(cell)
	local form = import('FBGameFriend').instance.transform:Find('SendPaper')
	form.gameObject:GetComponent(import('SendPaper')):ShowPaperInfo(cell.luaTable)
end

return FriendCell
