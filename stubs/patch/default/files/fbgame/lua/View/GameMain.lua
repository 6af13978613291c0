-- View/GameMain.lua: the lobby's main panel (FBGame_Main). UIAwake hides or greys the features the server
-- switched off and listens for the red dots the C# sends (hidden until then); Open shows the player (name and level) and asks the
-- server for the lobby's news, the friend list and the heroes owned (UsersDataManager.playerList, which the hero
-- screens read). The chat line shows the last chat message; tapping it opens the chat window. The train button
-- opens the beginner's advanced-training track. The team pushes (invites, answers, team lists) are heard from here on (TeamGlobal).
-- Open also fetches the activities' schedule (GameActivityMgr), and first the guides the player has finished
-- (GetGuideInfo, [{"detail":{"guide_list":[id]}}]) into UsersDataManager's GuideIDList and GuideIDListServer: the lobby's
-- news reply (GameMainInfo, answered after it) opens the promotion, lucky draw or login bonus pop-up only once they are done.
local FBGame_Main = {}

function FBGame_Main:UIAwake()
	local main = Game.Panel(self, 'FBGame_Main')
	self.main = main
	TeamGlobal.Listen()
	main:FunSwitch()
	main.obj_questMark:SetActive(false)
	self.onQuestMark = function(count) main.obj_questMark:SetActive(count > 0) end
	self.onAchievementMark = function(count) self.achievementMark = count > 0 end
	EventManager.AddListener('DailyTask_Mark', self.onQuestMark)
	EventManager.AddListener('Achievement_Mark', self.onAchievementMark)
	self.onChat = function(line) main.chatText.text = line end
	EventManager.AddListener('ChatChannel', self.onChat)
	local chat = main:Find('BottomUIPanel/MoveUI/ChatInfo').gameObject
	chat:GetComponent(import('UnityEngine.UI.Button'))
	self.luaTarget:AddClick(chat, function()
		import('FEPOPWINMgr').ShowPOPWin(import('FBGameChatWindowContext')(self), nil)
	end)
	main.trainbtn:GetComponent(import('UnityEngine.UI.Button'))
	self.luaTarget:AddClick(main.trainbtn, function()
		import('UIContextMgr').Push(import('GameAdvancedTrainingContext')(), nil, nil)
	end)
end

function FBGame_Main:Open()
	local main = self.main
	local user = import('UsersDataManager').instance.playUserData
	main.myUserInfo.userName.text = user.userName
	main.myUserInfo.userLevel.text = tostring(math.tointeger(user.level))
	main:UpdateNewInfo()
	import('HttpModule').instance:CommonAccess('GetGuideInfo', nil, nil, function(text)
		local data = import('UsersDataManager')
		data.GuideIDList:Clear()
		data.GuideIDListServer:Clear()
		for _, id in ipairs(Json.detail(text).guide_list) do
			data.GuideIDList:Add(math.tointeger(id))
			data.GuideIDListServer:Add(math.tointeger(id))
		end
	end)
	main:GetGameMainInfo(nil)
	main:GetFriendList()
	GameActivityMgr.Load()
	import('HttpModule').instance:GetPlayers(Game.Sid(), nil, function(text) import('UsersDataManager').instance:GetCharacterInfo(text) end)
end

function FBGame_Main:Reopen()
	self:Open()
end

function FBGame_Main:OnDestroy()
	EventManager.RemoveListener('DailyTask_Mark', self.onQuestMark)
	EventManager.RemoveListener('Achievement_Mark', self.onAchievementMark)
	EventManager.RemoveListener('ChatChannel', self.onChat)
end

return FBGame_Main
