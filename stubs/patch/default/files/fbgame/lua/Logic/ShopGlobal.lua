-- Logic/ShopGlobal.lua: the shop's replies the C# hands over. GetReward: a purchase's reply
-- [{"detail":{"rewards":[…],"coin","cash","token_money"}}]: the player's money is set from it and the top bar shows it;
-- the goods are on the server (the backpack lists them).
ShopGlobal = {}

function ShopGlobal.GetReward(text)
	local detail = Json.detail(text)
	if detail == nil then return end
	local user = import('UsersDataManager').instance.playUserData
	user.coin = detail.coin or user.coin
	user.cash = detail.cash or user.cash
	user.gamecoin = detail.token_money or user.gamecoin
	import('TopMain').NotifyTopMainUpdateCoinAndCash()
end
