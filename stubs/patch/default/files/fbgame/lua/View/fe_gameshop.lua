-- View/fe_gameshop.lua: the shop panel (FE_GameShop). Open asks the server for the shop (GetShopInfo), reads the
-- reply into the shop's page lists (FE_GameShopContext.ShopInfo) and opens the tab the context asks for, which
-- lists that page (FE_GameShop.SetContext). SetPage: the VIP tab (ClickTanb6, also where the Recharge tab leads)
-- shows the recharge goods (shop page 5: FEShopGoood cells, whose buy button asks for a payment order).
local fe_gameshop = {}

function fe_gameshop:Open(tabInnerIndex, toVip)
	local shop = Game.Panel(self, 'FE_GameShop')
	local tab = shop.context.tab_index
	import('HttpModule').instance:GetShopInfo(Game.Sid(), nil, function(text)
		import('FE_GameShopContext').ShopInfo(text)
		shop:SetContext(tab)
	end, nil, nil)
end

function fe_gameshop:Reopen()
	local shop = Game.Panel(self, 'FE_GameShop')
	shop:SetContext(shop.tabIndex)
end

function fe_gameshop:SetPage(page, show)
	local shop = Game.Panel(self, 'FE_GameShop')
	shop.obj_NormalPanel:SetActive(false)
	shop.obj_FragPanel:SetActive(false)
	shop.obj_recharge:SetActive(true)
	shop.scrollarea_recharge.gameObject:SetActive(true)
	shop.scrollarea_recharge:InitializeWithData(import('UsersDataManager').gooodInfoList, nil, nil, nil, import('System.Array').CreateInstance(import('System.Object'), 0))
end

return fe_gameshop
