-- View/FBGameChatWindowUI.lua: the chat window (FBGameChatWindow). Open lists the chat lines received so far under
-- ChatList and adds each new one the chat socket hands on (Game.SocketGetMessage). SendButton sends what chatInput
-- holds to the chat socket as {"name","msg"}, one message in int_wait_chatTime seconds (txt_chat_lefttime shows the
-- seconds left).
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
		local send = self.gameObject.transform:Find('SendButton').gameObject
		send:GetComponent(import('UnityEngine.UI.Button'))
		self.luaTarget:AddClick(send, function() self:Send() end)
	end
end

function FBGameChatWindowUI:Send()
	local window = Game.Panel(self, 'FBGameChatWindow')
	local text = window.chatInput.text
	local wait = (self.sentAt or -math.huge) + window.int_wait_chatTime - os.time()
	window.isWaitChat = wait > 0
	if window.isWaitChat then
		window.txt_chat_lefttime.text = tostring(math.tointeger(wait))
		return
	end
	if text == '' then return end
	self.sentAt = os.time()
	local name = import('UsersDataManager').instance.playUserData.userName
	import('CHChatSocket').instance:Send('{"name":' .. Json.quote(name) .. ',"msg":' .. Json.quote(text) .. '}')
	window.chatInput.text = ''
end

function FBGameChatWindowUI:OnDestroy()
	EventManager.RemoveListener('ChatChannel', self.onChat)
end

return FBGameChatWindowUI
