-- View/fe_gameshop.lua: the shop panel (FE_GameShop). Open asks the server for the shop (GetShopInfo), reads the
-- reply into the shop's page lists (FE_GameShopContext.ShopInfo) and opens the tab the context asks for, which
-- lists that page (FE_GameShop.SetContext).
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

return fe_gameshop
