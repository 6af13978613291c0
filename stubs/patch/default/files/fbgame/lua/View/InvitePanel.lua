-- View/InvitePanel.lua: the match invite pop-up (InvitePanel.prefab, MatchInvitePanelContext; no C# of its own): the
-- inviter and the title of the invite TeamGlobal shows, its agree and refuse buttons (or cancel only).
local InvitePanel = {}

function InvitePanel:Start()
	local invite = TeamGlobal.panel
	Game.SetText(self, 'Title', invite.title)
	Game.SetText(self, 'Content', invite.content)
	local buttons = invite.isCancel and { CancelBtn = invite.cancelCall } or { AgreeBtn = invite.argeeCall, RefuseBtn = invite.refuseCall }
	for name, call in pairs(buttons) do
		local go = self.gameObject.transform:Find(name).gameObject
		go:GetComponent(import('UnityEngine.UI.Button'))
		self.luaTarget:AddClick(go, function() call:Invoke() end)
	end
end

return InvitePanel
