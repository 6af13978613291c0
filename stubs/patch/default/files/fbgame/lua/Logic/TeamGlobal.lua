-- Logic/TeamGlobal.lua: the team pushes of the func socket, heard from the lobby on (GameMain's UIAwake calls Listen):
-- a friend's invite (FriendInvitePop 1020) shows the invite pop-up (MatchInvitePanelContext), whose agree or refuse is
-- answered with ReplyInvite (1032); agreeing opens the team (the team-ready panel, or the custom room for a room's
-- invite, type 1). The invited friend's answer (FriendReply 1021) goes to the team-ready panel
-- (FE_GameTeamReady.FriendAgreeInvite/FriendRefuseInvite) or the custom room (FriendRefuseInvite). The team's list
-- (GetTeamList 1023: the reply to a team request, and a push when the team changes) makes it the player's team
-- (PublicGameData.teamId), goes to the listeners of 'TeamList' and fills the custom room's seats.
-- Invite: {"uid","name","level","teamId","type"}; answer: {"uid","name","reply"}; team: {"teamId","members":[{"uid","name","level","pos","master"}]}
TeamGlobal = {}

function TeamGlobal.Listen()
	local socket = import('CHFuncSocket').instance
	if TeamGlobal.socket == socket then return end
	TeamGlobal.socket = socket
	local tag = import('FuncNetTag')
	socket:AddMatchSocketMsg(tag.FriendInvitePop, nil, TeamGlobal.OnInvite, nil, nil, true)
	socket:AddMatchSocketMsg(tag.FriendReply, nil, TeamGlobal.OnReply, nil, nil, true)
	socket:AddMatchSocketMsg(tag.GetTeamList, nil, TeamGlobal.OnTeamList, nil, nil, true)
end

function TeamGlobal.OnInvite(text)
	local invite = Json.detail(text)
	local title = import('I2.Loc.LocalizationManager').GetTranslation('fe_popWindow_Title')
	TeamGlobal.invite = invite
	TeamGlobal.panel = import('MatchInvitePanelContext')(string.format('%s Lv.%d', invite.name, math.tointeger(invite.level)), title,
		function() TeamGlobal.Answer(invite, 1) end, function() TeamGlobal.Answer(invite, 0) end)
	import('FEPOPWINMgr').ShowPOPWin(TeamGlobal.panel, nil)
end

function TeamGlobal.Answer(invite, reply)
	import('FEPOPWINMgr').ClosePOPWIN(TeamGlobal.panel, nil)
	import('HttpModule').instance:ReplyInvite(invite.teamId, invite.uid, reply, nil, function(text)
		if reply ~= 1 then return end
		import('PublicGameData').teamId = invite.teamId
		if invite.type == 1 then
			import('UISceneMgr').instance:LoadSceneAsync('gameCustomMode', import('SceneLoading').LoadingType.FadeInOut, nil, nil, nil)
		else
			import('UIContextMgr').Push(import('FE_GameTeamReadyContext')(false), nil, nil)
		end
	end, function(error)
		import('FEPOPWindowUI').instance:ShowOk(import('I2.Loc.LocalizationManager').GetTranslation(error), nil, nil, nil)
	end)
end

function TeamGlobal.OnReply(text)
	local answer = Json.detail(text)
	local ready = import('FE_GameTeamReady').instance
	local room = import('FE_GameCustomMode').instance
	if answer.reply == 1 then
		if ready ~= nil then ready:FriendAgreeInvite(answer.uid) end
	else
		if ready ~= nil then ready:FriendRefuseInvite(answer.uid, answer.name) end
		if room ~= nil then room:FriendRefuseInvite(answer.uid) end
	end
end

function TeamGlobal.OnTeamList(text)
	local team = Json.detail(text)
	local users = import('UsersDataManager').instance
	local mine = false
	for _, m in ipairs(team.members or {}) do
		mine = mine or m.uid == users.playUserData.uid
	end
	if not mine then return end
	import('PublicGameData').teamId = team.teamId
	TeamGlobal.members = team.members
	EventManager.SendMessage('TeamList', team.members)
	local room = import('FE_GameCustomMode').instance
	if room ~= nil then
		local list = users.friendList:GetRange(0, 0)
		for _, m in ipairs(team.members) do
			local f = import('FriendData')()
			f.uid, f.name, f.level, f.pos, f.master = m.uid, m.name, m.level, m.pos, m.master
			list:Add(f)
		end
		room:UpdateTeamMembers(list)
	end
end
