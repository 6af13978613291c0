-- View/FBGame_Title.lua: the title panel (FBGame_Title). Open shows the login way the channel server chose
-- (account fields, or the platform sign-in), the chosen game server and the saved account; it listens for the
-- sign-in events the SDK callbacks send, until the panel is destroyed.
local FBGame_Title = {}

function FBGame_Title:Open(bsi)
	local title = Game.Panel(self, 'FBGame_Title')
	self.title = title
	self.bsi = bsi
	title:InitData()
	title:HideServer()
	local sdk = import('PublicGameData').isOpenSDK == 1
	title.oldLoginObj:SetActive(not sdk)
	title.sdkLoginPanel:SetActive(sdk)
	title:OnHandleAfterReturnTitle()
	title:CloseServerSelectPanel()
	if self.onSdkLogin == nil then
		self.onSdkLogin = function(uid) title:ZenvalorSDKLogin(uid) end
		self.onServerUserInfo = function() title:GetGameServerUserInfo() end
		EventManager.AddListener('FBGameTitle_RefreshSDKLogin', self.onSdkLogin)
		EventManager.AddListener('FBGameTitle_GetServerUserInfo', self.onServerUserInfo)
	end
end

function FBGame_Title:OnDestroy()
	EventManager.RemoveListener('FBGameTitle_RefreshSDKLogin', self.onSdkLogin)
	EventManager.RemoveListener('FBGameTitle_GetServerUserInfo', self.onServerUserInfo)
end

return FBGame_Title
