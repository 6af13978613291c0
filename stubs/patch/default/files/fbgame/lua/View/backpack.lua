-- View/backpack.lua: the backpack (FEBackpack, a panel whose C# calls no Lua: its table starts with the panel). It
-- asks the server for the items (GetBagInfo, read by FEBackpackContxt.ParseBackpack) and lists them under ItemList
-- (FEBackpackItem cells: name and count; a tap shows the item). The Use button opens the use window (BagUseWin) for
-- the shown item; the use reply (the items left, the rewards, the coins) is read the same way and listed again.
local backpack = {}

local function List(self)
	local panel = Game.Panel(self, 'FEBackpack')
	local cells = import('System.Array').CreateInstance(import('System.Object'), 1)
	cells:SetValue(panel, 0)
	local list = self.gameObject.transform:Find('ItemList').gameObject:GetComponent(import('ScrollableAreaController'))
	list:InitializeWithData(import('UsersDataManager').instance.backpackList, nil, nil, nil, cells)
end

local function Read(self, text)
	import('FEBackpackContxt').ParseBackpack(text)
	import('TopMain').NotifyTopMainUpdateCoinAndCash()
	List(self)
end

function backpack:Start()
	import('HttpModule').instance:GetBackpackData(Game.Sid(), nil, function(text) Read(self, text) end, nil)
	self.luaTarget:AddClick(self.gameObject.transform:Find('Use').gameObject, function() self:OnClickUse() end)
end

function backpack:OnClickUse()
	local panel = Game.Panel(self, 'FEBackpack')
	if panel.Current_Backpack == nil then return end
	local context = import('BagUseWinContext')()
	context.data = panel.Current_Backpack
	context.action = function(text) Read(self, text) end
	import('FEPOPWINMgr').ShowPOPWin(context, nil)
end

return backpack
