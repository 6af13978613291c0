-- View/GameMail.lua: the mail (FBGameMail, a panel whose C# calls no Lua: its table starts with the panel). It asks
-- the server for the mail (GetMailInfo) and fills the panel's mail list, which lists all of it; the cells (MailSlot)
-- and the chosen mail's panel (MailPanelInfo) read, take and delete mail themselves.
-- Reply: [{"detail":{"mail_list":[{"mail_id","title","sender","msg","dt","read","has_reward","received","rewards":[…]}]}}]
local GameMail = {}

function GameMail:Start()
	import('HttpModule').instance:CommonAccess('GetMailInfo', nil, nil, function(text)
		local detail = Json.detail(text)
		if detail == nil then return end
		local mail, MailData, RewardData = Game.Panel(self, 'FBGameMail'), import('MailData'), import('RewardData')
		mail.mailList:Clear()
		for _, m in ipairs(detail.mail_list or {}) do
			local data = MailData()
			data.mailID, data.title, data.sender, data.msg, data.dt = m.mail_id, m.title, m.sender, m.msg, m.dt
			data.read, data.hasReward, data.received = m.read, m.has_reward, m.received
			for _, r in ipairs(m.rewards or {}) do
				data.receivedRewards:Add(RewardData(r.type, r.key, r.value))
			end
			mail.mailList:Add(data)
		end
		mail:UpdateMailListByType(0)
		mail:UpdateMainNew()
	end)
end

return GameMail
