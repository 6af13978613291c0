-- View/ShopItemSlot.lua: a cell of the shop's goods lists (LuaCommonSlot; its data a ShopBaseInfo of the shop's
-- pages): the goods' name and price, in cash or coin. A tap on a hero or a skin opens its detail screen
-- (FEShopCharacterDetail, type 2 hero, 3 skin); on other goods, the buy window (FEShopItemBugWin), which sends the
-- purchase; its reply goes to ShopGlobal.GetReward.
local ShopItemSlot = {}

function ShopItemSlot:OnUpdateUI(cell)
	local info = cell.luaTable
	Game.SetText(self, 'Name', info.name)
	Game.SetText(self, 'Price', info.sell_cash > 0 and string.format('%d cash', info.sell_cash) or string.format('%d coin', info.sell_coin))
end

function ShopItemSlot:OnClick(cell)
	local info = cell.luaTable
	local kind = info.rewardData.RewardType:GetHashCode()
	if kind == 2 or kind == 3 then
		import('UIContextMgr').Push(import('FEShopCharacterDetailContext')(kind, info.rewardData.RewardKey, info), nil, nil)
		return
	end
	import('FEPOPWINMgr').ShowPOPWin(import('FEShopItemBugWinContext')(cell.luaTable, function(text) import('FE_GameShopContext').GetReward(text) end, nil), nil)
end

return ShopItemSlot
