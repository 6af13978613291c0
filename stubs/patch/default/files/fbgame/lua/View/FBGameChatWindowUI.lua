-- View/FBGameChatWindowUI.lua: the chat window (FBGameChatWindow). Open lists the chat lines received so far under
-- ChatList and adds each new one the chat socket hands on (Game.SocketGetMessage).
local FBGameChatWindowUI = {}

local function Show(self, i, line)
	Game.SetText(self, 'ChatList/Line' .. i .. '/Text', line)
end

function FBGameChatWindowUI:Open()
	for i, line in ipairs(Game.chatLines) do
		Show(self, i, line)
	end
	if self.onChat == nil then
		self.onChat = function(line) Show(self, #Game.chatLines, line) end
		EventManager.AddListener('ChatChannel', self.onChat)
	end
end

function FBGameChatWindowUI:OnDestroy()
	EventManager.RemoveListener('ChatChannel', self.onChat)
end

return FBGameChatWindowUI
