-- View/TeamReady.lua: the team-ready panel (FE_GameTeamReady, TeamReady.prefab). Open asks the friends' online status
-- (GetFriendOnlineStatus, pushed back: TeamReady_UpdateFriendList) and lists the friends under Friends, each with its
-- state and, when online, an Invite button (MatchInviteFriend); the team (TeamGlobal's list, the player alone before
-- one is made) under Team by seat; a friend's refusal shows in Tip. Start searches a match for the team
-- (MatchManager: 2v2 or 3v3 by PublicMatchData.TeamMode). In custom mode (the lobby's EnterCustomMode) CustomGamesBtn
-- opens the custom games' panel (FE_CustomGameMainContext with this table).
local TeamReady = {}

function TeamReady:Open(isCustomMode)
	if self.onFriends == nil then
		self.onFriends = function() self:ShowFriends() end
		self.onTeam = function(members) self:ShowTeam(members) end
		self.onRefuse = function(uid, name) Game.SetText(self, 'Tip', name .. ' ' .. import('I2.Loc.LocalizationManager').GetTranslation('fe_TeamMatch_Refuse')) end
		EventManager.AddListener('TeamReady_UpdateFriendList', self.onFriends)
		EventManager.AddListener('TeamList', self.onTeam)
		EventManager.AddListener('TeamReady_FriendRefuseInvite', self.onRefuse)
		local start = self.gameObject.transform:Find('StartBtn').gameObject
		start:GetComponent(import('UnityEngine.UI.Button'))
		self.luaTarget:AddClick(start, function() self:StartMatch() end)
		local custom = self.gameObject.transform:Find('CustomGamesBtn').gameObject
		custom:GetComponent(import('UnityEngine.UI.Button'))
		self.luaTarget:AddClick(custom, function() import('UIContextMgr').Push(import('FE_CustomGameMainContext')(self), nil, nil) end)
	end
	self.gameObject.transform:Find('CustomGamesBtn').gameObject:SetActive(isCustomMode)
	local user = import('UsersDataManager').instance.playUserData
	self:ShowTeam(import('PublicGameData').teamId ~= 0 and TeamGlobal.members or { { name = user.userName, level = user.level, pos = 0 } })
	import('HttpModule').instance:GetFriendOnlineStatus()
end

function TeamReady:Reopen(isCustomMode)
	self:Open(isCustomMode)
end

function TeamReady:ShowFriends()
	local friends = import('UsersDataManager').instance.friendList
	for i = 0, friends.Count - 1 do
		local f = friends[i]
		local row = 'Friends/Friend' .. (i + 1) .. '/'
		Game.SetText(self, row .. 'Name', f.name)
		Game.SetText(self, row .. 'State', import('I2.Loc.LocalizationManager').GetTranslation(f.status > 0 and 'fe_gameLadder_TemaMatch_OnlineState' or 'fe_gameLadder_TeamMatch_OffLineState'))
		local invite = self.gameObject.transform:Find(row .. 'Invite').gameObject
		invite:GetComponent(import('UnityEngine.UI.Button'))
		invite:SetActive(f.status > 0)
		local uid = f.uid
		self.luaTarget:RegisterClick(invite, function()
			import('HttpModule').instance:MatchInviteFriend(uid, import('PublicGameData').teamId, 0, nil, nil, self.gameObject, '')
		end)
	end
end

function TeamReady:ShowTeam(members)
	for _, m in ipairs(members) do
		Game.SetText(self, 'Team/Seat' .. math.tointeger(m.pos + 1), string.format('%s Lv.%d', m.name, math.tointeger(m.level)))
	end
end

function TeamReady:StartMatch()
	local manager = import('MatchManager').instance
	if import('PublicMatchData').TeamMode == import('PublicMatchData+TeamMatchMode').Multi_2v2 then
		manager:OnStart2v2()
	else
		manager:OnStart3v3()
	end
end

function TeamReady:Close()
	EventManager.RemoveListener('TeamReady_UpdateFriendList', self.onFriends)
	EventManager.RemoveListener('TeamList', self.onTeam)
	EventManager.RemoveListener('TeamReady_FriendRefuseInvite', self.onRefuse)
	self.onFriends = nil
end

return TeamReady
